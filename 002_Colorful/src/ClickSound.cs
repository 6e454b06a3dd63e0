/*
 * Persistent sound player for UI clicks; each play first reads the current sound volume from
 * settings.
 */
using UnityEngine;

public class ClickSound : MonoBehaviour
{

    public static ClickSound Instance;
    public AudioSource source;
    public AudioClip sound;

    void Awake()
    {
        Instance = this.gameObject.GetComponent<ClickSound>();
        DontDestroyOnLoad(gameObject);
    }

    public void PlaySound()
    {
        source.volume = SettingsManager.Instance.soundVolume;
        source.PlayOneShot(sound);
    }


}
