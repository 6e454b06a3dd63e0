/*
 * Decides when the player's car has crashed and stops it. Update checks orientation and stalling,
 * OnCollisionEnter checks hits above a relative speed of 30 on anything not tagged Car or Road,
 * and CheckEnableRagdoll compares velocity before and after short waits. Every path ends in Crash,
 * which the crash flag lets run only once until a restart. Crash does nothing in Hunter or Police
 * mode, or during a jump with any car but FlipFlop. GameManager's restart event hides the ragdoll
 * and clears the flag half a second later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class CrashController : MonoBehaviour {

	public GameObject ragdoll;
	Rigidbody[] ragdollRb;

	Vector3 crashVelocity;
	bool crash;

	Rigidbody rb;

	RCC_CarControllerV3 carController;

	float startTime;

	void Start ()
	{
		rb = transform.GetComponent<Rigidbody>();

		carController = GameManager.Instance.player;

		ragdollRb = ragdoll.GetComponentsInChildren<Rigidbody>(true);

		GameManager.Instance.homelessRagdoll = ragdollRb[0].gameObject;

		if(GameManager.Instance.currentGameMode == GameManager.GameMode.TimeRace || GameManager.Instance.currentGameMode == GameManager.GameMode.Checkpoints)
		{
			GameManager.onEndRace += EndLevel;
		}
		GameManager.onRestart += DisableCrash;
	}

	void Update ()
	{
		if(crash || GameManager.Instance.crash)
			return;

		// Yaw must stay within 100° of 180 and roll within 35°; a yaw of 60 differs by 120 and
		// counts as a crash.
		if(Mathf.Abs(Mathf.DeltaAngle(transform.localEulerAngles.y, 180)) > 100 || Mathf.Abs(Mathf.DeltaAngle(transform.localEulerAngles.z, 0)) > 35)
		{
			Debug.Log("Wrong direction");
			Crash();
			// Crash returns early in Hunter mode, so there ForcedCrash handles the wrong direction
			// instead.
			if(GameManager.Instance.currentGameMode == GameManager.GameMode.Hunter)
			{
				StartCoroutine(ForcedCrash());
			}
		}

		if(GameManager.Instance.endRace)
		{
			return;
		}
		// A startTime of 0 means the car is moving; the first slow frame stamps the time, and more
		// than 2 s below speed 5 counts as a crash.
		if(carController.speed < 5 && startTime == 0)
		{
		    startTime = Time.time;
		}else if(carController.speed < 5 && Time.time - startTime > 2)
		{
		    Crash();
		}else if(carController.speed >= 5)
		{
		    startTime = 0;
		}
	}

	void CheckCrash ()
	{
		if(GameManager.Instance.useJump)
		{
			return;
		}
		StartCoroutine(CheckEnableRagdoll());

		if(GameManager.Instance.currentGameMode == GameManager.GameMode.TimeRace)
		{
			Crash();
		}
	}

	void DisableCrash ()
	{
		ragdoll.SetActive(false);
		startTime = 0;
		// While crash is still true, Update returns early, so no crash is detected in the first
		// half second after the restart.
		StartCoroutine(DisableCrashVar());
	}

	IEnumerator DisableCrashVar ()
	{
		yield return new WaitForSeconds(0.5f);
		crash = false;
	}

	IEnumerator ForcedCrash()
	{
		crash = true;
		// Speed is taken before the wait so the car can be relaunched at that speed along -z if
		// yaw is outside 90..270 or roll is over 15°.
		float speedMagnitude = rb.velocity.magnitude;
		yield return new WaitForSeconds(2);

		if(transform.localEulerAngles.y > 270 || transform.localEulerAngles.y < 90 || Mathf.Abs(Mathf.DeltaAngle(transform.localEulerAngles.z, 0)) > 15)
		{
			rb.velocity = new Vector3(0,0,-speedMagnitude);
			rb.angularVelocity = new Vector3(0,0,0);
			gameObject.SendMessage("DefRotation");
			GameManager.Instance.Restart();
		}
	}

	void Crash ()
	{
		if(crash)
			return;

		if(GameManager.Instance.useJump && CarManager.Instance.currentCar != CarManager.PlayerCar.FlipFlop)
		{
			return;
		}

		if(GameManager.Instance.currentGameMode == GameManager.GameMode.Hunter || GameManager.Instance.currentGameMode == GameManager.GameMode.Police)
		{
			return;
		}

		GameManager.Instance.homelessRagdoll = ragdollRb[0].gameObject;

		crash = true;

		GameManager.Instance.Crash();

		RCC_Camera carCamera = FindObjectOfType(typeof(RCC_Camera)) as RCC_Camera;

		StopCar();


		crash = true;
	}

	IEnumerator CheckEnableRagdoll ()
	{
		crashVelocity = rb.velocity;
		yield return new WaitForSeconds(0.1f);
		// A change of more than 20% of the earlier speed within 0.1 s, such as over 8 at speed 40,
		// enables the ragdoll with the car's velocity and crashes; a 5% change over the next 0.5 s
		// also crashes.
		if(Vector3.Distance(crashVelocity,rb.velocity) > crashVelocity.magnitude*0.2f)
		{
			if(Chapters.Instance.GetCurrentRace().mode != GameManager.GameMode.Police)
			{
				ragdoll.SetActive(true);
				foreach(Rigidbody r in ragdollRb)
				{
					r.velocity = rb.velocity;
				}
			}

			Crash();
		}

		yield return new WaitForSeconds(0.5f);
		if(Vector3.Distance(crashVelocity,rb.velocity) > crashVelocity.magnitude*0.05f)
		{
			Crash();
		}
	}

	void EndLevel ()
	{
		carController.InputZero();
		carController.canControl = false;
	}

	void StopCar ()
	{
		carController.InputZero();
		carController.brakeInput = 1;
		carController.canControl = false;
	}

	void DefRotation ()
	{
		transform.rotation = Quaternion.Euler(0, 180, 0);
		rb.angularVelocity = new Vector3(0, 0, 0);
	}

	void RestartLevel ()
	{
		GameManager.Instance.ExitGameplay();
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex); 
	} 

	void OnCollisionEnter (Collision collision)
	{
	    // startTime is 0 while the car moves, so this holds once play time passes 3 s; while
	    // stalled, it ignores hits in the first 3 s after the stall began.
	    if (collision.transform.tag != "Car" && collision.transform.tag != "Road" && Time.time - startTime > 3)
	    {
	        Debug.Log("Collision with wall " + collision.relativeVelocity.magnitude);
	        if (collision.relativeVelocity.magnitude > 30)
	        {
	            Debug.Log("Name collision "+collision.transform.name);
	            Debug.Log("Crash frim collision CrashController");
	            Crash();
	        }
	    }
	}

}
