/*
 * Runs the countdown for checkpoint races, using the start time and per-checkpoint bonus from the
 * current race's first star requirement. The clock starts 3 seconds after Start. While it runs,
 * each EnterCheckPoint call from TriggerCheckPoint adds the bonus and counts a checkpoint. When
 * the time drops below zero, or on GameManager's crash event, Finish reports the count to the
 * race, ends it and stops the timer. A restart adds half the bonus and resumes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CheckTime : MonoBehaviour
{
    public float remainingTime = 30.0f;
    public float addCheckPointTime = 20.0f;
    private GameObject player;

    public bool startTimer= false;
    public Text timeText;

    public int countCheckpoints =0;
    // Use this for initialization
    void Start()
    {
        player = GameManager.Instance.player.gameObject;
        GameManager.onCrash += Finish;
        GameManager.onRestart += AddTime;
        remainingTime = Chapters.Instance.GetCurrentRace().starsReqirements[0].startTimeCheckpoints;
        addCheckPointTime = Chapters.Instance.GetCurrentRace().starsReqirements[0].addTimeCheckpoints;
        startTimer = false;
        StartCoroutine(StartTimer());
    }

    /// <summary>
    /// Until this flag is set, neither the clock nor checkpoint credit runs.
    /// </summary>
    IEnumerator StartTimer()
    {
        yield return new WaitForSeconds(3f);
        startTimer = true;
    }

    void Update()
    {
        if (startTimer)
        {
            remainingTime -= Time.deltaTime;
        }

        if (remainingTime<0 && startTimer)
        {
            Finish();
        }
        else
        {
            timeText.text = FormatTime(remainingTime);
        }

        // After the race ends in checkpoint mode, the player's body is put back to sleep every
        // frame so it stays stopped.
        if (GameManager.Instance.currentGameMode == GameManager.GameMode.Checkpoints && GameManager.Instance.endRace)
        {
            player.GetComponent<Rigidbody>().Sleep();
        }
    }

    private void Finish()
    {
        Chapters.StarRequirements results = new Chapters.StarRequirements();
        results.countCheckpoints = countCheckpoints;
        Chapters.Instance.GetCurrentRace().CheckResult(results);
        if (GameManager.Instance.currentGameMode == GameManager.GameMode.Checkpoints)
        {
            player.GetComponent<Rigidbody>().Sleep();
            // Registered here so the next restart wakes the body put to sleep above.
            GameManager.onRestart += WakeUpRB;
        }
        else
        {
            player.SendMessage("EndLevel", SendMessageOptions.DontRequireReceiver);
        }

            GameManager.Instance.EndRace();
        startTimer = false;
    }

    void WakeUpRB()
    {
        player.GetComponent<Rigidbody>().WakeUp();
    }

    string FormatTime(float seconds)
    {
        seconds = Mathf.Clamp(seconds, 0, Mathf.Infinity);
        // Prints seconds, then hundredths, each padded to two digits: 3.25 gives 03:25, and 12.5
        // gives 12:50.
        return ((int)seconds > 9 ? "" + (int)seconds : "0" + (int)seconds) + ":" + ((int)((seconds % 1) * 100) > 9 ? "" + (int)((seconds % 1) * 100) : "0" + (int)((seconds % 1) * 100));
    }

    void AddTime()
    {
        remainingTime += addCheckPointTime / 2f;
        startTimer = true;
    }

    public void EnterCheckPoint()
    {
        if (startTimer)
        {
            remainingTime += addCheckPointTime;
            countCheckpoints++;
        }
    }
}
