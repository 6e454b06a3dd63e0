/*
 * Runs one traffic car on a multi-lane road around the player. Each frame, Update moves the car
 * forward, brakes for anything its two forward rays hit, and sometimes starts a lane change. It
 * also steers back to the lane centre and recycles the car to the far end of the traffic window
 * when it drifts too far from the player. Lane X positions come from GetRoadLines. When the race
 * has reverse lanes, lanes from index 0 up to half the lane count run the other way. Collisions
 * and trigger exits with the player drive crash handling and the overtaking score.
 */
using UnityEngine;

public class trafic : MonoBehaviour {
    LayerMask maskRaycast;
    /// <summary>
    /// Lane-change rolls happen only while the player is closer than this.
    /// </summary>
    public float distanceForAdjanceLane = 300f;
    /// <summary>
    /// Each roll succeeds with a chance of 1 in probability, for example 1 in 30.
    /// </summary>
    public int probability = 30;
    /// <summary>
    /// Seconds a signalling car waits before it starts steering into the next lane.
    /// </summary>
    public int delaySecondsAdjanceLane = 2;
    public float raycastHeight = 2f;
    public float raycastLength = 20f;
    public float raycastLengthCheckTurn = 4f;

    float[] positionLineX;
    int reverseMinLine;
    int reverseMaxLine;
    public int currentLine;
    public float speedmin;
    public float speedmax;
    public float distanceforward;
    public float distanceback;
    float speed;
    public float currentspeed;
    int currentcar;
    GameObject player;
    bool left, right;
    public bool crash;
    public bool reverse;
    public GameObject[] wheels;
    public Material mainMat;
    public GameObject shadow;
    float x;
    float xDefault;
    public float turnLeftX;
    public float turnRightX;
    public bool canTurnLeft;
    public bool canTurnRight;
    public bool turnLeft;
    public bool turnRight;

    public GameObject turnSignalLeft, turnSignalRight;
    public GameObject stopSignals;

    Vector3 lastPlayerVelocity = new Vector3(0, 0, 0);

    float seconds;

    bool turnSignalsLeftOn;
    bool turnSignalsRightOn;
    /// <summary>
    /// Set once a lane change completes; it blocks further random lane changes until ChangeCar
    /// clears it.
    /// </summary>
    bool isAdjanceLane;
    bool isBraking;
    bool isCheckRandom;
    bool isCancellChangeLane;

    /// <summary>
    /// Scales the 10 degree lane-change yaw; it rises toward 3 while overtaking and settles back
    /// toward 1.
    /// </summary>
    private float coefficientSteer = 1f;

    Collider currentCar;
    GameObject collider;
    Quaternion defRotation;
    float defPosY;

    Quaternion targetRotation;

    TrafficFillControll fillControl;
    float waitSeconds;

    float turnSeconds;

    bool truck;

    ScoreManager score;

    bool getOvertakingScore;

    void Start()
    {
        GetRoadLines roadLines = FindObjectOfType(typeof(GetRoadLines)) as GetRoadLines;
        positionLineX = roadLines.positionLineX;
        player = GameManager.Instance.player.gameObject;
        reverseMinLine = 0;
        // Raycasts use every layer except Ignore Raycast.
        maskRaycast = ~(1 << LayerMask.NameToLayer("Ignore Raycast"));
        currentLine = CheckNearLine();
        // On a race restart, the car is shifted 300 units back along its local z.
        GameManager.onRestart += TranslateCar;
        if (transform.GetComponent<TruckHelper>())
        {
            truck = true;
        }
        fillControl = FindObjectOfType(typeof(TrafficFillControll)) as TrafficFillControll;
        defPosY = transform.position.y;
        transform.position = new Vector3(positionLineX[currentLine], transform.position.y, transform.position.z);
        speed = Random.Range(speedmin, speedmax);
        defRotation = transform.localRotation;

        // A car that starts on a reverse lane is turned round to face the other way.
        if (isReverseLine(currentLine))
        {
            transform.Rotate(0, 180, 0);
            reverse = true;
        }
    }

    void TranslateCar()
    {
        transform.Translate(0, 0, -300);
    }

    void TurnSignalsRightFlick()
    {
        // Called every 0.3 seconds by InvokeRepeating, and each call flips the flag, so the light
        // alternates. The first call turns the light off because the flag starts false.
        if (turnSignalsRightOn)
            turnSignalRight.SetActive(true);
        else
            turnSignalRight.SetActive(false);
        turnSignalsRightOn = !turnSignalsRightOn;
    }

