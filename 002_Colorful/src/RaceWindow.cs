/*
 * Fills the race details popup on each enable from the current race in Chapters. It sets the
 * background by mode, the earned stars, a localized description, the mode label, and the target
 * and cash prize for each star tier. It also shows the last record once the race has a successful
 * attempt. StartButton prepares GameManager and PlayerPrefs for the race and begins loading
 * LoadingScene in the background with activation held back, and LoadScene releases it.
 */
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

public class RaceWindow : MonoBehaviour
{

    public Text typeRaceText;
    public Text describeText;
    public Text recordText;

    public Text prize3star;
   
    public Text target3star;
    public Text prize2star;
   
    public Text target2star;
    public Text prize1star;
    
    public Text target1star;
    public GameObject stars1;
    public GameObject stars2;
    public GameObject stars3;
    public GameObject animChangeScene;
    public Image backgroundImage;
    public Sprite[] spritesMode;


    void OnEnable()
    {
        backgroundImage.sprite = spritesMode[(int)Chapters.Instance.GetCurrentRace().mode];

        // The stars are cleared first and then turned on cumulatively, so two stars show stars1
        // and stars2. Any value outside 1 to 3 leaves all of them off.
        stars1.SetActive(false);
        stars2.SetActive(false);
        stars3.SetActive(false);
        if (Chapters.Instance.GetCurrentRace().stars == 1)
        {
            stars1.SetActive(true);
        }
        else if (Chapters.Instance.GetCurrentRace().stars == 2)
        {
            stars1.SetActive(true);
            stars2.SetActive(true);
        }
        else if (Chapters.Instance.GetCurrentRace().stars == 3)
        {
            stars1.SetActive(true);
            stars2.SetActive(true);
            stars3.SetActive(true);
        }
        // The key ends in the mode's integer value, so mode 2 reads
        // SelectRace.Title.Description.2.
        describeText.text =
            LanguageManager.Instance.GetTextValue("SelectRace.Title.Description." +
                                                  (int)Chapters.Instance.GetCurrentRace().mode);
        switch (Chapters.Instance.GetCurrentRace().mode)
        {
            case GameManager.GameMode.Checkpoints:
                typeRaceText.text = "Check points";
                break;
            case GameManager.GameMode.Freeride:
                typeRaceText.text = "Speeding";
                break;
            case GameManager.GameMode.Hunter:
                typeRaceText.text = "Hunter";
                break;
            case GameManager.GameMode.Police:
                typeRaceText.text = "Police chase";
                break;
            case GameManager.GameMode.TimeRace:
                typeRaceText.text = "Time Race";
                break;
            case GameManager.GameMode.Mission:
                typeRaceText.text = "Mission";
                break;
            case GameManager.GameMode.Bot:
                typeRaceText.text = "Duel";
                break;
        }

        // starsReqirements needs at least three tiers, with index 0 for one star and index 2 for
        // three stars.
        target3star.text = Chapters.Instance.GetCurrentRace().starsReqirements[2].GetTargetString();
        target2star.text = Chapters.Instance.GetCurrentRace().starsReqirements[1].GetTargetString();
        target1star.text = Chapters.Instance.GetCurrentRace().starsReqirements[0].GetTargetString();

        if (Chapters.Instance.GetCurrentRace().countSuccedAttempt != 0)
        {
            // The whole parent group of the record label is hidden until the race has a successful
            // attempt.
            recordText.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            recordText.transform.parent.gameObject.SetActive(false);
        }

        recordText.text = Chapters.Instance.GetCurrentRace().lastRecord.GetTargetString() + string.Empty;
        if (Chapters.Instance.GetCurrentRace().starsReqirements[0].mode == GameManager.GameMode.Mission)
        {
            // For Mission races only the part before the first space of the record string is kept.
            recordText.text = recordText.text.Split(' ')[0];
        }

        // Each prize is shown as +$ followed by the tier's value, so a prize of 500 reads +$500.
        prize3star.text = "+$" + Chapters.Instance.GetCurrentRace().starsReqirements[2].prize + string.Empty;
        prize2star.text = "+$" + Chapters.Instance.GetCurrentRace().starsReqirements[1].prize + string.Empty;
        prize1star.text = "+$" + Chapters.Instance.GetCurrentRace().starsReqirements[0].prize + string.Empty;

    }



    /// <summary>
    /// Non-null once loading has begun, which makes later StartButton calls return early.
    /// </summary>
    AsyncOperation async;

    public void StartButton()
    {
        if (async != null)
        {
            return;
        }
        ClickSound.Instance.PlaySound();
        // UsedSecondChanse is removed so the new race starts with that flag cleared.
        PlayerPrefs.DeleteKey("UsedSecondChanse");
        PlayerPrefs.SetInt("FirstGamePlayed", 1);
        GameManager.Instance.currentGameMode = Chapters.Instance.GetCurrentRace().mode;
        GameManager.Instance.currentPlayerCar = CarManager.Instance.currentCar;
        // SendMessage without options requires a receiver, so animChangeScene must define
        // EnableOut or Unity logs an error.
        animChangeScene.SendMessage("EnableOut");
        PlayerPrefs.SetString("LoadLevelName", Chapters.Instance.GetCurrentRace().levelName.ToString());
        // With activation off, Unity loads the scene up to 90% and waits, so the scene does not
        // switch until LoadScene is called.
        async = Application.LoadLevelAsync("LoadingScene");
        async.allowSceneActivation = false;
    }

    public void LoadScene()
    {
        // StartButton must run first, because async is null before that.
        async.allowSceneActivation = true;
    }
}
