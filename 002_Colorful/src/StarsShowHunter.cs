/*
 * Switches star icons off from the last one down as TimeRaceManager's time passes each star's
 * timeToKill. It shows the limit still in reach and clears the text when none is left.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarsShowHunter : MonoBehaviour
{

    public TimeRaceManager timeRaceManager;
    public Text progressText;

    public GameObject[] stars = new GameObject[3];
    private int countTarget = 2;

    void Start()
    {
        
    }

    void Update()
    {
        if (countTarget >= 0)
        {
            // Example: limits 30, 45, 60; at 61 seconds star 2 goes off and the text reads <45
            // sec.
            if (timeRaceManager.GetCurrentTime() > Chapters.Instance.GetCurrentRace().starsReqirements[countTarget].timeToKill)
            {
                countTarget--;
            }
            for (int i = 2; i > countTarget; i--)
            {
                stars[i].SetActive(false);
            }
            if (countTarget < 0)
            {
                return;
            }
            progressText.text = "<" + Chapters.Instance.GetCurrentRace().starsReqirements[Mathf.Clamp(countTarget, 0, 2)].timeToKill + " sec";
        }
        else
        {
            progressText.text = string.Empty;
        }
    }
}
