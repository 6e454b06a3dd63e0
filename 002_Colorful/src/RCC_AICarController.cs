/*
 * Drives an RCC_CarControllerV3 along parallel lanes, each given by an x coordinate taken from the
 * scene's GetRoadLines, with every forward ray cast along −z. Each physics step it measures the
 * free distance ahead in every lane and decides whether a lane change is possible or needed. It
 * then brakes or follows a car ahead, steers toward the chosen lane and writes gas, steer and
 * brake into the car controller. Lane choice lives in shared state: ChooseTurn and CheckCanTurn
 * set currentLine, beforeTurnLine and the turnLeft/turnRight flags, CheckCancelTurn and
 * AlignmentSteer clear them, and AlignmentSteer consumes them. Navigation reads the rayInput and
 * inBrakeZone values left by the previous step.
 */
using UnityEngine;

/// <summary>
/// Main AI Controller for driving the vehicle.
/// </summary>
[AddComponentMenu("BoneCracker Games/Realistic Car Controller/AI/AI Controller")]
public class RCC_AICarController : MonoBehaviour
{

    private RCC_CarControllerV3 carController;          //	Car Controller.
    private RCC_CarControllerV3 player;
    private Rigidbody rigid;                        //	Rigidbody.
    private LayerMask maskRaycast;          //	Layer.

    [HideInInspector]
    public float[] positionLineX;                   //	Line Data;

    //Line Navigation
    public int currentLine;
    /// <summary>
    /// Lane the car was in when the current lane change began; AlignmentSteer targets this lane
    /// plus or minus one.
    /// </summary>
    public int beforeTurnLine;
    /// <summary>
    /// Free distance ahead per lane, at most 150, refreshed each step by LineRaycasts; it is
    /// indexed over the same range as positionLineX.
    /// </summary>
    public float[] forwardDistanceLine;

    public bool canTurnRight = false;
    public bool canTurnLeft = false;
    public bool canTurnLate = false;
    public bool turnRight = false;
    public bool turnLeft = false;
    /// <summary>
    /// Steering signal produced by AlignmentSteer and turned into steerInput by Navigation on the
    /// next step.
    /// </summary>
    private float rayInput;
    private bool raycasting = false;
    /// <summary>
    /// Seconds spent nearly stopped without forward motion; Resetting uses it to back up and retry.
    /// </summary>
    private float resetTime;

    private float steerInput;
    private float gasInput;
    private float brakeInput;

    public bool usePositionAliginment = true;
    public int wideRayLength = 20;
    public int tightRayLength = 20;
    public int sideRayLength = 3;
    public bool limitSpeed = false;
    public float maximumSpeed = 100f;
    public bool smoothedSteer = true;
    private bool inBrakeZone = false;

    /// <summary>
    /// Speed the car holds while following another car; Braiking sets it from the hit car's speed.
    /// </summary>
    private float maximumSpeedInBrakeZone = 30f;
    private Vector3 rightCarRay;
    private Vector3 leftCarRay;

    private void Awake()
    {
        //	Layer.
        maskRaycast = ~(1 << LayerMask.NameToLayer("Ignore Raycast"));

        //	Getting car controller.
        carController = GetComponent<RCC_CarControllerV3>();

        //	Getting rigidbody.
        rigid = GetComponent<Rigidbody>();

        //	Setting an AI to controller.
        carController.AIController = true;

        //	Getting Lines.
        GetRoadLines lines = (GetRoadLines)FindObjectOfType(typeof(GetRoadLines));
        // A GetRoadLines object must exist in the scene; the array reference is shared with it,
        // not copied.
        positionLineX = lines.positionLineX;


        //	Setting variables.
        currentLine = CheckNearLine();
        beforeTurnLine = CheckNearLine();
        // Snaps the spawn position onto the nearest lane centre, so alignment starts with no
        // lateral offset.
        transform.position = new Vector3(positionLineX[currentLine], transform.position.y, transform.position.z);

        //player
        player = GameManager.Instance.player;


    }

