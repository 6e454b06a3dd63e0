/*
 * While enabled, eases the camera toward an offset pose around the player and its field of view
 * toward 60. It uses unscaled time, so the camera keeps moving when the time scale is zero.
 */
using UnityEngine;

public class PauseCamera : MonoBehaviour
{
    public Transform cam;

    Camera camFOV;

    public Vector3 posOffset;
    public Vector3 rotOffset;

    Vector3 defPos;
    Quaternion defRot;

    Transform player;

    public float speed = 1;

	void OnEnable ()
    {
        defPos = cam.position;
        defRot = cam.rotation;

        player = GameManager.Instance.player.transform;

        // cam needs at least two children, and the second one must hold the Camera.
        camFOV = cam.GetChild(1).GetComponent<Camera>();
    }
	
	void Update ()
    {
        cam.position = Vector3.Lerp(cam.position, player.position + posOffset, speed * Time.unscaledDeltaTime);
        cam.rotation = Quaternion.Lerp(cam.rotation, Quaternion.Euler(player.rotation.eulerAngles.x + rotOffset.x, player.rotation.eulerAngles.y + rotOffset.y, player.rotation.eulerAngles.z + rotOffset.z), speed * Time.unscaledDeltaTime);


        camFOV.fieldOfView = Mathf.Lerp(camFOV.fieldOfView, 60, speed * Time.unscaledDeltaTime);
    }
}
