/*
 * Drives a police car along a lane-based road relative to the player's car, moving it along its
 * local -Y axis at currentspeed between lanes whose x centres are in positionLineX. Each frame
 * Update sets a target speed from the player's speed and the z gap between the two cars. It also
 * asks for a turn toward the player's lane when CheckCanTurn allows one, and brakes when short
 * raycasts hit anything. A car that drifts out of a z window around the player is moved back and
 * reset by ChangeCar. Contact with the player sets crash, and leaving its trigger counts one
 * overtake with the ScoreManager.
 */
using UnityEngine;

public class PoliceCar : MonoBehaviour 
{
	LayerMask maskRaycast;
	public float[] positionLineX;
	public int currentLine ;
	public float distanceforward;
	public float distanceback;
	private float speed;
	public float currentspeed;		
	private int currentcar;	
	
	public RCC_CarControllerV3 player;
	Rigidbody playerRb;
	bool left;
	bool right;
	public bool crash;
	public bool reverse;
	public GameObject[] wheels;		
	float xDefault;
	public float turnLeftX,turnRightX;		
	public bool canTurnLeft,canTurnRight;		
	public bool turnLeft,turnRight;		
	public GameObject stopSignals;
	private float seconds;
	private bool isAdjanceLane;
	private bool isBraking;
	private bool isCancellChangeLane;
	Quaternion defRotation;
	float defPosY;
	Quaternion targetRotation;
	TrafficFillControll fillControl;
	float waitSeconds;
	float turnSeconds;
	string tagFrontCar;
	bool getOvertakingScore;
	ScoreManager score;
	public float raycastHeight = 2;
	public float raycastLength = 20;
	public float raycastLengthCheckTurn = 4;
	float coefficientSteer = 1;


	void Start()
	{
		// Mask of every layer except Ignore Raycast, used by the front and rear rays.
		maskRaycast = ~(1 << LayerMask.NameToLayer ("Ignore Raycast"));
		// Start and every ChangeCar begin in lane index 4, so positionLineX needs at least five
		// entries.
		currentLine = 4;
		speed = 20;
		player = GameManager.Instance.player;
		playerRb = player.GetComponent<Rigidbody>();
		fillControl = FindObjectOfType(typeof(TrafficFillControll)) as TrafficFillControll;
		//определить значение по Y
		defPosY = transform.position.y;
		transform.position = new Vector3(positionLineX[currentLine],transform.position.y,transform.position.z);
		defRotation = transform.localRotation;
		ChangeCar();
	}

	Vector3 lastplayerVelocity=new Vector3(0,0,0);

	void TryTurnLeft()
	{
		// A turn only starts when that side is clear and no turn is running; the flag stays set
		// until CheckEndTurn sees the lane change.
		if (canTurnLeft && !turnLeft && !turnRight) {
			turnLeft = true;
			Debug.Log ("Try turn left");
		}
	}

	void TryTurnRight()
	{
		if (canTurnRight && !turnRight && !turnLeft) {
			turnRight = true;
			Debug.Log ("Try turn right");
		}
	}
		