    /// <summary>
    /// Order matters here. Ray origins are set before any ray is cast, and lane distances and turn
    /// permissions are measured before braking and turn choice read them. Alignment runs late, so
    /// its rayInput only reaches Navigation on the following step.
    /// </summary>
    private void FixedUpdate()
    {
        //	If car can't control, return.
        if (!carController.canControl)
            return;

        //Set value
        SetValue();

        //	Selecting steer, acceleration, and brake inputs.
        Navigation();

        //	Drawing and checking rays to find a free way.
        LineRaycasts();

        //	Selecting neeed braking.
        Braiking();

        //	Check turn.
        ChooseTurn();

        //	Checking the line which car currently drived.
        if (turnLeft == false && turnRight == false)
            currentLine = CheckNearLine();
        else
            CheckCancelTurn();

        //	Reporting error.
        if (turnLeft == true && turnRight == true)
        {
            Debug.LogError("turn left and right!");
        }

        //	AI alignment to spesific line.
        AlignmentSteer();

        //	Finally applying steer, acceleration, and brake inputs.
        ApplyTorques();

        //	Resetting the car if it's upside down or bugged.
        Resetting();

    }

    /// <summary>
    /// Both origins sit 1.5 world units along −z from the front wheels, and every forward and side
    /// ray starts from one of them.
    /// </summary>
    private void SetValue()
    {
        //left front wheel collider pos z + offset
        leftCarRay = carController.FrontLeftWheelCollider.transform.position + new Vector3(0, 0, -1.5f);

        //right front wheel collider pos z + offset
        rightCarRay = carController.FrontRightWheelCollider.transform.position + new Vector3(0, 0, -1.5f);
    }

    private void Navigation()
    {
        // When Resetting has set direction to −1, steering is mirrored so the car still heads
        // toward its lane while reversing.
        if (carController.direction == 1)
            steerInput = Mathf.Clamp(rayInput, -1, 1);
        else
            steerInput = Mathf.Clamp(-rayInput, -1, 1);

        if (!inBrakeZone)
        {
            // Outside a brake zone, at speed 25 or more the car brakes up to 0.25 in proportion to
            // steering; for example, steerInput 0.5 gives 0.125.
            if (carController.speed >= 25)
                brakeInput = Mathf.Lerp(0, .25f, Mathf.Abs(steerInput));
            else
                brakeInput = 0f;
        }
        else
        {
            // Brake grows with how far speed exceeds the zone limit: speed 45 with limit 30 gives
            // t = 0.5 and brake 0.4. Below the limit t is negative, and Lerp clamps brake to 0.
            brakeInput = Mathf.Lerp(0f, .8f, (carController.speed - maximumSpeedInBrakeZone) / maximumSpeedInBrakeZone);
        }

        if (!inBrakeZone)
        {
            if (carController.speed >= 10)
            {
                if (!carController.changingGear)
                    gasInput = Mathf.Clamp(1 - Mathf.Abs(rayInput / 5), .5f, 1f);
                else
                    gasInput = 0f;
            }
            else
            {
                if (!carController.changingGear)
                    gasInput = 1;

                else
                    gasInput = 0f;
            }
        }
        else
        {
            if (!carController.changingGear)
                gasInput = Mathf.Lerp(1f, 0f, carController.speed / maximumSpeedInBrakeZone);
            else
                gasInput = 0f;
        }

    }

    private void Resetting()
    {
        //	If car upside or speed is zero and driving to wrong direction, resetting the car.
        if (carController.speed <= 5)
        {
            // Time is counted only while the car is slow and not moving forward in its own frame.
            if (transform.InverseTransformDirection(rigid.velocity).z < 1)
                resetTime += Time.deltaTime;
        }

        //	Finding true direction to drive.
        if (resetTime >= 4)
            carController.direction = -1;
        // After 4 s stuck the car reverses. At 6 s, or once speed reaches 25, it drives forward
        // again and the timer restarts.
        if (resetTime >= 6 || carController.speed >= 25)
        {
            carController.direction = 1;
            resetTime = 0;
        }
    }

