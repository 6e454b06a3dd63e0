/*
 * Lights star icons in order as ScoreManager's score reaches each of the current race's three
 * point thresholds. It stops updating once scoring ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarsShowFreeride : MonoBehaviour
{
    ScoreManager scoreManager;
    private int countTarget = 0;

    public GameObject[] stars=new GameObject[3];
    // Use this for initialization
    void Start()
    {
        // Looked up once; Update then reads its countingScore and playerScore every frame.
        ScoreManager foundScoreManager = (ScoreManager)FindObjectOfType(typeof(ScoreManager));
        scoreManager = foundScoreManager.GetComponent<ScoreManager>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!scoreManager.countingScore)
        {
            return;
        }
        if (countTarget < 3)
        {
            if (scoreManager.playerScore >= Chapters.Instance.GetCurrentRace().starsReqirements[countTarget].points)
            {
                countTarget++;
            }
            for (int i = 0; i < countTarget; i++)
            {
                stars[i].SetActive(true);
            }

        }
    }
}
