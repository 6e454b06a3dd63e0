/*
 * Deactivates this object once both the player and the AI car (or the player alone if there is no
 * AI car) are more than offset units past it toward -z. For an object at z 1000 with offset 75,
 * both must be below 925. Ending the race or crashing pauses the check until a restart.
 */
using UnityEngine;

public class DisableAfterPlayer : MonoBehaviour {

	RCC_CarControllerV3 player;

	public float offset = 75;

	Transform AIbot;

	bool enable = true;

	void Start ()
	{
		player = GameManager.Instance.player;
		RCC_AICarController aiCar = FindObjectOfType(typeof(RCC_AICarController)) as RCC_AICarController;
		if(!aiCar)
		{
			AIbot = player.transform;
		}
		else
		{
			AIbot = aiCar.transform;
		}
		GameManager.onEndRace += Disable;
		GameManager.onCrash += Disable;
		GameManager.onRestart += Enable;
	}

	void Disable ()
	{
		enable = false;
	}

	void Enable ()
	{
		enable = true;
	}

	void Update ()
	{
		if(player.transform.position.z < transform.position.z - offset && enable)
		{
		    if (AIbot.position.z < transform.position.z - offset)
		    {
		        gameObject.SetActive(false);
		    }
		}
	}
}