    /// <summary>
    /// Picks the target lane from the turn flags, then sets rayInput in three bands of lateral
    /// offset. Far off, it steers toward the lane; near, it steers by heading; within 0.3, it locks
    /// onto the lane and ends the turn.
    /// </summary>
    private void AlignmentSteer()
    {

        //	Checking if car is in straight line or not.
        if (turnRight)
            currentLine = beforeTurnLine + 1;
        else if (turnLeft)
            currentLine = beforeTurnLine - 1;



        //	Getting horizontal distance to the line what we want to drive.
        var lineProgress = Mathf.Abs(positionLineX[currentLine] - transform.position.x);

        //	If car is not in the line, releasing the X freeze of the line and calculating the progress.
        if (lineProgress > 1.9f)
        {
            rigid.constraints = RigidbodyConstraints.None;
            // Any lineProgress above 1.9 makes lineProgress / 0.5 exceed 3.8, so the clamp always
            // yields 3 and lp is 1.8, giving rayInput of about ±0.22.
            float lp = 0.6f * Mathf.Clamp(lineProgress / 0.5f, 0.5f, 3f);

            // A lane at larger x gives a negative rayInput; a lane at smaller x gives a positive
            // one.
            if (positionLineX[currentLine] > transform.position.x)
                rayInput = -.4f / lp;
            else
                rayInput = .4f / lp;


        }

        //	If car is in the line, calculating the angle.
        else if (lineProgress > .3f)
        {

            float divider = 1.2f;
            // Heading correction: a yaw of 180° (facing −z) gives 0. A yaw of 190 with steerAngle
            // 40 gives −0.25, then about −0.21 after the divider.
            rayInput = -(transform.rotation.eulerAngles.y - 180) / carController.steerAngle;

            rayInput = rayInput / divider;


            // Pulls x 2% of the remaining way to the lane centre each step.
            if (usePositionAliginment == true)
                transform.position = Vector3.Lerp(transform.position, new Vector3(positionLineX[currentLine], transform.position.y, transform.position.z), .02f);


        }

        //	Finally setting car to middle arrow.
        else
        {
            if (usePositionAliginment == true)
            {
                transform.position = Vector3.Lerp(transform.position, new Vector3(positionLineX[currentLine], transform.position.y, transform.position.z), .02f);
                // Freezing X keeps the car on its lane until a turn or a Player collision
                // unfreezes it.
                rigid.constraints = RigidbodyConstraints.FreezePositionX;
            }

            // Reaching the lane ends the turn, and beforeTurnLine records the new lane for the
            // next change.
            turnLeft = false;
            turnRight = false;
            beforeTurnLine = currentLine;
        }

    }

    /// <summary>
    /// Returns a signed weight from −1 to 1. The cross product's component along up is the sine of
    /// the angle for unit vectors; it is scaled by Rad2Deg, capped at steerAngle and divided by
    /// steerAngle.
    /// </summary>
    private float GetRotationWeight(Vector3 desiredDir)
    {

        Vector3 normTargetDir = transform.forward;

        float angle = Vector3.Dot(Vector3.Cross(normTargetDir, desiredDir), transform.up) * Mathf.Rad2Deg;
        float rotationWeight = Mathf.Min(Mathf.Abs(angle), carController.steerAngle) * Mathf.Sign(angle);

        return rotationWeight / carController.steerAngle;

    }

    private void LineRaycasts()
    {
        //	Drawing and checking rays to find a free way.
        for (int i = 0; i < positionLineX.Length; i++)
        {
            RaycastHit hit;
            // Casts one ray per lane from that lane's x, at wheel height and the ray-origin z,
            // along −z up to 150, on all layers.
            if (Physics.Raycast(new Vector3(positionLineX[i], carController.FrontLeftWheelCollider.transform.position.y, leftCarRay.z), new Vector3(0, 0, -1), out hit, 150))    //	Casting a ray to a forward from wheel col
            {

                forwardDistanceLine[i] = hit.distance;
            }
            else
                forwardDistanceLine[i] = 150;

            if (isReverseLine(i))
            {
                // Reverse lanes count half their free distance, so 120 becomes 60 and they look
                // less attractive for turns.
                forwardDistanceLine[i] = forwardDistanceLine[i] / 2;
            }

            
        }


        //	Checking can turn to any line.
        CheckCanTurn();
    }

