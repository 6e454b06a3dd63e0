/*
 * Runs the pursuit mode of a race. It waits until the player first exceeds minSpeed, then sets its
 * own enabled field, shows the chase bar and activates the police cars. While running, dropping
 * below minSpeed starts a timer and sends StartCatch through SendMessage, and recovering sends
 * EndCatch. Staying slow longer than timeToCatch loses the race, while fast driving fills
 * valueChase, and reaching 1 ends the race with a star check. valueChase also places the chase
 * slider every frame.
 */
using UnityEngine;

public class PoliceModeController : MonoBehaviour 
{
	public TimeRaceManager timeScript;
	public float minSpeed = 100;
	public float timeToCatch = 3;
	public float timeToWin = 15;
	public RectTransform sliderChase;
	public float valueChase = 0.5f;
	RCC_CarControllerV3 player;
	float startWinTime;
	float startPursuitTime;
	float startRaceTime;
	/// <summary>
	/// This field shares its name with the component's enable switch and hides it; other scripts
	/// use this bool, and Update runs either way.
	/// </summary>
	public bool enabled;
	public GameObject policeCars;
	bool endGame;

	void Start()
	{
		player = GameManager.Instance.player;
		minSpeed = Chapters.Instance.GetCurrentRace ().starsReqirements [0].pursuitMinSpeed;
		timeToCatch = Chapters.Instance.GetCurrentRace ().starsReqirements [0].pursuitDelay;
		timeToWin = Chapters.Instance.GetCurrentRace ().starsReqirements [0].pursuitTimeToWin;
		sliderChase.parent.GetComponent<UnityEngine.UI.Image> ().enabled = false;
		sliderChase.parent.GetChild(0).gameObject.SetActive(true);
	}

	void Update()
	{
		if (enabled && !endGame) {
			// A startPursuitTime of 0 means no slow spell is running, and the speed is floored
			// before it is compared.
			if (Mathf.Floor(player.speed) < minSpeed && startPursuitTime == 0)
			{
				startPursuitTime = Time.time;
				gameObject.SendMessage("StartCatch");
			}
			else
			if (Mathf.Floor(player.speed) >= minSpeed && startPursuitTime != 0)
			{
				startPursuitTime = 0;
				gameObject.SendMessage("EndCatch");
			}

			else if (Time.time - startPursuitTime > timeToCatch && startPursuitTime != 0) {
					
					// Slow for longer than timeToCatch: the race ends as lost, player control and
					// the camera are taken over, and a failed attempt is counted.
					GameManager.Instance.EndRace ();
					endGame = true;
					player.canControl = false;
					var carCamera = FindObjectOfType(typeof(RCC_Camera)) as RCC_Camera;
					carCamera.GetComponent<RCC_Camera> ().ChangeCameraFixed ();
					Chapters.Instance.GetCurrentRace ().countFailAttempt++;

					Debug.Log ("Ypu are lose pursuit");
					AchivHeli ();

			} else if (valueChase >= 1) {
				SendResult ();
				GameManager.Instance.EndRace ();
				endGame = true;
			}

			// The win timer only runs above minSpeed plus 20 times the square root of the chapter,
			// clamped to 1..4: chapter 4 needs minSpeed+40, chapter 20 needs minSpeed+80.
			if(player.speed > minSpeed + 20 * Mathf.Clamp(Mathf.Sqrt(Chapters.Instance.currentChapter), 1, 4))
			{
				if( startWinTime == 0)
					startWinTime = Time.time;
			}
			else
			{
				startWinTime = 0;
			}

			if(player.speed < minSpeed)
			{
				// While slow, the target falls from 0.25 to 0 over timeToCatch. Above win speed it
				// is 0.7 plus elapsed/timeToWin/1.4285715, which passes 1 after about 0.43 of
				// timeToWin, e.g. 6.4 s for 15. Otherwise it eases back to 0.7.
				valueChase = Mathf.Lerp(valueChase, 0.25f * (1 - (Time.time - startPursuitTime) / timeToCatch), 1 * Time.deltaTime);	
			}
			else
			if( startWinTime != 0 )
			{
				valueChase = Mathf.Lerp(valueChase, 0.7f + (Time.time - startWinTime) / timeToWin / 1.4285715f, 3 * Time.deltaTime);
			}
			else
			{
				valueChase = Mathf.Lerp(valueChase, 0.7f, 0.5f * Time.deltaTime);
			}
		}
		else
			if (player.speed > minSpeed && !endGame) {
				enabled = true;
				sliderChase.parent.GetComponent<UnityEngine.UI.Image>().enabled = true;
				sliderChase.parent.GetChild(0).GetChild(0).SendMessage("FadeOut");
				policeCars.SetActive(true);
				startRaceTime = Time.time;
				Debug.Log ("start pursuit");
			}
		// Maps valueChase 0..1 onto x -184..184; 0.7 gives 73.6.
		sliderChase.anchoredPosition = new Vector2(-184 + 368 * Mathf.Clamp01(valueChase), sliderChase.anchoredPosition.y);
	}

	void SendResult()
	{
		// Only pursuitTime is filled in, from the race timer, before CheckResult judges it.
		Chapters.StarRequirements results = new Chapters.StarRequirements(); 
		results.pursuitTime =	timeScript.GetCurrentTime();
		Debug.Log ("pursuit finish time " + results.pursuitTime);
		if (Chapters.Instance.GetCurrentRace ().CheckResult (results)) {
			AchivPursuit ();
		}

	}

	void AchivPursuit()
	{
		SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.IncrementAchievement("achievement.pursuit10",1);
	}

	void AchivHeli()
	{
		SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.UnlockAchievement("achievement.helicopter");
	}
}