	void Update()
	{
		// Skips the frame when the player's GameObject fails Unity's object check.
		if (!player.gameObject)
			return;
		float deltaZ = playerRb.transform.position.z - transform.position.z;
		// Target speed is the player's speed times 1 minus the z gap over 200, clamped: a deltaZ
		// of 100 gives half, -100 gives 1.5 times, and 200 or more either way gives 0 or double.
		speed = playerRb.velocity.magnitude * (1 - Mathf.Clamp (deltaZ / 200, -1, 1));

		if (isBraking)
			stopSignals.SetActive (true);
		else
			stopSignals.SetActive (false);
		
		//turn
		if (!isAdjanceLane) {
			// When the player's nearest lane differs, side clearance is rechecked and a turn
			// toward the player's lane is requested, a higher index meaning a right turn.
			if (CheckNearLinePlayer () != CheckNearLine ()) {
				turnSeconds = Time.time;
				CheckCanTurn ();
				if (CheckNearLinePlayer () > CheckNearLine () && canTurnRight) {
					TryTurnRight ();
				} else if (CheckNearLinePlayer () < CheckNearLine () && canTurnLeft) {
					TryTurnLeft ();
				} else {
					// If the wanted side is blocked, any pending turn is cancelled.
					turnLeft = false;
					turnRight = false;
				}
			}
		}

		// A crashed car stops translating; its speed only decays further down.
		if(!crash)
			transform.Translate(0,-Time.deltaTime*currentspeed,0);
	
		// The car is recycled when its z is more than distanceforward+50 below the player's or
		// more than distanceback+50 above it. A car that is too high goes to distanceforward below
		// the player, and one that is too low goes to distanceback+30 above, both inside the
		// window.
		if(transform.position.z<player.gameObject.transform.position.z-distanceforward-50 || transform.position.z>player.gameObject.transform.position.z+distanceback+50)
		{
			if (transform.position.z > player.gameObject.transform.position.z + distanceback + 50)
				transform.position = new Vector3(transform.position.x,transform.position.y,player.gameObject.transform.position.z-distanceforward);
			else
				transform.position = new Vector3(transform.position.x,transform.position.y,player.gameObject.transform.position.z+distanceback+30);
			ChangeCar();
		}
		
		// Cleared here and set by any ray hit below, so the stop lights at the top of Update show
		// the previous frame's result.
		isBraking = false;
		Vector3 fwd = transform.TransformDirection (Vector3.down);
		RaycastHit hit1;
		// At most one of left and right ends up true: the left ray is skipped while right was set
		// last frame, and the right ray is skipped when the left one hit this frame.
		if (!right && Physics.Raycast (transform.position + transform.right * -0.6f + transform.up * -0.5f + transform.forward * 0.5f, Quaternion.AngleAxis (0f, transform.up) * fwd, out hit1, 15f, maskRaycast)) {
			isBraking = true;
			// Brake threshold is the hit distance minus (3 - distance/5)/15 times speed: at
			// distance 15 it is 15, and at distance 0 with speed 20 it is -4. Above it, speed
			// drops toward 1 at 25 per second.
			if(currentspeed > ( hit1.distance - ((3 - hit1.distance / 15 * 3) / 15 * speed))){
				currentspeed = Mathf.MoveTowards (currentspeed, 1, Time.deltaTime / 0.04f);
			}
			// Steering strength eases back to 1 whenever something is ahead, undoing the boost
			// from OverTakingTurn.
			coefficientSteer = Mathf.MoveTowards (coefficientSteer, 1, Time.deltaTime * 5);
			tagFrontCar = hit1.transform.tag;
			Debug.DrawRay (transform.position + transform.right * -0.6f + transform.up * -0.5f + transform.forward * 0.5f, Quaternion.AngleAxis (0f, transform.up) * fwd * 15f, Color.red);

			left = true;
		} else			{
			left = false;
		}
		if (!left && Physics.Raycast (transform.position + transform.right * 0.6f + transform.up * -0.5f + transform.forward * 0.5f, Quaternion.AngleAxis (0f, transform.up) * fwd, out hit1, 15f, maskRaycast)) {
			isBraking = true;
			if(currentspeed > ( hit1.distance - ((3 - hit1.distance / 15 * 3) / 15 * speed))){
				currentspeed = Mathf.MoveTowards(currentspeed,1,Time.deltaTime/0.04f);
			}
			coefficientSteer = Mathf.MoveTowards (coefficientSteer, 1, Time.deltaTime * 5);
			tagFrontCar = hit1.transform.tag;
			Debug.DrawRay (transform.position + transform.right * 0.6f + transform.up * -0.5f + transform.forward * 0.5f, Quaternion.AngleAxis (0f, transform.up) * fwd * 15f, Color.yellow);
			right = true;
		} else			{
			right = false;
		}

		// When the player is what was hit ahead, the car takes the player's speed outright instead
		// of braking further.
		if (right || left)
			if (tagFrontCar == "Player")
				currentspeed = playerRb.velocity.magnitude;

		// Rear rays point along local +Y, reach 55 and only count hits on the player; the second
		// ray is cast only when the first does not hit the player, and its hit replaces the first.
		Vector3 back = transform.TransformDirection (Vector3.down) * -1;
		RaycastHit hit;
		if (Physics.Raycast (transform.position + transform.right * 0.1f + transform.up * -0.5f + transform.forward * 0.5f, Quaternion.AngleAxis (0f, transform.up) * back, out hit, 55f, maskRaycast) && hit.collider.tag == "Player"
			|| Physics.Raycast (transform.position + transform.right * 0.6f + transform.up * -0.5f + transform.forward * 0.5f, Quaternion.AngleAxis (0f, transform.up) * back, out hit, 55f, maskRaycast) && hit.collider.tag == "Player") {
			isBraking = true;
			Debug.DrawRay (transform.position + transform.right * 0.1f + transform.up * -0.5f + transform.forward * 0.5f, Quaternion.AngleAxis (0f, transform.up) * back * hit.distance, Color.red);  
			Debug.DrawRay (transform.position + transform.right * 0.6f + transform.up * -0.5f + transform.forward * 0.5f, Quaternion.AngleAxis (0f, transform.up) * back * hit.distance, Color.red);                 
			if(currentspeed > ( hit.distance - ((3 - hit.distance / 15 * 3) / 15 * speed))){
				currentspeed = Mathf.MoveTowards(currentspeed,1,Time.deltaTime/0.04f);
			}
		}
		
		// Acceleration toward the target, about 6.7 per second, happens only with no ray hits; a
		// speed above the target is left as it is.
		if (!isBraking && !left && !right) 
			if (currentspeed < speed)
				currentspeed = Mathf.MoveTowards(currentspeed,speed,Time.deltaTime/0.15f);
		
		RotateWheels();
		targetRotation = Quaternion.Euler(transform.localRotation.eulerAngles.x,defRotation.eulerAngles.y,
		transform.localRotation.eulerAngles.z);
		// While a turn is active and still allowed, yaw is offset by 10 degrees times
		// coefficientSteer, minus for left and plus for right.
		if((turnLeft && canTurnLeft) || (turnRight && canTurnRight))
		{
			seconds+=Time.deltaTime;
			CheckEndTurn ();
			targetRotation = Quaternion.Euler(transform.localRotation.eulerAngles.x,defRotation.eulerAngles.y+10 * coefficientSteer,
			transform.localRotation.eulerAngles.z);
			if(turnLeft)
			{
				targetRotation = Quaternion.Euler(transform.localRotation.eulerAngles.x,defRotation.eulerAngles.y-10 * coefficientSteer,
				transform.localRotation.eulerAngles.z);
			}
		}
		else
		{
			targetRotation = Quaternion.Euler(transform.localRotation.eulerAngles.x,defRotation.eulerAngles.y,
				transform.localRotation.eulerAngles.z);
			// With no turn and yaw within 5 degrees of the default, a car faster than 5 is pulled
			// sideways onto its lane centre, faster at higher speed.
			if(Mathf.Abs(Mathf.DeltaAngle(transform.localRotation.eulerAngles.y,defRotation.eulerAngles.y))<5)
				if(currentspeed>5)
					transform.position =	Vector3.Lerp(transform.position,new Vector3(positionLineX[currentLine],transform.position.y,transform.position.z),
						Time.deltaTime * currentspeed / 10);
		}

		// Rotation eases at currentspeed/10, so a stopped car does not turn; a crashed car keeps
		// its rotation and loses about 33 speed per second.
		if(!crash)
		transform.localRotation = Quaternion.Lerp(transform.localRotation, targetRotation, Time.deltaTime * currentspeed/ 10);

		if(crash)
			currentspeed = Mathf.MoveTowards(currentspeed, 0,Time.deltaTime/0.03f);
	}

