/*
 * Drives the race HUD by showing how far the player has come toward the TriggerEndRace object as a
 * percentage, plus the player's place out of four read from CheckPlace. Crash and restart events
 * from GameManager switch startRace off and on.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BotRaceManager : MonoBehaviour {
	[HideInInspector]
	public bool startRace = false;
	private float startTime;
	private float crashDeltaStart;
	private float crashDelta;
	public float finishTime;
	public CheckPlace checkPlace;

	[Space(10)]
	public Text currentPosText;
	public Text currentDistanceText;
	

	private Transform finishLine;
	private Rigidbody player;
	private float startDistance;

	void Start () {
		startTime = Time.time;
		TriggerEndRace triggerEnd = FindObjectOfType (typeof(TriggerEndRace)) as TriggerEndRace;
		if (triggerEnd) {
			finishLine = triggerEnd.transform;
		}
		player = GameManager.Instance.player.GetComponent<Rigidbody>();
		currentPosText.text = "";

		GameManager.onCrash += DisableCount;
		GameManager.onRestart += EnableCount;
		if (finishLine) {
			// The first star requirement's distanceToFinish is the baseline for the progress
			// percentage.
			startDistance = Chapters.Instance.GetCurrentRace ().starsReqirements [0].distanceToFinish;
		}
	}

	void Update () {
		if (!startRace && !GameManager.Instance.endRace) {
			startRace = true;
		}
		if (currentDistanceText) {
			// Progress is the share of startDistance already covered: a start distance of 500 with
			// 400 left gives Floor(20), shown as "20%".
			currentDistanceText.text = Mathf.Floor ((startDistance - Vector3.Distance (finishLine.position, player.position)) / startDistance * 100) + "%";
		}
		currentPosText.text = checkPlace.currentPlace + "/4";
	}

	void DisableCount () {
		startRace = false;
	}
	void EnableCount () {
		startRace = true;
	}

	void FinishTimeRace () {
		Chapters.StarRequirements results = new Chapters.StarRequirements ();
		results.placeBot = checkPlace.currentPlace;
		Debug.Log ("Finish time " + finishTime);

		// Only the bot place is filled in before the current race checks the result.
		Chapters.Instance.GetCurrentRace ().CheckResult (results);

		if (!GameManager.Instance.endRace) {
			GameManager.Instance.EndRace ();
		}
		startRace = false;
	}
}
