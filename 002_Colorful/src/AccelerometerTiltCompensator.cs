/*
 * Rolls the camera against the device's sideways tilt, easing toward the target each frame and
 * keeping the camera's current pitch and yaw.
 */
using UnityEngine;

public class AccelerometerTiltCompensator : MonoBehaviour
{
	private Camera currentCam;
	private float zRotationAngle;
	
	public float zSpeed = 3.0f;

	void Start()
	{
		currentCam = GetComponent<Camera>();
	}
	
	void LateUpdate()
	{
		float inputAccelX = Mathf.Clamp(Input.acceleration.x, -0.5f, 0.5f);
		
		// Tilt is clamped to ±0.5, so the target roll stays within ±20°; a tilt of 0.3 gives -12°.
		zRotationAngle = Mathf.LerpAngle(zRotationAngle, -inputAccelX * 40.0f, Time.deltaTime * zSpeed);
		currentCam.transform.rotation = Quaternion.Euler(currentCam.transform.rotation.eulerAngles.x, currentCam.transform.rotation.eulerAngles.y, zRotationAngle);
	}
}
