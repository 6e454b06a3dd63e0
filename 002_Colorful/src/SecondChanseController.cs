/*
 * Offers one rewarded-ad second chance for as long as the UsedSecondChanse key stays unset, and
 * otherwise sends the end of a run to the finish screen. Start chooses handlers for GameManager's
 * crash and race-end events by game mode. Proposition shows the offer and Yes plays the ad.
 * RestartCar, called when the ad completes, puts the car back on the road and makes the next crash
 * or race end go to the finish screen.
 */
using UnityEngine;

public class SecondChanseController : MonoBehaviour
{
    public GameObject canvasSecondChanse;
    public GameObject canvasGamePlay;
    public GameObject canvasFinishScreen;

    RCC_CarControllerV3 player;

    void Start ()
    {
        // Police and Hunter runs never get the offer. In TimeRace and Bot runs, the offer comes
        // only on a crash and the race end goes to the finish screen.
        if (GameManager.Instance.currentGameMode != GameManager.GameMode.Police && GameManager.Instance.currentGameMode != GameManager.GameMode.Hunter)
        {
            if(!PlayerPrefs.HasKey("UsedSecondChanse"))
            {
                GameManager.onCrash += Proposition;
                if (GameManager.Instance.currentGameMode != GameManager.GameMode.TimeRace && GameManager.Instance.currentGameMode != GameManager.GameMode.Bot)
                {
                    GameManager.onEndRace += Proposition;
                }
                else
                {
                    GameManager.onEndRace += OnMenu;
                }
            }
        }
        else
        {
            GameManager.onEndRace += OnMenu;
        }
    }

    void Proposition()
    {
        Debug.Log("Proposition");
        if (!InternetConnection.Instance.isConnect)
        {
            OnMenu();
            return;
        }
        AnalyticsManager.Instance.BasicEvent("Proposition second chanse");
        canvasSecondChanse.SetActive(true);
        // Unsubscribing from both events limits the offer to one showing per run.
        GameManager.onCrash -= Proposition;
        GameManager.onEndRace -= Proposition;
    }

    public void Yes()
    {
        Debug.Log("Second chanse yes");
        UnityAds.onCompleteAd += RestartCar;
        UnityAds.onCompleteAd += AnaliticsEvent;
        UnityAds.Instance.ShowRewardedAd();
        // The key is stored when the ad is requested, not when it completes.
        PlayerPrefs.SetInt("UsedSecondChanse", 1);
    }

    void AnaliticsEvent()
    {
        AnalyticsManager.Instance.BasicEvent("Video ads(second chanse): "+ Chapters.Instance.GetCurrentRace().mode.ToString(), "Video ads");
    }

    void RestartCar()
    {
        Debug.Log("Second chanse restart");

        canvasSecondChanse.SetActive(false);
        canvasGamePlay.SetActive(true);
        canvasFinishScreen.SetActive(false);

        canvasGamePlay.GetComponent<FadeUI>().delayIn = 0;
        canvasGamePlay.GetComponent<FadeUI>().EnableIn();

        player = GameManager.Instance.player;
        player.steerInput = 0;
        // The car restarts moving at 15 units per second toward negative z with no spin.
        player.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, -15);
        player.GetComponent<Rigidbody>().angularVelocity = new Vector3(0, 0, 0);
        player.canControl = true;
        player.SendMessage("DefRotation");
        GameManager.Instance.Restart();

        GameManager.onCrash += OnMenu;
        // Removing OnMenu before adding it keeps a single race-end subscription.
        GameManager.onEndRace -= OnMenu;
        GameManager.onEndRace += OnMenu;
    }

    void OnMenu()
    {
        canvasFinishScreen.SetActive(true);
        Debug.Log("Second chanse finish screen");
        GameManager.Instance.ExitGameplay();
    }

    public void LoadMenu()
    {
        // Time scale is reset to 1 so the loaded scene does not start with a stopped or slowed
        // clock.
        Time.timeScale = 1f;
        PlayerPrefs.SetString("LoadLevelName", "MainMenu");
        PlayerPrefs.SetInt("EnableSelectChapter", 1);
        GameManager.Instance.ExitGameplay();
        Application.LoadLevel("LoadingScene");
    }
}
