/*
 * Takes over the player car when it jumps off a truck. A recorded track (fromFile, one sample per
 * 0.02 s) drives the transform directly while the rigidbody is frozen. The car first follows
 * recorded offsets from the truck, then a computed ballistic arc. On landing it hands back control
 * and sets a velocity. TruckHelper sends EnableTraceJump to start it, Update plays it back, and
 * both flight helpers step the same arc.
 */
using System;
using Cinemachine;
using UnityEngine;

public class TraceJumpTruck : MonoBehaviour
{
	[Serializable]
	public class Point
	{
		public Vector3 pos;

		public Quaternion rot;

		public Vector3 velocity;
	}

	public bool saveData;

	public bool enabledData;

	public Point[] toSave;

	public Point[] fromFile;

	private int currentFrame;

	private Transform truck;

	private RCC_CarControllerV3 player;

	private Rigidbody rb;

	private float lastVelocityZ;

	private RCC_CameraConfig cameraConfig;

	private float defHeightCam;

	private float defDistanceCam;

	private float timeInAir;

	private GameObject lights;

	private float timeAssistance;

	private float startTimeAir;

	private float coefficient = 1f;

	public float deltaYCollisionParticle = -0.7f;

	private void Start()
	{
		rb = base.transform.GetComponent<Rigidbody>();
		player = rb.GetComponent<RCC_CarControllerV3>();
		cameraConfig = base.transform.GetComponent<RCC_CameraConfig>();
		defHeightCam = cameraConfig.height;
		defDistanceCam = cameraConfig.distance;
		lights = GameObject.Find("Head Light Effect");
	}

	private void EnableTraceJump(Transform trackObj)
	{
		// A new jump is ignored while one is already running (truck is set), or once the race has
		// ended or crashed.
		if ((bool)truck || GameManager.Instance.endRace || GameManager.Instance.crash)
		{
			return;
		}
		UM_GameServiceManager.Instance.UnlockAchievement("achievement.jumptruck");
		if ((bool)lights)
		{
			lights.SetActive(value: false);
		}
		truck = trackObj;
		currentFrame = 0;
		player.canControl = false;
		timeAssistance = 0f;
		// Sets the playback speed scale: the player's speed over the recorded speed at sample 15,
		// kept within 0.7..50. At 30 m/s against a recorded 20 m/s it is 1.5, so samples advance
		// 1.5 times faster.
		coefficient = Mathf.Clamp(rb.velocity.magnitude / fromFile[15].velocity.magnitude, 0.7f, 50f);
		lastVelocityZ = (0f - rb.velocity.magnitude) * 1f;
		// Estimates air time for the arc that starts at sample 50's offset, launched at 15 m/s
		// along its recorded direction, down to the height of sample 100. Update uses it to spread
		// rotation samples over the flight.
		timeInAir = GetTimeFlight(truck.position - fromFile[50].pos, fromFile[50].velocity.normalized * 15f, truck.position.y - fromFile[100].pos.y);
		enabledData = true;
		// Impact particles fire 0.3 s after the start at normal speed, and sooner at higher speed.
		// Update cancels this once the flight phase begins.
		Invoke("CollisionPS", 0.3f / coefficient);
	}

	private void CollisionPS()
	{
		base.gameObject.SendMessage("CollisionParticles", base.transform.position + new Vector3(0f, deltaYCollisionParticle, 0f));
	}

