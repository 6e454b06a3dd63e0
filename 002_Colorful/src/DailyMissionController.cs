/*
 * Sets up the daily bonus round. Awake switches the game mode and swaps the chosen car for
 * FlipFlop, keeping the old car so FinishCount and OnDestroy can restore it. A countdown of
 * timeToEnd plus 3 seconds runs while no crash or race end is flagged. At zero it ends the race
 * and nearly freezes time. The end-race event then pays 100 per car counted in the CountThrowCar
 * player pref. A restart adds 15 seconds and clears the count.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class DailyMissionController : MonoBehaviour
{
    public Text timerText;
    public Text countText;

    public GameObject finishRect;
    public Text finishScoresText;
    public Text finishPrizeText;

    private CarManager.PlayerCar saveCar;
    public float timeToEnd = 15;
    private int priceByThrowCar = 100;

    // Use this for initialization
    void Awake()
    {
        GameManager.Instance.currentGameMode = GameManager.GameMode.DailyBonus;
        saveCar = CarManager.Instance.currentCar;
        CarManager.Instance.currentCar = CarManager.PlayerCar.FlipFlop;
        PlayerPrefs.DeleteKey("UsedSecondChanse");
    }
    void Start()
    {
        timeToEnd += 3; //счетчик
        GameManager.onRestart += OnRestart;
        GameManager.onEndRace += FinishCount;
        PlayerPrefs.SetInt("CountThrowCar", 0);
    }

    public void FinishCount()
    {
        GamePurchaseManager.Instance.GetPrize(priceByThrowCar * PlayerPrefs.GetInt("CountThrowCar"));
        finishScoresText.text = PlayerPrefs.GetInt("CountThrowCar") + " cars";
        finishPrizeText.text = "$ " + priceByThrowCar * PlayerPrefs.GetInt("CountThrowCar");
        Time.timeScale = 1f;
        Debug.Log("Finish Count daily mission");
        CarManager.Instance.currentCar = saveCar;
    }

    void OnDestroy()
    {
        CarManager.Instance.currentCar = saveCar;
    }

    private void OnRestart()
    {
        timeToEnd += 15;
        PlayerPrefs.SetInt("CountThrowCar", 0);
        Time.timeScale = 1f;
    }

    // Update is called once per frame
    void Update()
    {
        if (timeToEnd > 0 && !GameManager.Instance.crash && !GameManager.Instance.endRace)
        {
            timeToEnd -= Time.deltaTime;
        }
        else if (!GameManager.Instance.crash && !GameManager.Instance.endRace)
        {
            GameManager.Instance.EndRace();
            // Time is nearly frozen here; FinishCount and OnRestart set the scale back to 1.
            Time.timeScale = 0.000001f;
        }

        timerText.text = FormatTime(Mathf.Clamp(timeToEnd, 0, Mathf.Infinity)) + "";
        countText.text = PlayerPrefs.GetInt("CountThrowCar") + "";
    }

    string FormatTime(float seconds)
    {
        seconds = Mathf.Clamp(seconds, 0, Mathf.Infinity);
        // Shows seconds within the minute plus hundredths, so minutes are dropped: 75.5 becomes
        // 15:50.
        return ((seconds % 60) >= 10 ? "" + (int)(seconds % 60) : "0" + (int)(seconds % 60)) + ":" + (((seconds % 1) * 100) >= 10 ? "" + (int)((seconds % 1) * 100) : "0" + (int)((seconds % 1) * 100));
    }

}
