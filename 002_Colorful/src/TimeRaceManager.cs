/*
 * Runs the race clock and the progress display. Timing starts startDelay seconds after Start, and
 * GetCurrentTime subtracts that delay and any time spent crashed. Which GameManager events it
 * follows depends on the mode: Hunter stops the clock on race end, and TimeRace pauses it between
 * crash and restart. Before the tutorial is finished, a crash or a race end returns to the menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeRaceManager : MonoBehaviour {

	[HideInInspector]
	public bool startRace;
	float startTime;

	float crashDeltaStart;
	float crashDelta;

	public float finishTime;
	
	[Space(10)]
	public Text currentTimeText;
	public Text currentDistanceText;

	public float startDelay = 3f;

	Transform finishLine;

	Transform player;
	
	float startDistance;

	void Start ()
	{
		startTime = Time.time;
		TriggerEndRace finishTrigger = FindObjectOfType(typeof(TriggerEndRace)) as TriggerEndRace;

		if(finishTrigger)
		{
			finishLine = finishTrigger.transform;
		}

		SetPlayerOnTraffic playerCar = FindObjectOfType(typeof(SetPlayerOnTraffic)) as SetPlayerOnTraffic;

		player = playerCar.transform;

		currentTimeText.text = string.Empty;

		if(GameManager.Instance.currentGameMode == GameManager.GameMode.Hunter)
		{
			GameManager.onEndRace += FinishTimeRace;
		}

		if(GameManager.Instance.currentGameMode == GameManager.GameMode.TimeRace)
		{
			GameManager.onCrash += DisableCount;
			GameManager.onRestart += EnableCount;
		}

		if(!PlayerPrefs.HasKey("EndTutorial"))
		{
			GameManager.onCrash += LoadMenu;
			GameManager.onEndRace += LoadMenu;
		}

		currentTimeText.text = string.Format("{0}:{1:00}", Mathf.Floor(GetCurrentTime()), (GetCurrentTime()%1)*100);

		if(finishLine)
		{
			startDistance = Chapters.Instance.GetCurrentRace().starsReqirements[0].distanceToFinish;
		}
	}
	void Update ()
	{
		if(Time.time - startTime > startDelay && !startRace && !GameManager.Instance.endRace)
		{
			startRace = true;
		}

		if(startRace)
		{
			currentTimeText.text = GetFormat(GetCurrentTime());
		}

		if(currentDistanceText)
		{
			// Progress is the share of the start distance already covered; 2000 at start with 500
			// left shows 75%.
			currentDistanceText.text = Mathf.Floor((startDistance - Vector3.Distance(finishLine.position,player.position))/startDistance*100) + "%";
		}
	}

	void DisableCount ()
	{
		startRace = false;
		crashDeltaStart = Time.time;
	}

	void EnableCount ()
	{
		// The paused span is accumulated, so the clock resumes where it stopped instead of jumping
		// ahead.
		crashDelta += Time.time - crashDeltaStart;
		startRace = true;
	}

	void LoadMenu ()
	{
		PlayerPrefs.SetString("LoadLevelName","MainMenu");
		PlayerPrefs.SetInt("EnableSelectChapter",1);
		
		GameManager.Instance.ExitGameplay();
		
		Application.LoadLevel("LoadingScene");
	}

	void FinishTimeRace ()
	{
		if(!PlayerPrefs.HasKey("EndTutorial"))
		{
			LoadMenu();
			return;
		}
		// The same time fills both the time and the time-to-kill fields, so the result carries it
		// for either kind of requirement.
		finishTime = GetCurrentTime();

		Chapters.StarRequirements results = new Chapters.StarRequirements();
		results.time = finishTime;
		results.timeToKill = finishTime;
		Debug.Log("Finish time " + finishTime);
		Chapters.Instance.GetCurrentRace().CheckResult(results);

		if(!GameManager.Instance.endRace)
			GameManager.Instance.EndRace();
		startRace = false;
	}

	public float GetCurrentTime ()
	{
		// The clamp at 0 makes the clock read zero during the start delay.
		return Mathf.Clamp(Time.time - startTime - startDelay - crashDelta, 0, 9999);
	}

	string GetFormat (float seconds)
	{
		// Pads whole seconds and hundredths to two digits, so 12.5 becomes "12:50".
		return (seconds >= 10 ? "" + (int)seconds : "0" + (int)seconds) + ":" + ((seconds%1*100)>=10 ? "" + (int)(seconds%1*100) : "0" + (int)(seconds%1*100));
	}
}