    /// <summary>
    /// Sets inBrakeZone and its speed limit from forward rays at both origins. Long rays of length
    /// (speed/20)² clamped to 15–120 count only when no turn is open; speed 100 gives 25 and speed
    /// 60 gives 15. The 15-unit rays always count. Short-circuit evaluation leaves hit holding the
    /// first ray that struck.
    /// </summary>
    private void Braiking()
    {
        //	If can't turn any line and there is a obstacle in front of the car, brake.
        RaycastHit hit;

        //Raycast Wide
        //left ray hit
        //right ray hit

        if ((!canTurnLeft && !canTurnRight &&
            (Physics.Raycast(leftCarRay, new Vector3(0, 0, -1), out hit, Mathf.Clamp(carController.speed / 20 * (carController.speed / 20), 15, 120), (int)maskRaycast)
            || Physics.Raycast(rightCarRay, new Vector3(0, 0, -1), out hit, Mathf.Clamp(carController.speed / 20 * (carController.speed / 20), 15, 120), (int)maskRaycast))
            )
            || (Physics.Raycast(leftCarRay, new Vector3(0, 0, -1), out hit, 15, (int)maskRaycast)
            || Physics.Raycast(rightCarRay, new Vector3(0, 0, -1), out hit, 15, (int)maskRaycast)
            )
            )
        {
            // The late-turn check uses the inBrakeZone value from the previous step.
            CheckLateTurns();

            //	If a car is ahead and no late turn is possible, follow its speed.
            if (hit.transform.CompareTag("Car") && !canTurnLate)
            {
                Debug.DrawRay(leftCarRay, new Vector3(0, 0, -1) * hit.distance, Color.red);
                Debug.DrawRay(rightCarRay, new Vector3(0, 0, -1) * hit.distance, Color.red);
                trafic hittraffic = hit.transform.GetComponent<trafic>();

                inBrakeZone = true;
                // Follows the hit car's speed, scaled by 3.6, the same factor OnCollisionEnter
                // divides speed by to get a velocity. Any object tagged Car must carry a trafic
                // component.
                maximumSpeedInBrakeZone = 3.6f * hittraffic.currentspeed;
                

            }
            else if (hit.transform.CompareTag("Car") && hit.distance < (carController.speed / 10 + 5))
            {
                // When a late turn is open but the car ahead is close (under speed/10 + 5, which
                // is 10 at speed 50), the car follows at 1.3 times that car's speed.
                trafic hittraffic = hit.transform.GetComponent<trafic>();

                inBrakeZone = true;
                maximumSpeedInBrakeZone = hittraffic.currentspeed * 3.6f * 1.3f;
            }
            else if (!hit.transform.CompareTag("Car"))
            {
                // A non-car obstacle clears the brake zone; a distant car with a late turn open
                // leaves the zone state as it was.
                inBrakeZone = false;
            }


            Debug.Log("Name hit braking " + hit.transform.name);
        }
        else
        {
            inBrakeZone = false;
        }

    }

    /// <summary>
    /// With limitSpeed, gas is scaled by clamp01(10 − 10·speed/maximumSpeed): full up to 90% of
    /// maximumSpeed, then down to 0 at maximumSpeed (95 of 100 gives 0.5). Smoothed steering closes
    /// 40% of the gap each step at a 0.02 s step.
    /// </summary>
    private void ApplyTorques()
    {
        //	If limit speed felt, limiting combined torques.
        if (!limitSpeed)
            carController.gasInput = gasInput;
        else
            carController.gasInput = gasInput * Mathf.Clamp01(Mathf.Lerp(10, 0, carController.speed / maximumSpeed));

        //	Smoothing steer input.
        if (smoothedSteer)
            carController.steerInput = Mathf.Lerp(carController.steerInput, steerInput, Time.deltaTime * 20f);
        else
            carController.steerInput = steerInput;

        //	Applying brake inputs.
        carController.brakeInput = brakeInput;
    }


