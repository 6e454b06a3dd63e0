/*
 * Copies the settings' sound volume to the attached AudioSource every frame.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class VolumeSettings : MonoBehaviour {
    void Update() {
        GetComponent<AudioSource>().volume = SettingsManager.Instance.soundVolume;
    }
}