    void TurnSignalsLeftFlick()
    {
        if (turnSignalsLeftOn)
            turnSignalLeft.SetActive(true);
        else
            turnSignalLeft.SetActive(false);
        turnSignalsLeftOn = !turnSignalsLeftOn;
    }

    void TryTurnLeft()
    {
        // Only one lane change at a time: a car already signalling either way ignores a new
        // request.
        if (canTurnLeft && !turnLeft && !turnRight)
        {
            turnLeft = true;
            Debug.Log("Try turn left");
            InvokeRepeating("TurnSignalsLeftFlick", 0, 0.3f);
        }
    }

    void TryTurnRight()
    {
        if (canTurnRight && !turnRight && !turnLeft)
        {
            turnRight = true;
            Debug.Log("Try turn right");
            InvokeRepeating("TurnSignalsRightFlick", 0, 0.3f);
        }
    }

    void Update()
    {
        if (!player)
        {
            player = GameManager.Instance.player.gameObject;
        }

        currentLine = Mathf.Clamp(currentLine, 0, positionLineX.Length);
        // A non-truck car whose z exceeds the player's by more than 4 is flagged as crashed, which
        // stops its translation and brakes it to zero further down.
        if (player.transform.position.z < transform.position.z - 4 && !truck)
        {
            crash = true;
        }

        if (isBraking)
        {
            if (stopSignals)
            {
                stopSignals.SetActive(true);
            }
        }
        else
        {
            // Fifteen seconds after the last lane-change roll, and only while not braking, the car
            // may roll again.
            if (Time.time - turnSeconds > 15)
            {
                isCheckRandom = false;
            }
            if (stopSignals)
            {
                stopSignals.SetActive(false);
            }
        }

        if (!isAdjanceLane && !isCheckRandom && Vector3.Distance(player.transform.position, transform.position) < distanceForAdjanceLane && !truck)
        {
            isCheckRandom = true;
            turnSeconds = Time.time;
            // One roll per window. On success, both sides are probed and a free side is signalled,
            // chosen evenly when both are free.
            if (Random.Range(0, probability) == 0)
            {
                CheckCanTurn();
                if (canTurnLeft && canTurnRight)
                {
                    if (Random.Range(0, 2) == 0)
                    {
                        TryTurnLeft();
                    }
                    else
                    {
                        TryTurnRight();
                    }
                }
                else if (canTurnLeft)
                {
                    TryTurnLeft();
                }
                else if (canTurnRight)
                {
                    TryTurnRight();
                }
            }
        }

        if (!crash)
        {
            // The model's forward is its local negative Y, which matches the raycast direction
            // below.
            transform.Translate(0, -Time.deltaTime * currentspeed, 0);
        }

        // Example: with the player at z 1000, distanceforward 100 and distanceback 200, the car is
        // out of range below 850 or above 1250. At 1260 it is moved to 900, and at 840 it is moved
        // to 1230; ChangeCar then respawns it. Nothing is recycled once the race has ended.
        if (transform.position.z < player.transform.position.z - distanceforward - 50 || transform.position.z > player.transform.position.z + distanceback + 50)
        {
            if (!GameManager.Instance.endRace)
            {
                if (transform.position.z > player.transform.position.z + distanceback + 50)
                    transform.position = new Vector3(transform.position.x, transform.position.y, player.transform.position.z - distanceforward);
                else
                    transform.position = new Vector3(transform.position.x, transform.position.y, player.transform.position.z + distanceback + 30);
                ChangeCar();
            }
        }

        // Reset each frame; the rays below set it again while something is ahead, and it drives
        // the stop lights on the next frame.
        isBraking = false;

        Vector3 fwd = transform.TransformDirection(Vector3.down);
        RaycastHit hit;
        // The front-left ray reaches 15 units forward. It is skipped when the right ray hit last
        // frame, and the right ray is skipped when this one hits, so at most one side brakes the
        // car per frame.
        if (!right && Physics.Raycast(transform.position + transform.right * -0.6f + transform.up * -0.5f + transform.forward * 0.5f, (Quaternion.AngleAxis(0, transform.up) * fwd), out hit, 15f, maskRaycast))
        {
            isBraking = true;
            // Brakes when the current speed exceeds an allowance of hit.distance minus (3 - d/5) /
            // 15 times the cruise speed. With a cruise speed of 30, a hit at 5 gives 5 - 4 = 1, so
            // the car brakes toward 1 at 25 units per second. A hit at 15 gives the full 15.
            if (currentspeed > hit.distance - (3 - (hit.distance / 15) * 3) / 15 * speed)
            {
                currentspeed = Mathf.MoveTowards(currentspeed, 1, Time.deltaTime / 0.04f);
            }
            // An obstacle that is not the player and is either more than 2 away or faced while
            // crawling below 1.5 makes an ongoing lane change steer harder. Otherwise steering
            // relaxes toward 1.
            if ((hit.distance > 2 || currentspeed < 1.5f) && hit.collider.tag != "Player")
            {
                OverTakingTurn();
            }
            else
            {
                coefficientSteer = Mathf.MoveTowards(coefficientSteer, 1f, Time.deltaTime * 5f);
            }
            left = true;
        }
        else
        {
            left = false;
        }
        if (!left && Physics.Raycast(transform.position + transform.right * 0.6f + transform.up * -0.5f + transform.forward * 0.5f, (Quaternion.AngleAxis(0, transform.up) * fwd), out hit, 15f, maskRaycast))
        {
            isBraking = true;
            if (currentspeed > hit.distance - (3 - (hit.distance / 15) * 3) / 15 * speed)
            {
                currentspeed = Mathf.MoveTowards(currentspeed, 1, Time.deltaTime / 0.04f);
            }

            if ((hit.distance > 2 || currentspeed < 1.5f) && hit.collider.tag != "Player")
            {
                OverTakingTurn();
            }
            else
            {
                coefficientSteer = Mathf.MoveTowards(coefficientSteer, 1f, Time.deltaTime * 5f);
            }
            right = true;
        }
        else
        {
            right = false;
        }


        if (!left && !right)
        {
            // With both rays clear, the car regains about 6.7 units of speed per second, up to its
            // cruise speed.
            if (currentspeed < speed)
            {
                currentspeed += Time.deltaTime / 0.15f;
                currentspeed = Mathf.Clamp(currentspeed, 0f, speed);
            }
        }

        RotateWheels();
        float coefficientRotation = 0;
        if (reverse == true)
        {
            coefficientRotation = 180;
        }
        targetRotation = Quaternion.Euler(transform.localRotation.eulerAngles.x, defRotation.eulerAngles.y + coefficientRotation,
            transform.localRotation.eulerAngles.z);
        if (!truck)
        {
            // During a permitted lane change, seconds counts up. After delaySecondsAdjanceLane,
            // the car yaws by 10 times coefficientSteer degrees, positive for right and negative
            // for left, which reaches 30 degrees while overtaking.
            if (turnLeft && canTurnLeft || turnRight && canTurnRight)
            {
                seconds += Time.deltaTime;
                if (seconds >= delaySecondsAdjanceLane)
                {
                    CheckEndTurn();
                    targetRotation = Quaternion.Euler(transform.localRotation.eulerAngles.x, defRotation.eulerAngles.y + coefficientRotation + 10f * coefficientSteer,
                    transform.localRotation.eulerAngles.z);
                    if (turnLeft)
                    {
                        targetRotation = Quaternion.Euler(transform.localRotation.eulerAngles.x, defRotation.eulerAngles.y + coefficientRotation - 10f * coefficientSteer,
                            transform.localRotation.eulerAngles.z);
                    }
                }
            }
            else
            {
                targetRotation = Quaternion.Euler(transform.localRotation.eulerAngles.x, defRotation.eulerAngles.y + coefficientRotation,
                transform.localRotation.eulerAngles.z);
                // When within 5 degrees of its default yaw and faster than 5, the car slides its x
                // toward the lane centre. This is skipped only after a Checkpoints race has ended.
                if (Mathf.Abs(Mathf.DeltaAngle(transform.localRotation.eulerAngles.y, defRotation.eulerAngles.y + coefficientRotation)) < 5 && currentspeed > 5f)
                {
                    if (!GameManager.Instance.endRace || Chapters.Instance.GetCurrentRace().mode != GameManager.GameMode.Checkpoints)
                    {
                        transform.position = Vector3.Lerp(transform.position, new Vector3(positionLineX[currentLine], transform.position.y, transform.position.z), Time.deltaTime * currentspeed / 10);
                    }
                }
            }
            if (!crash)
            {
                // The lerp rate scales with current speed, so a stopped car no longer turns.
                transform.localRotation = Quaternion.Lerp(transform.localRotation, targetRotation, Time.deltaTime * currentspeed / 10);
            }
        }
        if (isCancellChangeLane)
        {
            // CheckEndTurn sets the flag once the nearest lane has changed; the new lane is
            // adopted and the turn flags are cleared, ending the lane change.
            currentLine = CheckNearLine();
            isCancellChangeLane = false;
            turnLeft = false;
            turnRight = false;
        }

        if (crash)
        {
            // A crashed car decelerates at about 33 units per second until it stops.
            currentspeed = Mathf.MoveTowards(currentspeed, 0f, Time.deltaTime / 0.03f);
        }

    }