    /// <summary>
    /// Starts a lane change when the current lane is blocked within (speed/12)² clamped to 50–150,
    /// and no turn is under way. Speed 60 gives 50; speed 120 gives 100.
    /// </summary>
    public void ChooseTurn()
    {

        if (forwardDistanceLine[currentLine] < Mathf.Clamp(carController.speed / 12 * (carController.speed / 12), 50, 150) && turnRight == false && turnLeft == false)
        {
            Debug.DrawRay(new Vector3(positionLineX[currentLine], carController.FrontLeftWheelCollider.transform.position.y, leftCarRay.z - 2), new Vector3(0, 0, -1) * 35 * Mathf.Clamp(carController.speed / 100, 1, 4), Color.magenta);

            if (canTurnLeft || canTurnRight)
            {
                // 	If it can turn left and right, check the turn with the distance of the way.
                if (canTurnLeft && canTurnRight)
                {

                    // When both sides are open, the side with more free distance wins; a tie goes
                    // left.
                    if (forwardDistanceLine[currentLine + 1] > forwardDistanceLine[currentLine - 1])
                    {
                        turnRight = true;
                    }
                    else
                    {
                        turnLeft = true;
                    }

                }
                else if (canTurnLeft)
                {
                    turnLeft = true;



                }
                else if (canTurnRight)
                {
                    turnRight = true;





                }

                //	Checking current line.
                beforeTurnLine = CheckNearLine();
                // Resyncs both indices to the nearest lane; AlignmentSteer then targets
                // beforeTurnLine plus or minus one.
                currentLine = CheckNearLine();

            }
        }


    }

    /// <summary>
    /// Recomputes canTurnLeft and canTurnRight from forwardDistanceLine; below speed 10 both stay
    /// false.
    /// </summary>
    public void CheckCanTurn()
    {
        canTurnLeft = false;
        canTurnRight = false;

        if (carController.speed < 10)
            return;

        // Minimum free distance a neighbouring lane needs: (speed/15)² clamped to 20–50, which is
        // 36 at speed 90.
        float restrictionDist = Mathf.Clamp(carController.speed / 15 * (carController.speed / 15), 20, 50);

        currentLine = CheckNearLine();

        //	Checking left turn.
        if (currentLine > 0)
        {
            //	Checking the distance of the line to the left, if it's big enough or not.
            if (forwardDistanceLine[currentLine - 1] < restrictionDist || forwardDistanceLine[currentLine - 1] < forwardDistanceLine[currentLine])
            {
                canTurnLeft = false;
            }
            else
            {
                canTurnLeft = true;
            }

            if (canTurnLeft)
            {
                // A neighbour whose distance is within 5 of the current lane's offers no gain, so
                // the turn is refused.
                if (Mathf.Abs(forwardDistanceLine[currentLine - 1] - forwardDistanceLine[currentLine]) < 5)
                    canTurnLeft = false;
            }

            if (currentLine > 1)
            {
                // If the adjacent lane is short but the lane beyond it is long enough and freer
                // than the current lane, a left move toward it is allowed.
                if (!canTurnLeft && forwardDistanceLine[currentLine - 1] < restrictionDist && forwardDistanceLine[currentLine - 2] > restrictionDist && forwardDistanceLine[currentLine - 2] > forwardDistanceLine[currentLine])
                {
                    canTurnLeft = true;
                    Debug.Log("Turn left to 2 line");
                }
            }
        }

        //	Checking right turn.
        if (currentLine + 1 < positionLineX.Length)
        {
            //	Checking the distance of the line to the right, if it's big enough or not.
            if (forwardDistanceLine[currentLine + 1] < restrictionDist || forwardDistanceLine[currentLine + 1] < forwardDistanceLine[currentLine])
            {
                canTurnRight = false;

            }
            else
            {
                canTurnRight = true;
            }

            if (canTurnRight)
            {
                if (Mathf.Abs(forwardDistanceLine[currentLine + 1] - forwardDistanceLine[currentLine]) < 5)
                    canTurnRight = false;
            }

            if (currentLine + 2 < positionLineX.Length)
            {
                // Same two-lane look-ahead, to the right.
                if (!canTurnRight && forwardDistanceLine[currentLine + 1] < restrictionDist && forwardDistanceLine[currentLine + 2] > restrictionDist && forwardDistanceLine[currentLine + 2] > forwardDistanceLine[currentLine])
                {
                    canTurnRight = true;
                    Debug.Log("Turn right to 2 line");
                }
            }
        }

        //	If no turn is possible, pick the neighbouring line with the most free distance ahead.
        if (currentLine > 0 && currentLine + 1 < positionLineX.Length && !canTurnRight && !canTurnLeft)
        {
            // Fallback that runs only with lanes on both sides. It takes fresh, unhalved
            // SpeedTraffic rays over the current lane and both neighbours. Strict > keeps the
            // current lane on ties, and the left lane wins a tie between sides.
            int max_idx = currentLine;
            float max_val = SpeedTraffic(currentLine);

            for (int i = currentLine - 1; i < currentLine + 2; i++)
            {
                if (SpeedTraffic(i) > max_val)
                {
                    max_idx = i;
                    max_val = SpeedTraffic(i);
                }

            }

            
            if (max_idx > currentLine)
            {
                canTurnRight = true;
            }
            else if (max_idx < currentLine)
            {
                canTurnLeft = true;
            }
            
        }

        // Edge lanes and side obstacles can still veto the result.
        CheckCancelTurn();
    }