	public void OverTakingTurn()
	{
		// Only during a turn: moves speed toward 2 at 50 per second and raises steering up to 3
		// for a sharper lane change.
		if (turnLeft || turnRight) {
			currentspeed = Mathf.MoveTowards(currentspeed, 2,Time.deltaTime/0.02f);
			coefficientSteer = Mathf.MoveTowards (coefficientSteer, 3, Time.deltaTime * 15);
		}
	}

	public void CheckEndTurn()
	{		
		// The turn ends once the car's nearest lane differs from currentLine, and that lane
		// becomes the new currentLine.
		if(CheckNearLine() != currentLine)
		{
			isAdjanceLane = false;
			currentLine = CheckNearLine();
			turnLeft = false;
			turnRight = false;
		}
	}

	public void CheckCanTurn()
	{
		// Offsets and directions are in world space, with the right side probed toward -x and the
		// left toward +x. A side opens when its first ray (sideways 4, then backward 30, then
		// forward 20) that hits anything hits the player, or when all three miss, so a hit on
		// anything else blocks it.
		canTurnLeft = false;
		canTurnRight = false;
		RaycastHit hit;
		if (Physics.Raycast (transform.position + new Vector3 (-1.5f, 1, 0), new Vector3 (-1, 0, 0), out hit, 4))	{
			if (hit.transform.tag == "Player")
				canTurnRight = true;
		} else if (Physics.Raycast (transform.position + new Vector3 (-4, 1, 0), new Vector3 (0, 0, -1), out hit, 30)) {
			
			if (hit.transform.tag == "Player") {
				canTurnRight = true;
			}
		} else if (Physics.Raycast (transform.position + new Vector3 (-4, 1, 0), new Vector3 (0, 0, 1), out hit, 20)) {
			if (hit.transform.tag == "Player") {
				canTurnRight = true;
			}
		} else
			canTurnRight = true;

		if (Physics.Raycast (transform.position + new Vector3 (1.5f, 1, 0), new Vector3 (1, 0, 0), out hit, 4)) {
			if (hit.transform.tag == "Player") {
				canTurnLeft = true;
			}
		} else if (Physics.Raycast (transform.position + new Vector3 (4, 1, 0), new Vector3 (0, 0, -1), out hit, 30)) {


			if (hit.transform.tag == "Player") {
				canTurnLeft = true;
			}
		} else if (Physics.Raycast (transform.position + new Vector3 (4, 1, 0), new Vector3 (0, 0, 1), out hit, 20)) {
			if (hit.transform.tag == "Player") {
				canTurnLeft = true;
			}
		} else
			canTurnLeft = true;
		
		// Edge lanes: the last index cannot turn right and index 0 cannot turn left.
		if(positionLineX.Length - 1 == currentLine)
			canTurnRight = false;
		else if(0==currentLine)
			canTurnLeft = false;
	}

