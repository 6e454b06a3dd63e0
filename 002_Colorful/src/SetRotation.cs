using UnityEngine;

public class SetRotation : MonoBehaviour
{
    public int angle = 30;
    public int speed = 2;

	void Update ()
    {
        // Create a quaternion for a continuously increasing Y rotation.
        Quaternion r = Quaternion.Euler(0, Time.time * speed, 0);

        // Create a composite transform matrix
        Matrix4x4 m = new Matrix4x4();
        m.SetTRS(Vector3.zero, r, new Vector3(1, 1, 1));

        // Set the _Rotation parameter to the composite matrix.
        GetComponent<Renderer>().material.SetMatrix("_Rotation", m);
    }
}
