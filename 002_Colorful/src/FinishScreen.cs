/*
 * Fills in the end-of-race screen when it is enabled. The title comes from the crash state or, in
 * Bot and Police modes, from the result; then come the score, mission targets, earned stars and
 * cash prizes. Show computes the payout and credits it once, guarded by getPrize. Watching a
 * rewarded ad credits the video prize and reruns Show to display the larger total.
 */
using UnityEngine;
using UnityEngine.UI;

public class FinishScreen : MonoBehaviour 
{
	public ScoreManager scoreManager;

	public Text titleText;
	public Text scoresText;

	public Text missionText;
	public Text prizeScoreText;
	
	public Text bonusText;
	public Text prizeBonusText;
	public Text prizeVideoBonusText;
	
	public Text prizeTotalText;

	public GameObject[] completeMissionLine;

	public Text[] prizeMission;
	public Text[] targetMission;

	public Button videoBtn;
	int videoPrize;
	int  totalPrize;
	bool getVideoPrize;

	bool getPrize;

	void OnEnable ()
	{
		// In the TestDrive scene the prize counts as already paid, so nothing is credited.
		if(Application.loadedLevelName == "TestDrive")
		{
			getPrize = true;
		}
		if(GameManager.Instance.crash)
		{
			titleText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Finish.Crashed");
		}
		else
		{
			titleText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Finish.Finished");
		}

		if(GameManager.Instance.currentGameMode == GameManager.GameMode.Bot)
		{
			if(Chapters.Instance.GetCurrentRace().CheckStars(Chapters.Instance.GetCurrentRace().lastRace) == 0)
			{
				titleText.text = "Lose";
			}else
			{
				titleText.text = "Win";
			}
		}else if(GameManager.Instance.currentGameMode == GameManager.GameMode.Police)
		{
			if(Chapters.Instance.GetCurrentRace().lastRace.pursuitTime < 2)
			{
				titleText.text = "arrest";
			}else
			{
				titleText.text = "escaped";
			}
		}
		Show();
	}

	public void Show ()
	{
	    float bonusMultiplayer = CheckCarBonus();
	    totalPrize = 0;
        bonusText.transform.parent.GetComponent<Text>().text = CarManager.Instance.GetCurrentCar().classCar.ToString() + " class car bonus";
	    bonusText.text = "X " + bonusMultiplayer;
		// The last result takes the first requirement's mode before its target text is built.
		Chapters.Instance.GetCurrentRace().lastRace.mode = Chapters.Instance.GetCurrentRace().starsReqirements[0].mode;
		missionText.text = Chapters.Instance.GetCurrentRace().lastRace.GetTargetString();
		if(Chapters.Instance.GetCurrentRace().starsReqirements[0].mode == GameManager.GameMode.Mission)
		{
			// Mission targets keep only the text before the first space.
			missionText.text = missionText.text.Split(' ')[0];
		}
		scoresText.text = Mathf.Floor(scoreManager.playerScore) + " points";


		// The score prize is a third of the score. For example, 900 points give 300, and a class C
		// car (×3) adds 300 × 2 = 600. With 100 from the last race the total is 1000, and the
		// video prize is 500.
		prizeScoreText.text = "$ " + GetScorePrize();
		totalPrize += GetScorePrize();

		prizeBonusText.text = "$ " + (int)(GetScorePrize() * (bonusMultiplayer-1));
		totalPrize += (int)(GetScorePrize() * (bonusMultiplayer-1));

		totalPrize += Chapters.Instance.GetCurrentRace().sumPrizeFromLastRace;

        // Once the ad has been watched, the saved video prize is added instead of recalculated, so
        // the example total shows 1500.
        if(getVideoPrize)
		{
			totalPrize += videoPrize;
		}else
		{
			videoPrize = totalPrize/2;
		}

		prizeTotalText.text = "$ " + totalPrize;

		prizeVideoBonusText.text = "$ " + videoPrize;

		for(int i=0; i<3; i++)
		{
			prizeMission[i].text = "+$" + Chapters.Instance.GetCurrentRace().starsReqirements[i].prize;

			targetMission[i].text = Chapters.Instance.GetCurrentRace().starsReqirements[i].GetTargetString();

			if(Chapters.Instance.GetCurrentRace().starsReqirements[0].mode == GameManager.GameMode.Mission)
			{
				targetMission[i].text = targetMission[i].text.Split(' ')[0];
			}
		}

		for(int i=0; i<Chapters.Instance.GetCurrentRace().stars; i++)
		{
			completeMissionLine[i].SetActive(true);
		}

		if(!InternetConnection.Instance.isConnect)
		{
			videoBtn.interactable = false;
		}

		// getPrize is never reset, so a rerun after the ad or on re-enabling does not credit the
		// total again.
		if(!getPrize)
		{
			GamePurchaseManager.Instance.GetPrize(totalPrize);
			getPrize = true;
		}
	}

	public void VideoBtn ()
	{
		// Handlers are attached before the ad is shown, so completion credits the video prize and
		// logs the event.
		UnityAds.onCompleteAd += GetVideoPrize;
		UnityAds.onCompleteAd += VideoAnalitics;
		UnityAds.Instance.ShowRewardedAd();
	}

	void VideoAnalitics ()
	{
		AnalyticsManager.Instance.BasicEvent("Video ads(add cash)","Video ads");
	}

	void GetVideoPrize ()
	{
		GamePurchaseManager.Instance.GetPrize(videoPrize);
		getVideoPrize = true;
		videoBtn.interactable = false;
		Show();
	}

	int GetScorePrize ()
	{
		return Mathf.FloorToInt(scoreManager.playerScore/3);
	}

	/// <summary>
	/// Classes A to VIP map to 1 through 5; class A adds no bonus because the bonus uses the
	/// multiplier minus one.
	/// </summary>
	int CheckCarBonus ()
	{
	    switch (CarManager.Instance.GetCurrentCar().classCar)
	    {
	        case CarManager.ClassCar.A:
	            return 1;
	        case CarManager.ClassCar.B:
	            return 2;
	        case CarManager.ClassCar.C:
	            return 3;
	        case CarManager.ClassCar.D:
	            return 4;
	        case CarManager.ClassCar.VIP:
	            return 5;
	    }
	    return 1;
	}

}
