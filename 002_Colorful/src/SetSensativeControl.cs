/*
 * Copies slider values into RCC_Settings: sens sets button sensitivity and gravity sets gyro
 * sensitivity.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetSensativeControl : MonoBehaviour
{
    public Slider sens, gravity;

    public void SetSensative()
    {
        RCC_Settings.Instance.UIButtonSensitivity = sens.value;
    }

    public void SetGravity()
    {
        RCC_Settings.Instance.gyroSensitivity = gravity.value;
    }
}
