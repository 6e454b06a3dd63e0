/*
 * Places the finish trigger at the player's starting z, plus the first requirement's distance
 * along the trigger's own forward axis. It finishes the race when the player car reaches it by
 * sending FinishTimeRace to temp.
 */
using UnityEngine;

public class TriggerEndRace : MonoBehaviour {

	public GameObject temp;

	void Start ()
	{
		SetPlayerOnTraffic playerCar = FindObjectOfType(typeof(SetPlayerOnTraffic)) as SetPlayerOnTraffic;
		transform.position = new Vector3(transform.position.x, transform.position.y, playerCar.transform.position.z);
		transform.Translate(0,0,Chapters.Instance.GetCurrentRace().starsReqirements[0].distanceToFinish);
	}

	void OnTriggerEnter (Collider other)
	{
		if(other.transform.CompareTag("Player") && other.transform.root.transform == GameManager.Instance.player.transform && !GameManager.Instance.crash && !GameManager.Instance.endRace)
		{
			Debug.Log("End game trigger");

			temp.SendMessage("FinishTimeRace");
			gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Repeats the entry check so a player already inside the volume still finishes once the crash
	/// and end-race flags allow it; deactivating the trigger keeps it from firing again.
	/// </summary>
	void OnTriggerStay (Collider other)
	{
		if(other.transform.CompareTag("Player") && other.transform.root.transform == GameManager.Instance.player.transform && !GameManager.Instance.crash && !GameManager.Instance.endRace)
		{
			Debug.Log("End game trigger");
			temp.SendMessage("FinishTimeRace");
			gameObject.SetActive(false);
		}
	}
}
