/*
 * Keeps this object under its parent in x and z while holding the world height and x rotation
 * captured when tracking starts. Tracking starts 2.5 seconds after Awake, or at once for an object
 * named Trampline after its local z is set to 1.
 */
using UnityEngine;

public class ShadowParalell : MonoBehaviour
{
    float defPosY;
    Quaternion rot;
    Vector3 defLocalPos;

    float startTime;
    bool enable;
    float delaySave = 2.5f;

    void Awake()
    {
        startTime = Time.time;

        if (transform.name == "Trampline")
        {
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 1);

            StartEnable();
            return;
        }
    }

    void Update ()
    {
        if (Time.time - startTime > delaySave && !enable)
        {
            StartEnable();
        }
        else if (enable)
        {
            transform.position = new Vector3(transform.parent.position.x, defPosY, transform.parent.position.z);
            transform.rotation = Quaternion.Euler(rot.eulerAngles.x, transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z);

            // Because x and z match the parent, this distance is only the height gap, so the
            // object hides once the parent is more than 10 units above or below it.
            if (Vector3.Distance(transform.parent.position, transform.position) > 10)
                gameObject.SetActive(false);
        }
    }

    void StartEnable()
    {
        rot = transform.rotation;
        defPosY = transform.position.y;

        defLocalPos = transform.localPosition;

        enable = true;
    }
}
