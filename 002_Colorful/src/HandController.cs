/*
 * While the wheel is within 30 degrees of centre, moves the two IK hand targets onto the wheel's
 * two and ten o'clock anchors. It also picks each hand's pose on the HandPoserSwitch: the "def"
 * pose once a target is within 0.05 units of its anchor, and the "open" pose while it is still
 * travelling.
 */
using UnityEngine;
using RootMotion.FinalIK;

public class HandController : MonoBehaviour
{
    public Transform steerWheel;
    public Transform targetR, targetL;
    [Space(10f)]
    public Transform REightOclock, LEightOclock;
    [Space(3f)]
    public Transform RTenOclock, LTenOclock;
    [Space(3f)]
    public Transform RZeroOclock, LZeroOclock;
    [Space(3f)]
    public Transform RTwoOclock, LTwoOclock;
    [Space(3f)]
    public Transform RFourOclock, LFourOclock;

    public HandPoserSwitch handSwitch;

    float lastRotY;

    public float speed = 15;

    void Update ()
    {
        // Follow speed is the wheel's yaw change since the last frame times three, clamped to
        // 1..10. A 2 degree turn gives 6 and a still wheel gives 1. This overwrites the public
        // value every frame.
        speed = Mathf.Clamp(Mathf.Abs(Mathf.DeltaAngle(steerWheel.localRotation.eulerAngles.y, lastRotY) * 3), 1, 10);
        lastRotY = steerWheel.localRotation.eulerAngles.y;

        if (Mathf.Abs(Mathf.DeltaAngle(steerWheel.localRotation.eulerAngles.y, 0)) < 30)
        {
            SetTargetR(RTwoOclock);
            SetTargetL(LTenOclock);
        }
    }

    void SetTargetR(Transform tr)
    {
        targetR.position = Vector3.Slerp(targetR.position, tr.position, speed * Time.deltaTime);
        targetR.rotation = Quaternion.Slerp(targetR.rotation, tr.rotation, speed * Time.deltaTime);

        if (Vector3.Distance(targetR.position, tr.position) < 0.05f)
            handSwitch.def.R("def", 3f);
        else
            handSwitch.open.R("open", 3f);

    }

    void SetTargetR(Transform from, Transform tr, float range)
    {
        // This overload places the target at a fixed fraction between two anchors instead of
        // easing from its current pose.
        targetR.position = Vector3.Slerp(from.position, tr.position, range);
        targetR.rotation = Quaternion.Slerp(from.rotation, tr.rotation, range);
    }

    void SetTargetL(Transform tr)
    {
        targetL.position = Vector3.Slerp(targetL.position, tr.position, speed * Time.deltaTime);
        targetL.rotation = Quaternion.Slerp(targetL.rotation, tr.rotation, speed * Time.deltaTime);

        if (Vector3.Distance(targetL.position, tr.position) < 0.05f)
            handSwitch.def.L("def", 3f);
        else
            handSwitch.open.L("open", 3f);
    }

    void SetTargetL(Transform from, Transform tr, float range)
    {
        targetL.position = Vector3.Slerp(from.position, tr.position, range);
        targetL.rotation = Quaternion.Slerp(from.rotation, tr.rotation, range);
    }
}