	private void Update()
	{
		if (enabledData)
		{
			// The sample index is scaled by coefficient and capped at 150, so fromFile needs at
			// least 151 entries.
			int frame = (int)Mathf.Clamp((float)currentFrame * coefficient, 0f, 150f);
			if (frame < 50)
			{
				base.transform.position = Vector3.Lerp(base.transform.position, truck.position - fromFile[frame].pos, 10f * coefficient * Time.deltaTime);
				base.transform.rotation = Quaternion.Lerp(base.transform.rotation, fromFile[frame].rot, 15f * coefficient * Time.deltaTime);
				// Refreshed on every ground frame, so the flight clock starts when sample 50 is
				// reached.
				startTimeAir = Time.time;
			}
			else
			{
				CancelInvoke("CollisionPS");
				base.transform.position = Vector3.Lerp(base.transform.position, GetPointOnFlightPath(truck.position - fromFile[50].pos, fromFile[50].velocity.normalized * 15f, truck.position.y - fromFile[106].pos.y, Time.time - startTimeAir), 5f * coefficient * Time.deltaTime);
				// Rotation walks samples 50 to 120 as flight progress goes from 0 to 1 of
				// timeInAir.
				base.transform.rotation = Quaternion.Lerp(base.transform.rotation, fromFile[(int)(50f + 70f * Mathf.Clamp01((Time.time - startTimeAir) / timeInAir))].rot, 5f * coefficient * Time.deltaTime);
			}
			// Frozen every frame so physics does not fight the transform being set directly.
			rb.constraints = RigidbodyConstraints.FreezeAll;
			timeAssistance += Time.deltaTime;
			currentFrame = (int)(timeAssistance / 0.02f);
			player.gasInput = 1f;
			// The recorded speed is scaled by coefficient and multiplied by 3.6 to turn m/s into
			// km/h.
			player.speed = fromFile[frame].velocity.magnitude * coefficient * 3.6f;
			if (frame <= 50)
			{
				return;
			}
			// On landing below the height of sample 106 relative to the truck, control, lights and
			// physics are restored. The score is notified and the car gets its pre-jump speed
			// along world negative Z.
			if (base.transform.position.y < truck.position.y - fromFile[106].pos.y)
			{
				CollisionPS();
				player.canControl = true;
				enabledData = false;
				truck = null;
				if ((bool)lights)
				{
					lights.SetActive(value: true);
				}
				rb.constraints = RigidbodyConstraints.None;
				ScoreManager scoreManager = (UnityEngine.Object.FindObjectOfType(typeof(ScoreManager)) as ScoreManager);
				scoreManager.TruckJump();
				rb.velocity = new Vector3(0f, Mathf.Clamp(lastVelocityZ / 5f, 0f, 8f), lastVelocityZ);
			}
		}
	}

	private void FixedUpdate()
	{
	}

	private Vector3 GetPointOnFlightPath(Vector3 startPos, Vector3 currentVelocity, float endPosY, float inTime)
	{
		float time = 0f;
		Vector3 result = Vector3.zero;
		// Advances in 0.01 s ticks up to inTime, capped near 5 s. Each tick uses the closed-form
		// projectile position with a velocity slowed by 0.0005. Returns Vector3.zero when inTime
		// is not positive.
		while (time < inTime)
		{
			result = new Vector3(startPos.x + currentVelocity.x * time, startPos.y + currentVelocity.y * time + Physics.gravity.y * time * time / 2f, startPos.z + currentVelocity.z * time);
			time += 0.01f;
			float drag = 0.05f;
			currentVelocity -= currentVelocity.normalized * drag * 0.01f;
			if (time > 5f)
			{
				break;
			}
		}
		return result;
	}

	private float GetTimeFlight(Vector3 startPos, Vector3 currentVelocity, float endPosY)
	{
		float time = 0f;
		Vector3 point = new Vector3(0f, 50f, 0f);
		// point starts at y 50, so the loop runs whenever endPosY is below that. Returns the time
		// one tick past the first point at or below endPosY, or about 5 s if it never gets there.
		while (point.y > endPosY)
		{
			point = new Vector3(startPos.x + currentVelocity.x * time, startPos.y + currentVelocity.y * time + Physics.gravity.y * time * time / 2f, startPos.z + currentVelocity.z * time);
			time += 0.01f;
			float drag = 0.05f;
			currentVelocity -= currentVelocity.normalized * drag * 0.01f;
			if (time > 5f)
			{
				break;
			}
		}
		return time;
	}

	private void ChangeDistance(float distance, float height, float speed)
	{
		// Moves camera distance and height the fraction speed of the way toward the targets, then
		// applies them.
		cameraConfig.distance = Mathf.Lerp(cameraConfig.distance, distance, speed);
		cameraConfig.height = Mathf.Lerp(cameraConfig.height, height, speed);
		cameraConfig.SetCameraSettings();
	}
}
