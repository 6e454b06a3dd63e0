// Stand-in for the Realistic Car Controller asset (not its code): a car's own camera distances, which the
// game reads and may change (TraceJumpTruck). RCC_Camera takes them from the car it follows, and again
// whenever SetCameraSettings is called.
using UnityEngine;

public class RCC_CameraConfig : MonoBehaviour
{
    /// <summary>How high above the car the chase view sits, in metres.</summary>
    public float height = 2.5f;
    /// <summary>How far behind the car the chase view sits, in metres.</summary>
    public float distance = 6f;

    /// <summary>Hands this car's height and distance to the scene's RCC_Camera.</summary>
    public void SetCameraSettings()
    {
        var camera = FindObjectOfType<RCC_Camera>();
        if (camera != null) camera.Use(this);
    }
}
