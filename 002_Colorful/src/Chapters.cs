/*
 * Stores the chapter and race progression and the rules for scoring a finished race. Each race
 * judges a result against per-star thresholds and keeps a best record, the last result and the
 * prize earned, and each result is saved through the shared save routine. Chapters unlock as the
 * total number of stars across all races reaches their requirement. A single static instance,
 * filled in by ChaptersMono, points at the current chapter and race by index.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using SmartLocalization;

[System.Serializable]
public class Chapters
{
    /// <summary>
    /// Assigned in ChaptersMono.Awake before saved progress is loaded.
    /// </summary>
    public static Chapters Instance;

    public enum MissionType
    {
         RideOnReverse,
         CountOvertaking,
         RideHighSpeed,
         CountOvertakingHighSpeed,
         CountOvertakingOnReverse,
         RideHighSpeedOnReverse
    }

    /// <summary>
    /// One shape serves as the per-star thresholds, as a finished race's result and as the stored
    /// best record; only the fields under the current mode's header are used.
    /// </summary>
    [System.Serializable]
    public class StarRequirements
    {
        [Header("Time Race")]
        public float time;
        public float distanceToFinish;
        [Header("Bot race")]
        public int placeBot;
        [Header("Freeride")]
        public int points;
        [Header("Police")]
        public float pursuitDelay;
        public float pursuitMinSpeed;
        public float pursuitTimeToWin;
        public float pursuitTime;
        [Header("Checkpoints")]
        public int countCheckpoints;
        public int distanceStartCheckpoints;
        public int distanceBetweenCheckpoints;
        public int distanceAddBetweenCheckpoints;
        public float addTimeCheckpoints;
        public float startTimeCheckpoints;
        [Header("Hunter")]
        public float timeToKill;
        public float hpBot;
        [Header("Mission")]
        public MissionType missionType;
        public float countOnMission;
        public GameManager.GameMode mode;

        [Space(10)]
        public int prize;

        string GetFormatTime()
        {
            return GetFormat(time);
        }

        string GetFormatPlaceBot()
        {
            // Places 1 to 4 become words; any other value, including 0, reads "no place".
            switch (placeBot)
            {
                case 1:
                    return "first place";
                case 2:
                    return "second place";
                case 3:
                    return "third place";
                case 4:
                    return "fourth place";
                default:
                    return "no place";
            }
        }

        string GetFormatPursuitTime()
        {
            return GetFormat(pursuitTime);
        }

        string GetFormatTimeToKill()
        {
            return GetFormat(timeToKill);
        }

        string GetMissionString()
        {
            // Distance missions truncate to whole metres, while overtaking counts print the float
            // as it is; this initial text is kept only for a value outside the listed types.
            string text = countOnMission.ToString();
            switch (missionType)
            {
                case MissionType.RideOnReverse:
                    text = ((int)countOnMission)+ "m on opposite";
                    break;
                case MissionType.RideHighSpeed:
                    text = ((int)countOnMission) + "m with high speed";
                    break;
                case MissionType.RideHighSpeedOnReverse:
                    text = ((int)countOnMission) + "m with high speed on opposite";
                    break;
                case MissionType.CountOvertaking:
                    text = "overtake "+ countOnMission + " cars";
                    break;
                case MissionType.CountOvertakingHighSpeed:
                    text = "overtake " + countOnMission + " cars with high speed";
                    break;
                case MissionType.CountOvertakingOnReverse:
                    text = "overtake " + countOnMission + " cars on opposite";
                    break;
            }
            return text;
        }

        public string GetTargetString()
        {
            // Picks the one threshold that matters for the mode; modes without a case, such as
            // DailyBonus, give an empty string.
            switch (mode)
            {
                case GameManager.GameMode.Checkpoints:
                    return countCheckpoints + " checkpoints";
                case GameManager.GameMode.Freeride:
                    return points + " points";
                case GameManager.GameMode.Hunter:
                    return GetFormatTimeToKill();
                case GameManager.GameMode.Police:
                    return GetFormatPursuitTime();
                case GameManager.GameMode.TimeRace:
                    return GetFormatTime()+ string.Empty;
                case GameManager.GameMode.Mission:
                    return GetMissionString() + string.Empty;
                case GameManager.GameMode.Bot:
                    return GetFormatPlaceBot() + string.Empty;
            }
            return string.Empty;
        }

        /// <summary>
        /// Formats seconds as minutes:seconds:hundredths, each two digits wide when below ten; 75.5
        /// gives "01:15:50" and -5.25 gives "-00:05:25", because the sign is taken before the
        /// absolute value is used.
        /// </summary>
        string GetFormat(float seconds)
        {            
            float signedSeconds = seconds;
            seconds = Mathf.Abs(seconds);
            string strMinus = string.Empty;
            if (signedSeconds < 0)
            {
                strMinus = "-";
            }
            strMinus += (((int)seconds / 60) > 9 ? (string.Empty + ((int)seconds / 60)) : ("0" + ((int)seconds / 60))) +":"+ ((seconds%60) >= 10 ? (string.Empty + ((int)((seconds % 60)))) : ("0" + ((int)((seconds % 60))))) + ":" + ((seconds % 1)*100 >= 10 ? (string.Empty + ((int)((seconds % 1) * 100))) : ("0" + ((int)((seconds % 1) * 100)))) ;
            return strMinus;
        }


    }
    
    [System.Serializable]
    public class RaceParametrs
    {
        /// <summary>
        /// LoadingScene compares levelName as text with the saved scene name to load, so these
        /// names must match the scene names for that comparison to hold.
        /// </summary>
        public enum LevelsName
        {
            Level_01,
            Level_02,
            Level_03,
        }

        /// <summary>
        /// Copies the race's mode into its first three thresholds and both stored results, so that
        /// GetTargetString on each formats the right field; this needs at least three thresholds
        /// and non-null records.
        /// </summary>
        public void SetMode()
        {
            starsReqirements[0].mode = mode;
            starsReqirements[1].mode = mode;
            starsReqirements[2].mode = mode;
            lastRecord.mode = mode;
            lastRace.mode = mode;
        }

        public GameManager.GameMode mode;
        /// <summary>
        /// Entry i holds what earns i+1 stars and the prize paid for that star.
        /// </summary>
        public StarRequirements[] starsReqirements;
        [HideInInspector]
        public StarRequirements lastRecord;
        [HideInInspector]
        public StarRequirements lastRace;
        [HideInInspector]
        public int stars;
        public TrafficDificult.Step[] stepsDificultTraffic;
        public LevelsName levelName;
        [HideInInspector]
        public int countSuccedAttempt;
        [HideInInspector]
        public int countFailAttempt;
        /// <summary>
        /// Prize total for the stars newly earned; CheckResult adds to it and LoadingScene clears
        /// it.
        /// </summary>
        [HideInInspector]
        public int sumPrizeFromLastRace;
        public bool haveReverseLine=true;

        /// <summary>
        /// Updates the best record, scores stars, stores the result as lastRace, and pays out only
        /// the stars above the previous best: going from 1 to 3 stars adds the prizes of entries 1
        /// and 2. It returns true and counts a success only when the star count rises; any other
        /// run counts as a failed attempt, and both paths save.
        /// </summary>
        public bool CheckResult(StarRequirements result)
        {
            CheckRecord(result);
            int countStar = CheckStars(result);
            lastRace = result;

            Debug.Log("CheckResults");
            if (countStar > stars)
            {
                for(int x = stars; x< countStar; x++)
                {
                    sumPrizeFromLastRace += starsReqirements[x].prize;
                }
                stars = countStar;
                countSuccedAttempt++;
                SaveLoadData.SaveChaters();
                return true;
            }
            countFailAttempt++;
            SaveLoadData.SaveChaters();
            return false;
        }

        /// <summary>
        /// Scans the thresholds from the highest index down and returns index + 1 for the first one
        /// met, or 0 if none is, including when the array is empty. Count modes pass on
        /// greater-or-equal; time and place modes pass on less-or-equal and treat a result of 0 as
        /// no result. With Freeride points 100, 200 and 300 and a score of 250, entry 2 fails and
        /// entry 1 passes, giving 2 stars.
        /// </summary>
        public int CheckStars(StarRequirements result)
        {
            int count=0;
            switch (mode)
            {
                case GameManager.GameMode.Checkpoints:
                    count = starsReqirements.Length - 1;
                    for (; count >= 0; count--)
                    {
                        if ((result.countCheckpoints) >= starsReqirements[count].countCheckpoints)
                        {
                            return count+1;
                        }
                    }
                    break;
                case GameManager.GameMode.Freeride:
                    count = starsReqirements.Length - 1;
                    for (; count >= 0; count--)
                    {
                        if ((result.points) >= starsReqirements[count].points)
                        {
                            return count + 1;
                        }
                    }
                    break;
                case GameManager.GameMode.Hunter:
                    count = starsReqirements.Length - 1;
                    for (; count >= 0; count--)
                    {
                        if ((result.timeToKill) <= starsReqirements[count].timeToKill && result.timeToKill != 0)
                        {
                            return count+1;
                        }
                    }
                    break;
                case GameManager.GameMode.Police:
                    count = starsReqirements.Length - 1;
                    for (; count >= 0; count--)
                    {
                        if ((result.pursuitTime) <= starsReqirements[count].pursuitTime && result.pursuitTime != 0)
                        {
                            return count + 1;
                        }
                    }
                    break;
                case GameManager.GameMode.TimeRace:
                    count = starsReqirements.Length - 1;
                    for (; count >= 0; count--)
                    {
                        if ((result.time) <= starsReqirements[count].time && result.time != 0)
                        {
                            return count+1;
                        }
                    }
                    break;
                case GameManager.GameMode.Mission:
                    count = starsReqirements.Length - 1;
                    for (; count >= 0; count--)
                    {
                        if ((result.countOnMission) >= starsReqirements[count].countOnMission)
                        {
                            return count+1;
                        }
                    }
                    break;
                case GameManager.GameMode.Bot:
                    count = starsReqirements.Length - 1;
                    for (; count >= 0; count--)
                    {
                        if ((result.placeBot) <= starsReqirements[count].placeBot && result.placeBot != 0)
                        {
                            return count + 1;
                        }
                    }
                    break;
            }
            return 0;
        }

        /// <summary>
        /// Keeps the best value for the race's mode only. Higher wins for checkpoints, points and
        /// mission counts. Lower wins for times and bot place, where a stored 0 means there is no
        /// record yet, so the first result is always taken. Returns whether the record changed.
        /// </summary>
        private bool CheckRecord(StarRequirements result)
        {
            switch (mode)
            {
                case GameManager.GameMode.Checkpoints:
                    if (result.countCheckpoints > lastRecord.countCheckpoints)
                    {
                        lastRecord.countCheckpoints = result.countCheckpoints;
                        return true;
                    }
                    break;
                case GameManager.GameMode.Freeride:
                    if (result.points > lastRecord.points)
                    {
                        lastRecord.points = result.points;
                        return true;
                    }
                    break;
                case GameManager.GameMode.Hunter:
                    if (result.timeToKill < lastRecord.timeToKill || lastRecord.timeToKill == 0)
                    {
                        lastRecord.timeToKill = result.timeToKill;
                        return true;
                    }
                    break;
                case GameManager.GameMode.Police:
                    if (result.pursuitTime < lastRecord.pursuitTime || lastRecord.pursuitTime == 0)
                    {
                        lastRecord.pursuitTime = result.pursuitTime;
                        return true;
                    }
                    break;
                case GameManager.GameMode.TimeRace:
                    if (result.time < lastRecord.time || lastRecord.time == 0)
                    {
                        lastRecord.time = result.time;
                        return true;
                    }
                    break;
                case GameManager.GameMode.Mission:
                    if (result.countOnMission > lastRecord.countOnMission)
                    {
                        lastRecord.countOnMission = result.countOnMission;
                        return true;
                    }
                    break;
                case GameManager.GameMode.Bot:
                    if (result.placeBot < lastRecord.placeBot || lastRecord.placeBot == 0)
                    {
                        lastRecord.placeBot = result.placeBot;
                        return true;
                    }
                    break;
            }
            return false;
        }
        


    }

    [System.Serializable]
    public class ChapterParametrs
    {
        public RaceParametrs[] races;
        /// <summary>
        /// Compared with the star total summed over all chapters, not just earlier ones.
        /// </summary>
        public int needStar;
        public bool isLoked = true;
    }

    public ChapterParametrs[] chapters;
    [HideInInspector]
    public int currentChapter;
    [HideInInspector]
    public int currentRace;
    /// <summary>
    /// Refreshed only by SumStars.
    /// </summary>
    [HideInInspector]
    public int countStars;
    [HideInInspector]
    public int lastOpenChapter;

    /// <summary>
    /// Recounts stars and unlocks at most one chapter per call: the lowest-index locked chapter
    /// from index 1 up whose needStar is met. It then saves, reports that index and returns true.
    /// When none qualifies, chapter 0 is marked unlocked without saving and the method returns
    /// false with numChapter 0. With 12 stars and chapters needing 10 and 20, chapter 1 unlocks and
    /// chapter 2 stays locked.
    /// </summary>
    public bool CheckCompletedCharacter(out int numChapter)
    {
        SumStars();
        for (int i = 1; i < chapters.Length; i++)
        {
            if (chapters[i].needStar <= countStars && chapters[i].isLoked)
            {
                chapters[i].isLoked = false;
                numChapter = i;
                SaveLoadData.SaveChaters();
                return true;
            }
        }
        chapters[0].isLoked = false;
        numChapter = 0;
        return false;
    }

    /// <summary>
    /// Totals each race's best star count across every chapter; the sum is not saved here.
    /// </summary>
    public void SumStars()
    {
        int count = 0;
        for (int x = 0; x < chapters.Length; x++)
        {
            for (int y = 0; y < chapters[x].races.Length; y++)
            {
                count += chapters[x].races[y].stars;
            }
        }
        countStars = count;
    }

    public ChapterParametrs GetCurrentChapter()
    {
        return chapters[currentChapter];
    }

    public RaceParametrs GetCurrentRace()
    {
        return chapters[currentChapter].races[currentRace];
    }

    /// <summary>
    /// Runs SetMode on every race so each race's thresholds and records carry its mode;
    /// ChaptersMono calls it after loading.
    /// </summary>
    public void SetModeToRace()
    {
        foreach(var chapter in chapters)
        {
            foreach (var race in chapter.races)
            {
                race.SetMode();
            }
        }
    }


    /// <summary>
    /// Compared with Application.version at startup to decide whether races without stars are
    /// refreshed from inspector data.
    /// </summary>
    public string version = "0.01";
}
