/*
 * Flies a helicopter rigidbody along the z axis, keeping pace with the player's car, which it
 * finds through that car's SetPlayerOnTraffic component. LateUpdate picks a forward force and a
 * yaw from the helicopter's position relative to the player. It also tilts the helicopter by the
 * velocity change that FixedUpdate measures each physics step. StartCatch and EndCatch, received
 * as messages, switch a catching phase on and off; in that phase the helicopter homes in on the
 * player and locks in place once close. The race-end event sets catchPlayer, after which the
 * helicopter climbs away carrying the player as a kinematic child.
 */
using UnityEngine;

public class HelicopterController : MonoBehaviour
{
	Rigidbody rb;
	Rigidbody player;
	float forceZ;
	Vector3 deltaVelocity;
	Vector3 lastVelocity;
	Vector3 lastVelocityPlayer;
	bool catchingPlayer;
	public float speed = 1;
	public float speedAngle = 1;
	public float heightBottomHeli = 7;
	bool catchPlayer;
	float rotationY = 180;

	void Start()
	{
		// The player body is the Rigidbody on the object that carries SetPlayerOnTraffic, and the
		// onEndRace subscription makes EndPursuit run when the race ends.
		SetPlayerOnTraffic playerCar = FindObjectOfType(typeof(SetPlayerOnTraffic)) as SetPlayerOnTraffic;
		player = playerCar.GetComponent<Rigidbody>();
		rb = GetComponent<Rigidbody>();
		lastVelocity = rb.velocity;
		GameManager.onEndRace += EndPursuit;
	}

	void EndPursuit()
	{
		catchPlayer = true;
		// Unity object check, so nothing is written if this Rigidbody is missing or destroyed.
		if (rb)
			rb.velocity = new Vector3(0, 2, lastVelocityPlayer.z);
	}

	void LateUpdate()
	{
		// The helicopter has higher z and the player is more than 5 faster, so the force target is
		// negative, 15 times the speed gap; player 30 and helicopter 20 give -150.
		if (transform.position.z > player.transform.position.z && player.velocity.magnitude > rb.velocity.magnitude + 5) {

			forceZ = Mathf.Lerp (forceZ, -Mathf.Abs (player.velocity.magnitude - rb.velocity.magnitude) * 15, speed * Time.deltaTime);
			rotationY = 180;
		} else if (transform.position.z - player.transform.position.z < -10) {

			// More than 10 behind in z, the force target grows with the gap, and yaw swings off
			// 180 by twice the gap, clamped to 90..270; a gap of -30 gives 120 when the
			// helicopter's x is smaller, 240 otherwise.
			forceZ = Mathf.Lerp (forceZ, Mathf.Abs (transform.position.z - player.transform.position.z), speed * Time.deltaTime);
			if (transform.position.x - player.transform.position.x < 0)
				rotationY = Mathf.Lerp (rotationY, Mathf.Clamp (180 + (transform.position.z - player.transform.position.z) * 2, 90, 270), speedAngle * Time.deltaTime);
			else
				rotationY = Mathf.Lerp (rotationY, Mathf.Clamp (180 - (transform.position.z - player.transform.position.z) * 2, 90, 270), speedAngle * Time.deltaTime);
		} else {
			// Otherwise the force target is a tenth of the z gap, always zero or positive.
			forceZ = Mathf.Lerp (forceZ, Mathf.Abs (transform.position.z - player.transform.position.z) / 10, speed * Time.deltaTime);
			rotationY = 180;
		}

		if (!catchingPlayer) {
			rb.AddForce (0, 0, forceZ);
			// Freezing Y while not catching keeps the force-driven flight at a constant height.
			rb.constraints = RigidbodyConstraints.FreezePositionY;
		} else {
			if (!catchPlayer) {
				// Within 7 in z the helicopter locks in place; FixedUpdate only homes beyond 7, so
				// the two share that threshold.
				if (Mathf.Abs (transform.position.z - player.transform.position.z) < 7) {
					rb.constraints = RigidbodyConstraints.FreezeAll;
					forceZ = 0;
				}
			} else {
				// After the race has ended, the player's body is made kinematic and parented here,
				// and each frame it is placed heightBottomHeli below the helicopter.
				player.isKinematic = true;
				player.useGravity = false;
				player.velocity = Vector3.zero;
				player.transform.SetParent (transform);
				player.transform.position = transform.position - Vector3.up * heightBottomHeli;
			}
		}

		// Pitch comes from the last physics step's velocity change: a z gain of 0.1 gives -5
		// degrees.
		transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.Euler (-deltaVelocity.z * 50, rotationY, 0), speedAngle * Time.deltaTime);
	}

	void FixedUpdate()
	{
		// deltaVelocity is taken before lastVelocity is overwritten at the end, so it spans one
		// physics step; lastVelocityPlayer is only sampled in the plain-flight case and keeps that
		// value during homing and after the race.
		deltaVelocity = rb.velocity - lastVelocity;
		
		if (catchingPlayer && !catchPlayer && Mathf.Abs (transform.position.z - player.transform.position.z) > 7) {
			// Homing velocity is 15 times the offset to the player, capped at 1.2 times the
			// player's last sampled speed.
			rb.velocity = Vector3.Lerp (rb.velocity, Vector3.ClampMagnitude ((player.transform.position - transform.position) * 15, lastVelocityPlayer.magnitude * 1.2f), 40 * Time.deltaTime);
			rb.constraints = RigidbodyConstraints.FreezePositionY;
		} else if (catchPlayer) {
			// After the race ends the helicopter climbs at 5 while matching the player's last z
			// speed, with constraints cleared so Y can change.
			rb.velocity = Vector3.Lerp (rb.velocity, new Vector3 (0, 5, lastVelocityPlayer.z), 20 * Time.deltaTime);
			rb.constraints = RigidbodyConstraints.None;
		} else
			lastVelocityPlayer = player.velocity;
		
		lastVelocity = rb.velocity;
	}

	void StartCatch()
	{
		catchingPlayer = true;
	}

	void EndCatch()
	{
		catchingPlayer = false;
	}
}
