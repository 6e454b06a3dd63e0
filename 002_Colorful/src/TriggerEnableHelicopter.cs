/*
 * When the player enters this trigger, activates the scene's helicopter model and its police
 * behaviour; if no helicopter was found at Start, it does nothing.
 */
using UnityEngine;

public class TriggerEnableHelicopter : MonoBehaviour {

	HelicopterController helicopter;

	void Start ()
	{
		helicopter = FindObjectOfType(typeof(HelicopterController)) as HelicopterController;
	}

	void OnTriggerEnter (Collider other)
	{
		if(other.tag == "Player" && helicopter)
		{
			helicopter.transform.GetChild(0).gameObject.SetActive(true);
			helicopter.GetComponent<PoliceModeController>().enabled = true;
		}
	}
}
