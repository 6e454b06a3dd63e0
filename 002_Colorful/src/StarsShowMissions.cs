/*
 * Shows progress in mission races. The first star requirement's mission type picks which
 * ScoreManager counter to compare with the current star's countOnMission target, and which label
 * and unit to print. In the two high-speed missions it also fades the labels toward yellow while
 * distance is counting, or back to white. Stars light in order as targets are met. Nothing changes
 * once scoring stops.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarsShowMissions : MonoBehaviour
{
    ScoreManager scoreManager;
    private int countTarget = 0;

    public Text progressText;
    public Text countText;
    public Text prefficsText;

    public GameObject[] stars=new GameObject[3];

    void Start()
    {
        ScoreManager foundScoreManager = (ScoreManager)FindObjectOfType(typeof(ScoreManager));
        scoreManager = foundScoreManager.GetComponent<ScoreManager>();
    }
    /// <summary>
    /// Index of the current star target, held to 0..2 because countTarget keeps rising each frame
    /// once the third target is met.
    /// </summary>
    int GetCount()
    {
        return Mathf.Clamp(countTarget, 0, 2);
    }
    void Update()
    {
        // Once ScoreManager stops counting, the stars and texts stay at their last values.
        if (!scoreManager.countingScore)
        {
            return;
        }
        if (GetCount() < 3)
        {
            // Each branch runs the same steps: compare, advance the target, then write the count
            // and the target now in force.
            switch (Chapters.Instance.GetCurrentRace().starsReqirements[0].missionType)
            {
                case Chapters.MissionType.RideOnReverse:
                    // Example: targets of 500, 1000 and 2000 m; at 620 m countTarget becomes 1 and
                    // the text reads 620/1000 m, because the index is read again after the
                    // increment.
                    if (scoreManager.distanceReverse >= Chapters.Instance.GetCurrentRace().starsReqirements[GetCount()].countOnMission)
                    {
                        countTarget++;
                    }
                    countText.text = "" + Mathf.Floor(scoreManager.distanceReverse);
                    progressText.text = countText.text + "/" + Chapters.Instance.GetCurrentRace().starsReqirements[GetCount()].countOnMission+" m";
                    prefficsText.text = "meters";
                    break;
                case Chapters.MissionType.CountOvertaking:
                    if (scoreManager.countOvertaking >= Chapters.Instance.GetCurrentRace().starsReqirements[GetCount()].countOnMission)
                    {
                        countTarget++;
                    }
                    countText.text = "" + Mathf.Floor(scoreManager.countOvertaking);
                    progressText.text = countText.text + "/" + Chapters.Instance.GetCurrentRace().starsReqirements[GetCount()].countOnMission + "";
                    prefficsText.text = "overtakes";
                    break;
                case Chapters.MissionType.RideHighSpeed:
                    if (scoreManager.distanceHighSpeed >= Chapters.Instance.GetCurrentRace().starsReqirements[GetCount()].countOnMission)
                    {
                        countTarget++;
                    }
                    countText.text = "" + Mathf.Floor(scoreManager.distanceHighSpeed);
                    progressText.text = countText.text + "/" + Chapters.Instance.GetCurrentRace().starsReqirements[GetCount()].countOnMission + " m";
                    prefficsText.text = "meters";
                    break;
                case Chapters.MissionType.CountOvertakingHighSpeed:
                    if (scoreManager.countOvertakingHighSpeed >= Chapters.Instance.GetCurrentRace().starsReqirements[GetCount()].countOnMission)
                    {
                        countTarget++;
                    }
                    countText.text = "" + Mathf.Floor(scoreManager.countOvertakingHighSpeed);
                    progressText.text = countText.text + "/" + Chapters.Instance.GetCurrentRace().starsReqirements[GetCount()].countOnMission + "";
                    prefficsText.text = "overtakes";
                    
                    break;
                case Chapters.MissionType.CountOvertakingOnReverse:
                    if (scoreManager.countOvertakingReverse >= Chapters.Instance.GetCurrentRace().starsReqirements[GetCount()].countOnMission)
                    {
                        countTarget++;
                    }
                    countText.text = "" + Mathf.Floor(scoreManager.countOvertakingReverse);
                    progressText.text = countText.text + "/" + Chapters.Instance.GetCurrentRace().starsReqirements[GetCount()].countOnMission + "";
                    prefficsText.text = "overtakes";
                    break;
                case Chapters.MissionType.RideHighSpeedOnReverse:
                    if (scoreManager.distanceHighSpeedReverse >= Chapters.Instance.GetCurrentRace().starsReqirements[GetCount()].countOnMission)
                    {
                        countTarget++;
                    }
                    countText.text = "" + Mathf.Floor(scoreManager.distanceHighSpeedReverse);
                    progressText.text = countText.text + "/" + Chapters.Instance.GetCurrentRace().starsReqirements[GetCount()].countOnMission + " m";
                    prefficsText.text = "meters";
                    break;
            }

            // Colour changes only for the high-speed missions; for other mission types the labels
            // keep their current colour.
            if (Chapters.Instance.GetCurrentRace().starsReqirements[0].missionType == Chapters.MissionType.RideHighSpeed)
            {
                // Speed 100 matches ScoreManager's high-speed threshold, so yellow shows that
                // high-speed distance is being counted.
                if (scoreManager.player.speed>100f)
                {
                    ChangeColorYellow();
                }
                else
                {
                    ChangeColorWhite();
                }
            }else if (Chapters.Instance.GetCurrentRace().starsReqirements[0].missionType == Chapters.MissionType.RideHighSpeedOnReverse)
            {
                if (scoreManager.onReverse && scoreManager.player.speed>100f)
                {
                    ChangeColorYellow();
                }
                else
                {
                    ChangeColorWhite();
                }
            }

            // Min limits the loop to three stars, and the clamp keeps each array index within
            // 0..2.
            for (int i = 1; i <= Mathf.Min(countTarget, 3); i++)
            {
                stars[Mathf.Clamp(i - 1, 0, 2)].SetActive(true);
            }
        }
    }

    void ChangeColorYellow()
    {
        // A factor of 10·deltaTime covers about a sixth of the gap per frame at 60 fps, so the
        // colour settles within about half a second; alpha is kept as it is.
        prefficsText.color = Color.Lerp(prefficsText.color, new Color(247f / 255f, 215f / 255f, 72f / 255f, prefficsText.color.a), 10f * Time.deltaTime);
        countText.color = Color.Lerp(countText.color, new Color(247f / 255f, 215f / 255f, 72f / 255f, countText.color.a), 10f * Time.deltaTime);
    }

    void ChangeColorWhite()
    {
        // Fades to white at the same rate, again keeping alpha.
        prefficsText.color = Color.Lerp(prefficsText.color, new Color(255f / 255f, 255f / 255f, 255f / 255f, prefficsText.color.a), 10f * Time.deltaTime);
        countText.color = Color.Lerp(countText.color, new Color(255f / 255f, 255f / 255f, 255f / 255f, countText.color.a), 10f * Time.deltaTime);
    }
}