    /// <summary>
    /// Runs only in a brake zone. A side is open for a late turn when a 4-unit sideways ray, placed
    /// 10 units short of the obstacle distance, hits nothing, and that neighbour lane is clear
    /// beyond 35 from there.
    /// </summary>
    private void CheckLateTurns()
    {
        canTurnLate = false;

        if (!inBrakeZone)
            return;

        RaycastHit hit;

        if (currentLine > 0)
        {
            if (!Physics.Raycast(leftCarRay + new Vector3(0, 0, -forwardDistanceLine[currentLine] + 10), new Vector3(1, 0, 0), out hit, 4))
            {
                Physics.Raycast(new Vector3(positionLineX[currentLine - 1], carController.FrontLeftWheelCollider.transform.position.y, carController.FrontLeftWheelCollider.transform.position.z - forwardDistanceLine[currentLine] + 10), new Vector3(0, 0, -1), out hit, 150);
                // A miss leaves hit.distance at 0, so a miss counts as clear.
                if (hit.distance == 0 || hit.distance > 35)
                {
                    canTurnLate = true;
                }
            }
        }

        if (currentLine < positionLineX.Length - 1)
        {

            if (!Physics.Raycast(rightCarRay + new Vector3(0, 0, -forwardDistanceLine[currentLine] + 10), new Vector3(-1, 0, 0), out hit, 4))
            {
                Physics.Raycast(new Vector3(positionLineX[currentLine + 1], carController.FrontLeftWheelCollider.transform.position.y, carController.FrontLeftWheelCollider.transform.position.z - forwardDistanceLine[currentLine] + 10), new Vector3(0, 0, -1), out hit, 150);
                if (hit.distance == 0 || hit.distance > 35)
                {
                    canTurnLate = true;
                }
            }
        }

    }
    //	Cancel the turning if not available to turn.
    private void CheckCancelTurn()
    {
        // Short sideways rays from the right front and rear wheels, plus a diagonal ray ahead; any
        // hit cancels a right turn and returns currentLine to the nearest lane.
        if (Physics.Raycast(rightCarRay, new Vector3(-1, 0, 0), 2) || Physics.Raycast(rightCarRay, new Vector3(-1, 0, 0), 2) || Physics.Raycast(carController.RearRightWheelCollider.transform.position, new Vector3(-1, 0, 0), 1.5f) || Physics.Raycast(rightCarRay, new Vector3(-1, 0, -5), 5))
        {
            turnRight = false;
            currentLine = CheckNearLine();

            Debug.DrawRay(rightCarRay, new Vector3(-1, 0, 0) * 2, Color.red);
            Debug.DrawRay(carController.RearRightWheelCollider.transform.position, new Vector3(-1, 0, 0) * 1.5f, Color.red);
            Debug.DrawRay(rightCarRay, new Vector3(-1, 0, -5), Color.red);
        }

        if (Physics.Raycast(leftCarRay, new Vector3(1, 0, 0), 2) || Physics.Raycast(leftCarRay, new Vector3(1, 0, 0), 2) || Physics.Raycast(carController.RearLeftWheelCollider.transform.position, new Vector3(1, 0, 0), 2) || Physics.Raycast(leftCarRay, new Vector3(1, 0, -5), 5))
        {
            turnLeft = false;
            currentLine = CheckNearLine();

            Debug.DrawRay(carController.RearLeftWheelCollider.transform.position, new Vector3(1, 0, 0) * 1.5f, Color.red);
            Debug.DrawRay(leftCarRay, new Vector3(1, 0, 0) * 2, Color.red);
            Debug.DrawRay(leftCarRay, new Vector3(1, 0, -5), Color.red);
        }

        //	Another check for outside lines.
        if (CheckNearLine() == positionLineX.Length - 1)
        {
            // On the outermost lanes, the outward turn is cleared as both intent and permission.
            turnRight = false;
            canTurnRight = false;
        }
        else if (CheckNearLine() == 0)
        {
            turnLeft = false;
            canTurnLeft = false;
        }
    }

