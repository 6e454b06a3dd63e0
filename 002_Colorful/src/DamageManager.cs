/*
 * Gives a bot hit points from the current race's first star requirement and eases a fill image
 * toward the fraction that remains. Each hit from the player removes the impact speed, clamped to
 * 3..25, so a 40-unit crash costs 25. At zero or below, the race ends if it has not ended already.
 */
using UnityEngine;
using UnityEngine.UI;

public class DamageManager : MonoBehaviour
{
    float currentStrength;
    float startStrength;

    public Image imageDamage;
    // Use this for initialization
    void Start()
    {
        Debug.Log("Init bot with  damage: "+Chapters.Instance.GetCurrentRace().starsReqirements[0].hpBot);
        currentStrength = Chapters.Instance.GetCurrentRace().starsReqirements[0].hpBot;
        startStrength = currentStrength;
    }

    void Update()
    {
        imageDamage.fillAmount = Mathf.Lerp(imageDamage.fillAmount, (currentStrength)/ startStrength, 5f * Time.deltaTime);
    }

    private void OnCollisionEnter(Collision collision)
    {
        if(collision.transform.tag == "Player")
        {
            currentStrength -= Mathf.Clamp(collision.relativeVelocity.magnitude,3,25);
            Debug.Log("Delta strength "+collision.relativeVelocity.magnitude);
            if(currentStrength <= 0f && !GameManager.Instance.endRace)
            {
                Debug.Log("end race bot damage");
                GameManager.Instance.EndRace();
            }
        }
    }
}
