/*
 * Turns the dashboard needles and steering wheel from the RCC_CarControllerV3 found on this object
 * or a parent, which must exist for Update to run.
 */
using UnityEngine;

public class InterierDashboard : MonoBehaviour
{
    private RCC_CarControllerV3 carController;

    public GameObject RPMNeedle;
    public GameObject KMHNeedle;
    public Transform steerWheel;

    public float RPMOffset;
    public float KMHOffset;

    public float coefficientSteerWheel = 3f;

    // Use this for initialization
    void Start()
    {
        carController = GetComponentInParent<RCC_CarControllerV3>();
    }

    // Update is called once per frame
    void Update()
    {
        if (RPMNeedle)
        {
            // The needle turns one degree per 50 RPM, so 6000 RPM with no offset sets the world z
            // angle to 120.
            float RPM = (carController.engineRPM + RPMOffset) / 10 / 5;

            RPMNeedle.transform.eulerAngles = new Vector3(RPMNeedle.transform.eulerAngles.x, RPMNeedle.transform.eulerAngles.y, RPM);
        }

        if (KMHNeedle)
        {
            float KMH = carController.speed + KMHOffset;

            KMHNeedle.transform.eulerAngles = new Vector3(KMHNeedle.transform.eulerAngles.x, KMHNeedle.transform.eulerAngles.y, KMH);
        }

        // The wheel's yaw target is steerAngle * steerInput * coefficient, for example 40 * 0.5 *
        // 3 = 60 degrees, approached at 5 * deltaTime per frame.
        if (steerWheel)
            steerWheel.localRotation = Quaternion.Slerp(steerWheel.localRotation, Quaternion.Euler(steerWheel.localEulerAngles.x, carController.steerAngle * carController.steerInput * coefficientSteerWheel, steerWheel.localEulerAngles.z), Time.deltaTime * 5);
    }
}
