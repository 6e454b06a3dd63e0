using UnityEngine;

/// <summary>
/// The cockpit view under the player car. interier is the cockpit; ChangeCamera, which pause sends
/// to the rig's first child (a RCCWheelCamera too), switches between it and the chase view.
/// </summary>
public class RCCWheelCamera : MonoBehaviour
{
    public GameObject interier;

    public void ChangeCamera()
    {
        interier.SetActive(!interier.activeSelf);
        GameManager.Instance.firstView = interier.activeSelf;
    }
}
