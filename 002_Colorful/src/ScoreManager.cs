/*
 * Scores the player's forward progress, measured as each frame's drop in z. Extra multiples are
 * added above speed 100 and when x is past the reverse line. Overtaking adds 30, scaled the same
 * way, and tallies overtakes in three counters. In Freeride and Mission modes a crash runs
 * FinishGame, which reports the counter the mission asks for and ends the race. End and restart
 * events stop and resume counting.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour
{

    [HideInInspector]public RCC_CarControllerV3 player;

    public float playerScore;
    public float distanceHighSpeed;
    public float distanceHighSpeedReverse;

    public int countOvertaking;
    public int countOvertakingHighSpeed;
    public int countOvertakingReverse;

    [Header("High Speed")]
    private float valueHighSpeed = 100;
    /// <summary>
    /// Only coefficient - 1 is added on top of the base score, so 1.2 means a 20% bonus.
    /// </summary>
    private float coefficientHighSpeed = 1.2f;

    [Header("Overtaking")]
    private float addOvertaking = 30;
    public float coefficientReverse = 1.2f;

    [Header("Reverse")]
    public float lineXReverse;
    public float distanceReverse;
    public bool onReverse;

    public Text scoreText;
    public Text distanceText;

    public GameObject overtakingNotif3rd;
    public GameObject overtakingNotif1st;

    /// <summary>
    /// z from the previous frame; the drop from it is the distance scored.
    /// </summary>
    private float lastPosZ;
    private float startPosZ;

    public bool countingScore = true;

    // Use this for initialization
    void Start()
    {
        player = GameManager.Instance.player;
        lastPosZ = player.transform.position.z;
        startPosZ = lastPosZ;
        if (Chapters.Instance.GetCurrentRace().haveReverseLine)
        {
            lineXReverse = player.transform.position.x;
        }
        else
        {
            lineXReverse = -100;
        }
        
        GameManager.onEndRace += AchivRace;
        GameManager.onEndRace += EndCountingScore;
        GameManager.onRestart += RestartCountingScore;
        if(GameManager.Instance.currentGameMode == GameManager.GameMode.Freeride || GameManager.Instance.currentGameMode == GameManager.GameMode.Mission)
        {
            // For checkpoint races, CheckTime handles the crash instead.
            GameManager.onCrash += FinishGame;
        }

    }

    void FinishGame()
    {
        Chapters.StarRequirements results = new Chapters.StarRequirements();
        // Points are reported only for free-ride races; missions report countOnMission, picked by
        // the first star requirement's mission type.
        if(Chapters.Instance.GetCurrentRace().mode== GameManager.GameMode.Freeride)
        {
            results.points = (int)playerScore;
        }

        switch (Chapters.Instance.GetCurrentRace().starsReqirements[0].missionType)
        {
            case Chapters.MissionType.RideOnReverse:
                results.countOnMission = distanceReverse;
                break;
            case Chapters.MissionType.CountOvertaking:
                results.countOnMission = countOvertaking;
                break;
            case Chapters.MissionType.RideHighSpeed:
                results.countOnMission = distanceHighSpeed;
                break;
            case Chapters.MissionType.CountOvertakingHighSpeed:
                results.countOnMission = countOvertakingHighSpeed;
                break;
            case Chapters.MissionType.CountOvertakingOnReverse:
                results.countOnMission = countOvertakingReverse;
                break;
            case Chapters.MissionType.RideHighSpeedOnReverse:
                results.countOnMission = distanceHighSpeedReverse;
                break;
        }

        Chapters.Instance.GetCurrentRace().CheckResult(results);
        GameManager.Instance.EndRace();
    }

    void AchivRace()
    {
        // Each finished race adds one to both race-count achievements and adds this race's
        // overtakes to the overtaking achievement.
        SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.IncrementAchievement("achievement.play10race", 1);
        SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.IncrementAchievement("achievement.play50race", 1);

        SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.IncrementAchievement("achievement.overtaking500", countOvertaking);

    }

    // Update is called once per frame
    void Update()
    {
        if (GameManager.Instance.endRace && countingScore)
        {
            countingScore = false;
        }

        if (distanceText)
        {
            // Distance from the start in whole hundreds, shown as thousands: 1,250 units gives
            // floor(12.5)/10 = 1.2.
            distanceText.text = "" + (Mathf.Floor((startPosZ - player.transform.position.z) / 100)/10);
        }

        if (countingScore)
        {
            float deltaZ = lastPosZ - player.transform.position.z;
            // Only a drop in z scores; standing still or moving the other way adds nothing, and
            // lastPosZ is refreshed either way.
            if (deltaZ > 0)
            {
                playerScore += deltaZ;
                // Example: a 10-unit drop at speed 120 past the reverse line scores 10 + 2 + 2 =
                // 14 and adds 10 to each of the three distance counters.
                if (player.speed > valueHighSpeed)
                {
                    playerScore += deltaZ * (coefficientHighSpeed - 1);
                    distanceHighSpeed += deltaZ;

                    if (player.transform.position.x > lineXReverse)
                    {
                        distanceHighSpeedReverse += deltaZ;
                    }
                }
                if (player.transform.position.x > lineXReverse)
                {
                    playerScore += deltaZ * (coefficientReverse - 1);
                    distanceReverse += deltaZ;
                    onReverse = true;
                }
                else
                {
                    onReverse = false;
                }
            }
        }

        lastPosZ = player.transform.position.z;
        scoreText.text = "" + Mathf.Floor(playerScore);
    }

    public void TruckJump()
    {
        // A flat bonus with no multipliers, granted even after counting stops.
        playerScore += 30;
    }

    public void Overtaking()
    {
        if (countingScore)
        {
            playerScore += addOvertaking;
            if (player.speed > valueHighSpeed)
            {
                playerScore += addOvertaking * (coefficientHighSpeed - 1);
                countOvertakingHighSpeed++;
            }
            if (player.transform.position.x > lineXReverse)
            {
                playerScore += addOvertaking * (coefficientReverse - 1);
                countOvertakingReverse++;
            }

            if (GameManager.Instance.firstView)
            {
                overtakingNotif1st.SetActive(true);
            }
            else
            {
                overtakingNotif3rd.SetActive(true);
            }

            // Every overtake is counted here; the high-speed and reverse counters above count only
            // some of them.
            countOvertaking++;
            
        }
        Debug.Log("Add overtaking score");
    }

    void EndCountingScore()
    {
        countingScore = false;
    }

    void RestartCountingScore()
    {
        countingScore = true;
    }
}