	public void Crash()
	{
		crash = true;
	}

	public int CheckNearLine()
	{
		int nearestLine = 0;
		for (int i = 0; i < positionLineX.Length; i++) {
			// Only a strictly smaller distance replaces the best, so ties keep the lower index;
			// centres {0,4,8} with x=5 give 1, and an empty array gives 0.
			if (Mathf.Abs (positionLineX [nearestLine] - transform.position.x) > Mathf.Abs (positionLineX [i] - transform.position.x)) {
				nearestLine = i;
			}
		}
		return nearestLine;
	}

	public int CheckNearLinePlayer()
	{
		int nearestLine = 0;
		for (int i = 0; i < positionLineX.Length; i++) {
			// Same scan, using the player's x.
			if (Mathf.Abs (positionLineX [nearestLine] - player.transform.position.x) > Mathf.Abs (positionLineX [i] - player.transform.position.x)) {
				nearestLine = i;
			}
		}
		return nearestLine;
	}

	void RestartPursuit()
	{
		isAdjanceLane = false;
		crash = false;
	}

	public void ChangeCar()
	{
		// Resets a recycled car: the target speed is recomputed as in Update, the crash and
		// overtake flags are cleared, the body is stopped, and the car goes back to lane 4.
		float deltaZ = playerRb.transform.position.z - transform.position.z;
		speed = playerRb.velocity.magnitude * (1 - Mathf.Clamp (deltaZ / 200, -1, 1));
		isAdjanceLane = false;
		crash = false;
		getOvertakingScore = false;
		transform.GetComponent<Rigidbody>().velocity = new Vector3(0,0,0);
		currentLine=4;
		// If anything lies within 15 toward -z from lane 4's centre, the car moves one lane left
		// if allowed, otherwise one right. CheckCanTurn casts from the car's position before the
		// move below.
		if(Physics.Raycast (new Vector3(positionLineX[currentLine],defPosY,transform.position.z), new Vector3(0,0,-1), 15))
		{
			CheckCanTurn();
			if(canTurnLeft)
			{
				currentLine--;
			}
			else 
				if(canTurnRight)
				{
					currentLine++;
				}
		}
		// Restores the starting height and the starting local rotation.
		transform.position = new Vector3(positionLineX[currentLine],defPosY,transform.position.z);
		transform.localRotation = defRotation;
		seconds = 0;
	}
	
	public void RotateWheels()
	{
			for(int i=0; i<wheels.Length; i++)
			{
				// Wheels spin about local x by 150 degrees per unit of speed each second.
				wheels[i].transform.Rotate(Time.deltaTime * currentspeed * 150,0,0);
			}
	}	
	
	void OnCollisionEnter(Collision collision)
	{	
		if(collision.transform.tag == "Player")	{
			// Above a relative speed of 15 the body turns dynamic, and if not already crashed the
			// car is pushed along its local -Y and the player along the player's forward at the
			// impact speed; any contact with the player sets crash.
			if(collision.relativeVelocity.magnitude > 15)			{
				transform.GetComponent<Rigidbody>().isKinematic = false;
				if(!transform.GetComponent<Rigidbody>())
					Debug.Log("not found rb!");		
				if(!crash)
				{
					transform.GetComponent<Rigidbody>().velocity = -transform.up * currentspeed;
					player.gameObject.GetComponent<Rigidbody>().velocity = player.gameObject.transform.forward * collision.relativeVelocity.magnitude / 1;
				}
			}			
			crash = true;
		}
	}

	void OnTriggerExit(Collider other)
	{
		// The ScoreManager is looked up when the first trigger exit happens.
		if (!score)
			score = FindObjectOfType(typeof(ScoreManager)) as ScoreManager;
		// getOvertakingScore limits this to one overtake per car until ChangeCar clears it.
		if (other.transform.CompareTag("Player") && !getOvertakingScore)
		{
			getOvertakingScore = true;
			score.Overtaking();
		}
	}

	public float GetLinePositionX()
	{
		return positionLineX [currentLine];
	}
}
