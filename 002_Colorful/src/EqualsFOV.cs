/*
 * Copies one camera's field of view to another every frame.
 */
using UnityEngine;

public class EqualsFOV : MonoBehaviour {

	public Camera originalCam;
	public Camera copyCamera;

	void Update ()
	{
		copyCamera.fieldOfView = originalCam.fieldOfView;
	}
}
