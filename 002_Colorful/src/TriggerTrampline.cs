/*
 * Trampoline trigger that launches bodies up and forward and keeps its parent body from tipping.
 */
using UnityEngine;

public class TriggerTrampline : MonoBehaviour
{
	private Rigidbody rb;

	private ConstantForce constForce;

	private string lastCar;

	private void OnTriggerEnter(Collider other)
	{
		// The parent rigidbody is looked up lazily on the first contact.
		if (!rb)
		{
			rb = base.transform.GetComponentInParent<Rigidbody>();
			constForce = base.transform.GetComponentInParent<ConstantForce>();
		}
		if ((bool)other.attachedRigidbody)
		{
			// A strong one-off up-and-forward push on entry, followed by a gentler push on every
			// stay.
			other.attachedRigidbody.AddForce(0f, 250f, 250f, ForceMode.Acceleration);
			// Clears pitch and roll spin so only rotation around the vertical axis is kept.
			rb.angularVelocity = new Vector3(0f, rb.angularVelocity.y, 0f);
		}
	}

	private void OnTriggerStay(Collider other)
	{
		if (!rb)
		{
			rb = base.transform.GetComponentInParent<Rigidbody>();
			constForce = base.transform.GetComponentInParent<ConstantForce>();
		}
		if ((bool)other.attachedRigidbody)
		{
			rb.angularVelocity = new Vector3(0f, rb.angularVelocity.y, 0f);
			other.attachedRigidbody.AddForce(0f, 20f, 20f, ForceMode.Acceleration);
		}
	}

	private void OnTriggerExit(Collider other)
	{
	}
}
