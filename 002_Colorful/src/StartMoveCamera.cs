/*
 * Plays an intro camera move through a list of points before handing over to RCC_Camera. For each
 * point the camera jumps to targetFrom, and Update eases it toward targetTo at that point's speed.
 * After the point's delay, Delay moves on to the next point. After the last point, it restores the
 * local pose saved in Start, unparents this object, enables RCC_Camera and disables itself.
 */
using UnityEngine;
using System.Collections;

public class StartMoveCamera : MonoBehaviour
{
    public Transform cam;

    public CameraPoint[] points;

    int currentPoint;

    Vector3 defPos;
    Quaternion defRot;

	void Start ()
    {
        defPos = cam.localPosition;
        defRot = cam.localRotation;

        // Only the first point takes its targets from the scene objects named CameraFrom and
        // CameraTo. Later points need theirs set in the inspector.
        points[currentPoint].targetFrom = GameObject.Find("CameraFrom").transform;
        points[currentPoint].targetTo = GameObject.Find("CameraTo").transform;

        transform.SetParent(points[currentPoint].targetFrom);
        cam.position = points[currentPoint].targetFrom.position;
        cam.rotation = points[currentPoint].targetFrom.rotation;

        StartCoroutine(Delay(points[currentPoint].delay));
	}

    void Update()
    {
        // Lerp by speed * deltaTime eases toward the target rather than reaching it: speed 1 at 60
        // fps closes about 1.7% of the gap per frame.
        cam.position = Vector3.Lerp(cam.position, points[currentPoint].targetTo.position, points[currentPoint].speed * Time.deltaTime);
        cam.rotation = Quaternion.Lerp(cam.rotation, points[currentPoint].targetTo.rotation, points[currentPoint].speed * Time.deltaTime);

    }

    void OnDestroy()
    {
        defPos = cam.localPosition;
        defRot = cam.localRotation;

        StopAllCoroutines();
    }

    IEnumerator Delay(float delay)
    {
        yield return new WaitForSeconds(delay);

        if(currentPoint == points.Length - 1)
        {
            cam.localPosition = defPos;
            cam.localRotation = defRot;

            StopAllCoroutines();

            transform.SetParent(null);
            GetComponent<RCC_Camera>().enabled = true;
            enabled = false;
        }
        else
        {
            currentPoint++;
            cam.position = points[currentPoint].targetFrom.position;
            cam.rotation = points[currentPoint].targetFrom.rotation;

            StartCoroutine(Delay(points[currentPoint].delay));
        }
    }

    [System.Serializable]
    public class CameraPoint
    {
        public Transform targetFrom;
        public Transform targetTo;

        public float speed = 1;

        public float delay = 1;
    }
}
