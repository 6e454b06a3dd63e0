/*
 * Speeds up the rain particles with the player's speed and switches their emission on and off.
 */
using UnityEngine;

public class RainSpeed : MonoBehaviour
{
    ParticleSystem ps;
    RCC_CarControllerV3 player;

    void Start ()
    {
        ps = GetComponent<ParticleSystem>();

        player = GameManager.Instance.player;
    }
	
	void Update ()
    {
        // Playback rate is speed / 70 clamped to 1..2.5, so a speed of 140 plays at 2x and
        // anything under 70 at normal rate.
        ps.playbackSpeed = Mathf.Clamp(player.speed / 70, 1, 2.5f);  
    }

    public void EnableRain()
    {
        var em = ps.emission;
        em.enabled = true;
    }

    public void DisableRain()
    {
        var em = ps.emission;
        em.enabled = false;
    }
}
