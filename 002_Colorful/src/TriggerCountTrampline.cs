/*
 * Counts cars thrown by the trampoline into a saved total and two achievement counters.
 */
using UnityEngine;

public class TriggerCountTrampline : MonoBehaviour
{
	private string lastCar;

	private void OnTriggerEnter(Collider other)
	{
		// Only the most recent car id is remembered, so the same car is skipped straight after
		// itself but counts again after another car.
		if ((bool)other.attachedRigidbody && lastCar != other.attachedRigidbody.transform.GetInstanceID().ToString() && other.attachedRigidbody.transform.tag == "Car")
		{
			PlayerPrefs.SetInt("CountThrowCar", PlayerPrefs.GetInt("CountThrowCar") + 1);
			Debug.Log("throw a car");
			UM_GameServiceManager.Instance.IncrementAchievement("achievement.throw10cars", 1f);
			UM_GameServiceManager.Instance.IncrementAchievement("achievement.throw200cars", 1f);
			lastCar = other.attachedRigidbody.transform.GetInstanceID().ToString();
		}
	}
}
