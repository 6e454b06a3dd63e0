using UnityEngine;

public class TriggerEnableHelicopter : MonoBehaviour {

	HelicopterController temp;

	void Start ()
	{
		temp = FindObjectOfType(typeof(HelicopterController)) as HelicopterController;
	}

	void OnTriggerEnter (Collider other)
	{
		if(other.tag == "Player" && temp)
		{
			temp.transform.GetChild(0).gameObject.SetActive(true);
			temp.GetComponent<PoliceModeController>().enabled = true;
		}
	}
}