    /// <summary>
    /// Same per-lane ray as LineRaycasts, but without reverse-lane halving; returns 150 when
    /// nothing is hit.
    /// </summary>
    private float SpeedTraffic(int line)
    {
        RaycastHit hit;
        if (Physics.Raycast(new Vector3(positionLineX[line], carController.FrontLeftWheelCollider.transform.position.y, leftCarRay.z), new Vector3(0, 0, -1), out hit, 150))
            return hit.distance;
        return 150;
    }

    //	Current line calculation.
    public int CheckNearLine()
    {
        // Returns the lane whose x is nearest the car; ties keep the lower index, and an empty
        // array gives 0.
        int closestIndex = 0;
        for (int i = 0; i < positionLineX.Length; i++)
        {
            //	If it's not close to middle, set it to another one.
            if (Mathf.Abs(positionLineX[closestIndex] - transform.position.x) > Mathf.Abs(positionLineX[i] - transform.position.x))
                closestIndex = i;
        }
        return closestIndex;
    }


    void OnCollisionEnter(Collision collision)
    {
        // Reacts only to collisions with an object tagged Player.
        if (collision.transform.tag == "Player")
        {
            // CancelInvoke drops any pending re-enable, so the 2 s pause restarts on every hit.
            CancelInvoke();
            usePositionAliginment = false;
            Invoke("EnablePositionAliginment", 2f);                 //	After a while, align AI again.
            rigid.constraints = RigidbodyConstraints.None;
            // Unfreezes X and sets velocity to the current speed along forward, with speed / 3.6
            // giving the velocity.
            rigid.velocity = rigid.transform.forward * carController.speed / 3.6f;
            // Pushes the player along its own forward at the relative collision speed.
            player.GetComponent<Rigidbody>().velocity = player.transform.forward * collision.relativeVelocity.magnitude / 1;
        }
    }

    void EnablePositionAliginment()
    {
        usePositionAliginment = true;
    }

    public bool isReverseLine(int line)
    {
        if (!Chapters.Instance.GetCurrentRace().haveReverseLine)
            return false;

        // When the current race has reverse lanes, they are the lower half of the indices: 4 lanes
        // give 0–1, and 5 lanes also give 0–1.
        if (line >= 0 && line <= (positionLineX.Length / 2) - 1)
            return true;

        return false;
    }
}
