// Stand-in for the Realistic Car Controller asset (not its code): the camera rig that follows the player car.
// While enabled it keeps its object behind and above the player's car (the car's RCC_CameraConfig gives
// height and distance) looking at it; ChangeCameraFixed (the game calls it when a police chase is lost)
// stops it where it is, still looking at the car. The player's car is the RCC_CarControllerV3 without
// AIController; the rig finds it itself.
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
    RCC_CarControllerV3 mTarget;
    float mHeight = 2.5f, mDistance = 6f;
    bool mFixed;

    /// <summary>Switches to a fixed view: the rig stays where it is and only turns to the car.</summary>
    public void ChangeCameraFixed()
    {
        mFixed = true;
    }

    internal void Use(RCC_CameraConfig config)
    {
        mHeight = config.height;
        mDistance = config.distance;
    }

    void LateUpdate()
    {
        if (mTarget == null || mTarget.AIController) FindTarget();
        if (mTarget == null) return;
        Transform car = mTarget.transform;
        if (!mFixed)
        {
            Vector3 back = -car.forward;
            back.y = 0f;
            back = back.sqrMagnitude > 1e-6f ? back.normalized : Vector3.back;
            transform.position = car.position + back * mDistance + Vector3.up * mHeight;
        }
        transform.LookAt(car.position);
    }

    void FindTarget()
    {
        mTarget = null;
        foreach (RCC_CarControllerV3 car in FindObjectsOfType<RCC_CarControllerV3>())
            if (!car.AIController)
            {
                mTarget = car;
                RCC_CameraConfig config = car.GetComponent<RCC_CameraConfig>();
                if (config != null) Use(config);
                return;
            }
    }
}
