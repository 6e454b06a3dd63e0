/*
 * Shows a race tile in the chapter menu for race numRace of the current chapter. Show fills in the
 * mode label, the record text, the earned star icons, a completed overlay at three stars and the
 * mode sprite taken from the parent MenuSelectChapters. It runs on Awake and again each time the
 * tile is re-enabled. Play stores the race index in Chapters and opens the race window.
 */
using UnityEngine;
using UnityEngine.UI;

public class RaceRect : MonoBehaviour
{
    public int numRace;
    public Text typeRaceText;
    public Text targetRaceText;
    public Transform rootStars;
    public GameObject completeRect;
    public GameObject RaceWindow;
    public Image modeImage;

    void Awake()
    {
        Show();
    }

    void OnEnable()
    {
        Show();
    }

    public void Play()
    {
        Chapters.Instance.currentRace = numRace;
        ClickSound.Instance.PlaySound();
        // RaceWindow fills itself in OnEnable, so the race index is set before the window is
        // activated.
        RaceWindow.SetActive(true);
    }

    public void Show()
    {

        // The line breaks fit the narrow tile. A mode that is not listed keeps the previous label
        // text.
        switch (Chapters.Instance.GetCurrentChapter().races[numRace].mode)
        {
            case GameManager.GameMode.Checkpoints:
                typeRaceText.text = "Check\npoints";
                break;
            case GameManager.GameMode.Freeride:
                typeRaceText.text = "Speeding";
                break;
            case GameManager.GameMode.Hunter:
                typeRaceText.text = "Hunter";
                break;
            case GameManager.GameMode.Police:
                typeRaceText.text = "Police\nchase";
                break;
            case GameManager.GameMode.TimeRace:
                typeRaceText.text = "Time\nRace";
                break;
            case GameManager.GameMode.Mission:
                typeRaceText.text = "Mission";
                break;
            case GameManager.GameMode.Bot:
                typeRaceText.text = "Duel";
                break;
        }

        // The record stays hidden until the race has at least one successful attempt.
        if (Chapters.Instance.GetCurrentChapter().races[numRace].countSuccedAttempt != 0)
        {
            targetRaceText.gameObject.SetActive(true);
        }
        else
        {
            targetRaceText.gameObject.SetActive(false);
        }

        targetRaceText.text = Chapters.Instance.GetCurrentChapter().races[numRace].lastRecord.GetTargetString();
         
        if (Chapters.Instance.GetCurrentChapter().races[numRace].starsReqirements[0].mode == GameManager.GameMode.Mission)
        {
            // For Mission races only the part before the first space of the target string is kept.
            targetRaceText.text = targetRaceText.text.Split(' ')[0];
        }

        completeRect.SetActive(false);

        // All three icons are hidden first, so rootStars needs at least three children and no
        // stars from an earlier state linger.
        for (int i = 0; i < 3; i++)
        {
            rootStars.GetChild(i).gameObject.SetActive(false);
        }

        if (Chapters.Instance.GetCurrentChapter().races[numRace].stars != 0)
        {
            for (int i = 0; i < Chapters.Instance.GetCurrentChapter().races[numRace].stars; i++)
            {
                rootStars.GetChild(i).gameObject.SetActive(true);
            }
            if (Chapters.Instance.GetCurrentChapter().races[numRace].stars == 3)
            {
                completeRect.SetActive(true);
            }
        }

        // The mode's enum value indexes the parent's sprite array, so that array must follow the
        // GameMode order.
        modeImage.sprite = GetComponentInParent<MenuSelectChapters>().spritesMode[(int)Chapters.Instance.GetCurrentChapter().races[numRace].mode];
    }
}
