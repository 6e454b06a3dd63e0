/*
 * When the player enters this trigger, turns off the pursuit controller's first child and clears
 * that controller's enabled field.
 */
using UnityEngine;

public class TriggerDisableHelicopter : MonoBehaviour {

	PoliceModeController policeMode;

	void Start()
	{
		policeMode = FindObjectOfType(typeof(PoliceModeController)) as PoliceModeController;
	}

	void OnTriggerEnter(Collider other) {
		if (other.tag == "Player" && policeMode) {
			policeMode.transform.GetChild(0).gameObject.SetActive(false);
			policeMode.enabled = false;
		}
	}

}
