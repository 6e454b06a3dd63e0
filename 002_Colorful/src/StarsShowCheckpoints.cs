/*
 * Lights up to three star icons as CheckTime's checkpoint count reaches each star's threshold for
 * the current race. It also shows progress toward the next threshold.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarsShowCheckpoints : MonoBehaviour
{
    public CheckTime checkTime;
    public Text progressText;
    private int countTarget = 0;

    public GameObject[] stars = new GameObject[3];
    // Use this for initialization
    void Start()
    {
        progressText.text = "0/" + Chapters.Instance.GetCurrentRace().starsReqirements[countTarget].countCheckpoints + " pnts";
    }

    // Update is called once per frame
    void Update()
    {
        if (countTarget < 3)
        {
            // At most one threshold is passed per frame, so a jump over two thresholds lights its
            // stars over two frames.
            if (checkTime.countCheckpoints >= Chapters.Instance.GetCurrentRace().starsReqirements[countTarget].countCheckpoints)
            {
                countTarget++;
            }
            for (int i = 0; i < countTarget; i++)
            {
                stars[i].SetActive(true);
            }
        }
        // After all three stars are lit, the clamp keeps the third target on screen.
        progressText.text = "" + checkTime.countCheckpoints + "/" + Chapters.Instance.GetCurrentRace().starsReqirements[Mathf.Clamp(countTarget, 0, 2)].countCheckpoints + " pnts";
    }
}
