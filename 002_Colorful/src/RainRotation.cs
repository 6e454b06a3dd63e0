/*
 * Places the rain effect between its starting local pose and the highSpeedTransform pose according
 * to player speed.
 */
using UnityEngine;

public class RainRotation : MonoBehaviour
{
    public Transform highSpeedTransform;

    Vector3 defLocalPos;
    Quaternion defLocalRot;

    RCC_CarControllerV3 player;

    void Start ()
    {
        defLocalPos = transform.localPosition;
        defLocalRot = transform.localRotation;

        player = GameManager.Instance.player;
    }
	
	void Update ()
    {
        // The blend is (speed - 40) / 110 clamped to 0..1. A speed of 40 or less gives 0, 95 gives
        // 0.5, and 150 or more gives 1.
        transform.localPosition = Vector3.Lerp(defLocalPos, highSpeedTransform.localPosition, Mathf.Clamp01((player.speed - 40) / 110));
        transform.localRotation = Quaternion.Lerp(defLocalRot, highSpeedTransform.localRotation, Mathf.Clamp01((player.speed - 40) / 110));
    }
}