    public void OverTakingTurn()
    {
        // Applies only while a lane change is under way: it slows the car toward 2 and raises
        // steering toward 3, so the car swings out more sharply.
        if (turnLeft || turnRight)
        {
            currentspeed = Mathf.MoveTowards(currentspeed, 2, Time.deltaTime / 0.02f);
            coefficientSteer = Mathf.MoveTowards(coefficientSteer, 3, Time.deltaTime * 15f);
        }
    }

    public void CheckEndTurn()
    {
        // Probes the lane at x turnRightX, raycastHeight above the car. Short rays go forward and
        // back, plus a long ray from behind when the car is faster than 10. Any hit switches off
        // the right signal; the lane change itself continues.
        Vector3 start = transform.position;
        start.x = turnRightX;
        start.y += raycastHeight;
        if (Physics.Raycast(start, new Vector3(0, 0, 1), raycastLengthCheckTurn)
            || Physics.Raycast(start, new Vector3(0, 0, -1), raycastLengthCheckTurn)
            || (Physics.Raycast(new Vector3(start.x, start.y, start.z - raycastLength), new Vector3(0, 0, 1), raycastLength)
            && (currentspeed > 10)))
        {
            turnSignalRight.SetActive(false);
            CancelInvoke("TurnSignalsRightFlick");
        }

        // Leaving the lane in currentLine marks the change as finished for Update and blocks
        // further random lane changes.
        if (CheckNearLine() != currentLine)
        {
            isCancellChangeLane = true;
            isAdjanceLane = true;
        }
    }

