/*
 * Shows the player car's speed in km/h or mph, depending on the settings unit, and unlocks an
 * achievement once the floored speed reaches 200. In Mission races whose first star requirement is
 * a high-speed mission, the text eases toward a highlight colour while that requirement is met and
 * back to white otherwise. Crash and restart events from GameManager fade the HUD out and in by
 * sending EnableOut and EnableIn to this object. A freshly opened level fades in after three
 * seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using SA.Common.Pattern;

public class HUDSpeed : MonoBehaviour
{
    RCC_CarControllerV3 player;

    public Text speedText;
    public Text prefixText;

    ScoreManager scoreManager;

    float sceneLoadTIme;

    void Awake()
    {
        sceneLoadTIme = Time.time;
    }

	void Start ()
    {
        // The fade-in only starts when Awake recorded a nonzero time and Start follows within a
        // second. The time is then cleared so this branch cannot run again.
        if (sceneLoadTIme != 0 && Time.time - sceneLoadTIme < 1)
        {
            StartCoroutine(FirstOpenLevelFadeIn());
            sceneLoadTIme = 0;
        }
        

        player = GameManager.Instance.player;
        scoreManager = (ScoreManager)FindObjectOfType(typeof(ScoreManager));
        scoreManager = scoreManager.GetComponent<ScoreManager>();

        GameManager.onCrash += FadeOut;
        GameManager.onRestart += FadeIn;
    }

	void Update ()
    {
        if ((SettingsManager.Unit)SettingsManager.Instance.units == SettingsManager.Unit.Metric)
        {
            speedText.text = Mathf.Floor(player.speed) + "";
            prefixText.text = "kmh";
        }
        else
        {
            // Imperial speed is the raw value divided by 1.6 and floored, so 100 becomes 62.
            speedText.text = Mathf.Floor(player.speed / 1.6f) + "";
           prefixText.text = "mph";
        }

        if (Mathf.Floor(player.speed) >= 200)
        {
            UM_GameServiceManager.Instance.UnlockAchievement("achievement.acceleration300");
        }

        if (Chapters.Instance.GetCurrentRace().mode == GameManager.GameMode.Mission)
        {
            if (Chapters.Instance.GetCurrentRace().starsReqirements[0].missionType == Chapters.MissionType.RideHighSpeed ||
            Chapters.Instance.GetCurrentRace().starsReqirements[0].missionType == Chapters.MissionType.RideHighSpeedOnReverse)
            {

                // The reverse mission also needs ScoreManager.onReverse. Both checks use the
                // floored speed, so 99.9 still counts as below 100.
                if (Mathf.Floor(player.speed) >= 100f && Chapters.Instance.GetCurrentRace().starsReqirements[0].missionType == Chapters.MissionType.RideHighSpeed)
                {
                    ChangeColorYellow();
                }
                else if (Mathf.Floor(player.speed) >= 100f && scoreManager.onReverse && Chapters.Instance.GetCurrentRace().starsReqirements[0].missionType == Chapters.MissionType.RideHighSpeedOnReverse)
                {
                    ChangeColorYellow();
                }
                else
                {
                    ChangeColorWhite();
                }

            }
        }
    }

    IEnumerator FirstOpenLevelFadeIn()
    {
        yield return new WaitForSeconds(3);
        FadeIn();
    }

    void FadeOut()
    {
        gameObject.SendMessage("EnableOut", SendMessageOptions.DontRequireReceiver);
    }

    void FadeIn()
    {
        gameObject.SendMessage("EnableIn", SendMessageOptions.DontRequireReceiver);
    }

    void ChangeColorYellow()
    {
        // The lerp keeps the text's current alpha, so colour changes do not undo a fade. At 60
        // fps, 10 * deltaTime closes about a sixth of the remaining gap each frame.
        speedText.color = Color.Lerp(speedText.color, new Color(0.96862745f, 0.84313726f, 0.28235295f, speedText.color.a), 10 * Time.deltaTime);
        prefixText.color = Color.Lerp(prefixText.color, new Color(0.96862745f, 0.84313726f, 0.28235295f, prefixText.color.a), 10 * Time.deltaTime);
    }

    void ChangeColorWhite()
    {
        speedText.color = Color.Lerp(speedText.color, new Color(1, 1, 1, speedText.color.a), 10 * Time.deltaTime);
        prefixText.color = Color.Lerp(prefixText.color, new Color(1, 1, 1, prefixText.color.a), 10 * Time.deltaTime);
    }
}
