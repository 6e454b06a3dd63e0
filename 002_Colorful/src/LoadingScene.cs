/*
 * Drives the loading screen between the menu and races. It clears the current race's last result
 * and prize total, picks the scene to load asynchronously, and shows a mode picture, a random tip
 * and a label. Scene activation is held until at least three seconds have passed and loading
 * reaches 0.9. The choice between menu and gameplay music is made in Start and applied once
 * activation is allowed.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class LoadingScene : MonoBehaviour
{
    public Image backgroundImage;
    public Image fillLoading;
    public Text tipsText;
    public Text typeRaceText;
    public Sprite[] spritesMode;

    private AsyncOperation async;
    private float timeStartLoad;


    private bool enableMenuMusic;


    private bool enableGameplayMusic;

    void Awake()
    {
        // Time.time advances only when timeScale is non-zero and the three second wait depends on
        // it, so a pause left over from the previous scene is undone here.
        Time.timeScale = 1;
    }

    void Start()
    {
        GameManager.Instance.ExitGameplay();
        Chapters.Instance.GetCurrentRace().sumPrizeFromLastRace = 0;
        Chapters.Instance.GetCurrentRace().lastRace = new Chapters.StarRequirements();
        MusicManager.Instance.StopPlayingMusic();

        if (backgroundImage)
        {
            backgroundImage.sprite = spritesMode[(int)Chapters.Instance.GetCurrentRace().mode];
        }
         
        if(!PlayerPrefs.HasKey("LoadLevelName"))
            PlayerPrefs.SetString("LoadLevelName", string.Empty);

        // A Time.time below 2 s means this load runs right after application start: a finished
        // tutorial goes to build index 1, otherwise Level_02 is loaded.
        if (Time.time < 2f)
        {
            if(PlayerPrefs.HasKey("EndTutorial"))
                async = Application.LoadLevelAsync(1);
            else
                async = Application.LoadLevelAsync("Level_02");
            PlayerPrefs.SetInt("OpenApplication",1);
        }
        else
        {
            // Any later load marks the tutorial finished, and a player leaving the tutorial gets
            // Subaru_BRZ as the current car.
            if (!PlayerPrefs.HasKey("EndTutorial"))
            {
                CarManager.Instance.currentCar = CarManager.PlayerCar.Subaru_BRZ;
            }
            PlayerPrefs.SetInt("EndTutorial",1);
            async = Application.LoadLevelAsync(PlayerPrefs.GetString("LoadLevelName"));
            PlayerPrefs.DeleteKey("OpenApplication");

        }

        if (tipsText)
        {
            // Random.Range with ints excludes the upper bound, so tip keys 1 to 6 are used.
            tipsText.text = LanguageManager.Instance.GetTextValue("LoadingScene.Tips." + Random.Range(1, 7));
        }

        // With activation off, Unity holds progress at 0.9, which is the level Update waits for.
        async.allowSceneActivation = false;

        timeStartLoad = Time.time;

        // Menu music is chosen when the target scene is not the current race's level or the app
        // has just started, except for TestDrive; loading Level_01 later for a race whose
        // levelName is Level_01 takes the gameplay branch.
        if ((PlayerPrefs.GetString("LoadLevelName") != Chapters.Instance.GetCurrentRace().levelName.ToString() || Time.time < 2f)
            && PlayerPrefs.GetString("LoadLevelName") != "TestDrive")
        {
            enableMenuMusic = true;
            if (typeRaceText)
            {
                typeRaceText.text = "menu";
            }
        }
        else
        {
            enableGameplayMusic = true;
            if (typeRaceText)
            {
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
                        typeRaceText.text = "mission";
                        break;
                    case GameManager.GameMode.DailyBonus:
                        typeRaceText.text = "daily bonus";
                        break;
                    case GameManager.GameMode.Bot:
                        typeRaceText.text = "duel";
                        break;
                }
                if (PlayerPrefs.GetString("LoadLevelName") == "TestDrive")
                {
                    typeRaceText.text = "testdrive";
                }
            }
        }


    }

    void Update()
    {
        // Eases the bar toward the real progress at a rate of five per second of frame time.
        fillLoading.fillAmount = Mathf.Lerp(fillLoading.fillAmount, async.progress, 5 * Time.deltaTime);

        if (Time.time - timeStartLoad > 3f && async.progress >= 0.9f)
        {
            async.allowSceneActivation = true;
            // Before the tutorial is finished, gameplay music plays even when the target is the
            // menu.
            if (enableMenuMusic && PlayerPrefs.HasKey("EndTutorial"))
            {
                MusicManager.Instance.EnableMenuMusic();
            }
            else if (enableGameplayMusic || !PlayerPrefs.HasKey("EndTutorial"))
            {
                MusicManager.Instance.EnableGamePlayMusic();
            }
        }
    }


}