    public void CheckCanTurn()
    {
        // Both sides start blocked. A side is freed only if three world-space rays 1.5 above the
        // car all miss: one going 4 units sideways from 2 out, and two from 4 out, going 30 back
        // and 20 ahead. The -x side sets canTurnRight and the +x side sets canTurnLeft.
        canTurnLeft = false;
        canTurnRight = false;
        RaycastHit hit;
        if (!Physics.Raycast(transform.position + new Vector3(-2f, 1.5f, 0f), new Vector3(-1f, 0, 0f), 4)
                && !Physics.Raycast(transform.position + new Vector3(-4, 1.5f, 0f), new Vector3(0f, 0f, -1f), 30)
                && !Physics.Raycast(transform.position + new Vector3(-4, 1.5f, 0f), new Vector3(0f, 0f, 1f), out hit, 20))
        {
            canTurnRight = true;
        }
        if (!Physics.Raycast(transform.position + new Vector3(2f, 1.5f, 0f), new Vector3(1f, 0, 0f), 4)
            && !Physics.Raycast(transform.position + new Vector3(4, 1.5f, 0f), new Vector3(0f, 0f, -1f), 30)
            && !Physics.Raycast(transform.position + new Vector3(4, 1.5f, 0f), new Vector3(0f, 0f, 1f), out hit, 20))
        {
            canTurnLeft = true;
        }

        // A forward car on the last lane, or a reverse car on lane 0, may not turn right.
        // Otherwise, left is blocked when lane currentLine - 1 runs the other way. For lane 0,
        // isReverseLine(-1) is false.
        if ((positionLineX.Length - 1 == currentLine && !reverse) || (currentLine == 0 && reverse))
        {
            canTurnRight = false;
        }
        else if (isReverseLine(currentLine - 1) != reverse)
        {
            canTurnLeft = false;
        }
    }


    public void Crash()
    {
        // Blinks both signals as hazard lights.
        crash = true;
        InvokeRepeating("TurnSignalsLeftFlick", 0, 0.3f);
        InvokeRepeating("TurnSignalsRightFlick", 0, 0.3f);
    }

