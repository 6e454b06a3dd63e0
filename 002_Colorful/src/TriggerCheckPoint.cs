/*
 * Moves a single checkpoint trigger ahead along the road. Start places it at the player's z plus
 * the first star requirement's start distance. Each time the player passes through, it calls
 * CheckTime.EnterCheckPoint and shifts along its local z by a gap that grows by a fixed step each
 * time. On Level_03 it also shows an extra canvas.
 */
using UnityEngine;

public class TriggerCheckPoint : MonoBehaviour
{

    float timeEnter;
    float distanceBetween;

    public GameObject Level03Canvas;
    // Use this for initialization
    void Start()
    {
        if(Chapters.Instance.GetCurrentRace().levelName== Chapters.RaceParametrs.LevelsName.Level_03)
        {
            Level03Canvas.SetActive(true);
        }

        SetPlayerOnTraffic playerCar = FindObjectOfType(typeof(SetPlayerOnTraffic)) as SetPlayerOnTraffic;
        transform.position = new Vector3(transform.position.x, transform.position.y, playerCar.transform.position.z);
        transform.Translate(0, 0, Chapters.Instance.GetCurrentRace().starsReqirements[0].distanceStartCheckpoints);
        distanceBetween = Chapters.Instance.GetCurrentRace().starsReqirements[0].distanceBetweenCheckpoints;
        timeEnter = Time.time;
    }


    void OnTriggerEnter(Collider other)
    {
        // The 3-second gap since the last credit stops one pass from counting twice. Because Start
        // sets timeEnter, the first checkpoint also needs 3 seconds after the level begins.
        if (other.transform.CompareTag("Player") && Time.time - timeEnter > 3f && !GameManager.Instance.crash && timeEnter != 0)
        {
            timeEnter = Time.time;
            CheckTime checkTime = (CheckTime)FindObjectOfType(typeof(CheckTime));
            checkTime.EnterCheckPoint();
            transform.Translate(0, 0, distanceBetween);
            // Example: a gap of 200 and a step of 50 space later checkpoints 200, 250, 300 apart.
            distanceBetween += Chapters.Instance.GetCurrentRace().starsReqirements[0].distanceAddBetweenCheckpoints;
            Debug.Log("Enter checkpount trigger");
        }
    }

    void OnTriggerStay(Collider other)
    {
        // Gives credit to a player already inside, but only when the root object is GameManager's
        // player and the race has not ended.
        if (other.transform.CompareTag("Player") && Time.time - timeEnter > 3f && other.transform.root.transform == GameManager.Instance.player.transform && !GameManager.Instance.crash && !GameManager.Instance.endRace)
        {
            timeEnter = Time.time;
            CheckTime checkTime = (CheckTime)FindObjectOfType(typeof(CheckTime));
            checkTime.EnterCheckPoint();
            transform.Translate(0, 0, distanceBetween);
            distanceBetween += Chapters.Instance.GetCurrentRace().starsReqirements[0].distanceAddBetweenCheckpoints;
            Debug.Log("Stay checkpount trigger");
        }
    }
}
