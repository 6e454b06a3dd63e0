using UnityEngine;

public class TriggerDisableHelicopter : MonoBehaviour {

	PoliceModeController temp;

	void Start()
	{
		temp = FindObjectOfType(typeof(PoliceModeController)) as PoliceModeController;
	}

	void OnTriggerEnter(Collider other) {
		if (other.tag == "Player" && temp) {
			temp.transform.GetChild(0).gameObject.SetActive(false);
			temp.enabled = false;
		}
	}

}