    public int CheckNearLine()
    {
        // Linear scan for the lane x closest to the car's x. Ties keep the lower index, and 0 is
        // returned when there are no lanes.
        int numMinLine = 0;
        for (int i = 0; i < positionLineX.Length; i++)
        {
            if (Mathf.Abs(positionLineX[numMinLine] - transform.position.x) > Mathf.Abs(positionLineX[i] - transform.position.x))
            {
                numMinLine = i;
            }
        }
        return numMinLine;
    }

    public void ChangeCar()
    {
        // Cruise speed is a fresh random value scaled by the player's speed over 90, clamped to
        // the range 1 to 1.3. A player at 117 or more gives 1.3, and one at 90 or less gives 1.
        speed = Random.Range(speedmin, speedmax);
        speed *= Mathf.Clamp(player.GetComponent<RCC_CarControllerV3>().speed / 90f, 1f, 1.3f);
        isAdjanceLane = false;
        isCheckRandom = false;
        crash = false;
        getOvertakingScore = false;
        // Returns the Rigidbody to kinematic and still, which undoes the collision response.
        transform.GetComponent<Rigidbody>().isKinematic = true;
        transform.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
        transform.GetComponent<Rigidbody>().angularVelocity = new Vector3(0, 0, 0);
        // The lane comes from TrafficFillControll, and facing is rebuilt from the default rotation
        // plus a half turn on reverse lanes.
        currentLine = fillControl.GetLine();
        if (isReverseLine(currentLine))
        {
            reverse = true;
        }
        else
        {
            reverse = false;
        }
        transform.position = new Vector3(positionLineX[currentLine], defPosY, transform.position.z);
        transform.localRotation = defRotation;
        if (reverse)
        {
            transform.Rotate(0, 180, 0);
        }
        // Stops any blinking left over, and seconds restarts the lane-change delay.
        CancelInvoke("TurnSignalsLeftFlick");
        CancelInvoke("TurnSignalsRightFlick");
        seconds = 0;
    }

    public void RotateWheels()
    {
        for (int i = 0; i < wheels.Length; i++)
        {
            // Spins each wheel 150 degrees per second per unit of current speed around its local
            // x.
            wheels[i].transform.Rotate(Time.deltaTime * currentspeed * 150, 0, 0);
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.tag == "Player")
        {
            // Trucks with assistance enabled on forward lanes ignore player contact entirely.
            if (truck && transform.GetComponent<TruckHelper>().enableAssistance && !reverse)
                return;
            // A hit with relative speed above 15, or above 5 for an oncoming car, hands the car
            // over to physics.
            if (collision.relativeVelocity.magnitude > 15 || (reverse && collision.relativeVelocity.magnitude > 5))
            {
                transform.GetComponent<Rigidbody>().isKinematic = false;
                if (!transform.GetComponent<Rigidbody>())
                {
                    Debug.Log("not found rb!");
                }
                // On the first hard hit, the player is pushed forward at the impact speed, and
                // this car takes the player's horizontal velocity with a slight downward y.
                if (!crash)
                {
                    transform.GetComponent<Rigidbody>().velocity = -transform.up * currentspeed * 1f;
                    player.GetComponent<Rigidbody>().velocity = player.transform.forward * collision.relativeVelocity.magnitude / 1f;
                    transform.GetComponent<Rigidbody>().velocity = new Vector3(player.GetComponent<Rigidbody>().velocity.x, -0.5f, player.GetComponent<Rigidbody>().velocity.z);
                    Debug.Log("collision with traffic");
                }
                player.SendMessage("CheckCrash", SendMessageOptions.DontRequireReceiver);
            }
            // Any player contact, hard or not, hides the shadow and marks the car as crashed.
            if (shadow)
            {
                shadow.SetActive(false);
            }
            crash = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (!score)
        {
            score = FindObjectOfType(typeof(ScoreManager)) as ScoreManager;
        }
        if (!score)
        {
            return;
        }
        // Scores one overtake per spawn when the player leaves this trigger; ChangeCar clears the
        // flag.
        if (other.transform.CompareTag("Player") && !getOvertakingScore)
        {
            getOvertakingScore = true;
            score.Overtaking();
        }
    }

    public float GetLinePositionX()
    {
        return positionLineX[currentLine];
    }

    public bool isReverseLine(int line)
    {
        if (!Chapters.Instance.GetCurrentRace().haveReverseLine)
            return false;
        // Reverse lanes are indices 0 to half the lane count minus one: lanes 0 to 2 with 6 lanes,
        // and lanes 0 and 1 with 5.
        if (line >= reverseMinLine && line <= positionLineX.Length / 2 - 1)
            return true;
        return false;
    }
}
