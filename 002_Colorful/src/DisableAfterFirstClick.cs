/*
 * On enable, plays the ScaleUI exit animation until Disable stores the OpenVIP key in PlayerPrefs.
 */
using UnityEngine;

public class DisableAfterFirstClick : MonoBehaviour
{
    private void OnEnable()
    {
        if (!PlayerPrefs.HasKey("OpenVIP"))
        {
            GetComponent<ScaleUI>().EnableOut();
        }
    }
    public void Disable()
    {
        PlayerPrefs.SetInt("OpenVIP", 1);
    }
}
