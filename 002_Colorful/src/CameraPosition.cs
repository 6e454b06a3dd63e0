/*
 * Each frame eases this transform's position and rotation toward the points entry chosen by
 * ChangePoint, closing speed times deltaTime of the remaining gap.
 */
using UnityEngine;

public class CameraPosition : MonoBehaviour
{
    public Transform[] points;
    public int currentPoint = 0;
    public float speed = 10f;
    void Update()
    {
        transform.position = Vector3.Slerp(transform.position, points[currentPoint].position, Time.deltaTime * speed);
        transform.rotation = Quaternion.Slerp(transform.rotation, points[currentPoint].rotation, Time.deltaTime * speed);
    }

    public void ChangePoint (int value)
        {
        currentPoint = value;
        }
}
