/*
 * Detects a player hitting this kinematic truck fast enough and starts the scripted truck jump on
 * the player.
 */
using UnityEngine;

public class TruckHelper : MonoBehaviour
{
	public trafic traficScript;

	public bool enableAssistance;

	private Rigidbody player;

	private void OnTriggerEnter(Collider other)
	{
		if (!other.transform.CompareTag("Player"))
		{
			return;
		}
		// Compares the player's km/h with the truck's currentspeed × 5. For example, 30 m/s is 108
		// km/h; against currentspeed 15 (75) the difference is 33, which is over 15, so it
		// triggers.
		float speedDifference = other.attachedRigidbody.velocity.magnitude * 3.6f - traficScript.currentspeed * 5f;
		if (!(speedDifference > 15f) || !GetComponent<Rigidbody>().isKinematic)
		{
			return;
		}
		if (!GameManager.Instance.endRace)
		{
			player = other.attachedRigidbody;
			Debug.Log("Dif speed " + speedDifference);
			enableAssistance = true;
			// Passes this transform so the player's EnableTraceJump can follow the truck.
			player.SendMessage("EnableTraceJump", base.transform, SendMessageOptions.DontRequireReceiver);
			ClearJumpLine();
		}
	}

	private void ClearJumpLine()
	{
		for (int i = 0; i < 4; i++)
		{
			// Casts along the truck's local down from a point offset left, down and forward, up to
			// 45 m. Any traffic car hit is moved 300 units back along its own z.
			if (Physics.Raycast(base.transform.position + base.transform.right * -0.6f + base.transform.up * -0.5f + base.transform.forward * 0.5f, Quaternion.AngleAxis(0f, base.transform.up) * base.transform.TransformDirection(Vector3.down), out var hitInfo, 45f))
			{
				Debug.Log("Find forward car");
				if (hitInfo.transform.CompareTag("Car") && (bool)hitInfo.transform.GetComponent<trafic>())
				{
					Debug.Log("Translate forward car");
					hitInfo.transform.Translate(0f, 0f, -300f);
				}
			}
		}
	}

	private void OnTriggerExit(Collider other)
	{
		enableAssistance = false;
	}
}
