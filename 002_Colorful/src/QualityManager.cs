/*
 * Keeps three graphics quality presets and the chosen level in a serializable object reached
 * through the static Instance. QualityManagerMono survives scene loads, installs its inspector
 * copy as Instance and then asks SaveLoadData to load saved quality. When the stored version
 * differs from the app version, the preset table is taken from the inspector copy, the version is
 * updated and the data is saved. Each level setter raises onChangeQuality so scene objects can
 * toggle themselves, and then saves.
 */
using UnityEngine;
using System;

public class QualityManagerMono : MonoBehaviour
{

    public QualityManager init;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);

        QualityManager.Instance = init;
        SaveLoadData.LoadQuality();

        // The check runs after loading, so it compares whatever Instance now holds. A mismatch
        // replaces only the preset table and keeps the chosen level and the post-effect flags.
        if (Application.version != QualityManager.Instance.GetVersion())
        {
            ReplaceRaceParametrs();
        }
    }

    void ReplaceRaceParametrs()
    {
        QualityManager.Instance.levelsQuality = init.levelsQuality;
        QualityManager.Instance.SetVersion();
        SaveLoadData.SaveQuality();
    }
}

[Serializable]
public class QualityManager
{

    public static QualityManager Instance;

    /// <summary>
    /// Compared against Application.version at startup and overwritten with it by SetVersion.
    /// </summary>
    string version = "0.01";

    public enum LevelsQuality
    {
        Low,
        Medium,
        High
    }

    [Serializable]
    public class QualityStep
    {

        public bool trafficInsideGlass;
        public float LODMultiplier;
        public bool lightsOnLevel;
        public bool rain;
        public bool unlitTraffic;
        public bool postEffects;
    }

    public LevelsQuality currentLevelQuality = LevelsQuality.Medium;
    /// <summary>
    /// Set once post-effect tuning has been saved. While it is true, QualtyPostEffects skips its
    /// FPS probes.
    /// </summary>
    public bool SetPostFX;
    /// <summary>
    /// Indexed by LevelsQuality: Low is 0, Medium is 1 and High is 2.
    /// </summary>
    public QualityStep[] levelsQuality = new QualityStep[3];
    /// <summary>
    /// The three FX flags hold the post-effect choice written by the FPS tuning in
    /// QualtyPostEffects.
    /// </summary>
    [HideInInspector]
    public bool FXbloom = false;
    [HideInInspector]
    public bool FXbloor = false;
    [HideInInspector]
    public bool FXrealtimeReflections = true;
    public void SetPostFXToDevice()
    {
        SetPostFX = true;
        Debug.Log("Set high quality");
        SaveLoadData.SaveQuality();
    }

    public string GetVersion()
    {
        return version;
    }

    public void SetVersion()
    {
        version = Application.version;
    }

    public QualityStep GetCurrentQualityStep()
    {
        // The enum cast gives the preset index, so Medium reads element 1.
        return levelsQuality[(int)currentLevelQuality];
    }

    public delegate void OnChangeQuality();

    public static event OnChangeQuality onChangeQuality;


    public void SetLevelQualityHigh()
    {
        currentLevelQuality = LevelsQuality.High;
        // The event is null when nothing has subscribed, so it is checked before it is invoked.
        if (onChangeQuality != null)
        {
            onChangeQuality();
        }
        SaveLoadData.SaveQuality();
    }

    public void SetLevelQualityMedium()
    {
        currentLevelQuality = LevelsQuality.Medium;
        if (onChangeQuality != null)
        {
            onChangeQuality();
        }
        SaveLoadData.SaveQuality();
    }

    public void SetLevelQualityLow()
    {
        currentLevelQuality = LevelsQuality.Low;
        if (onChangeQuality != null)
        {
            onChangeQuality();
        }
        SaveLoadData.SaveQuality();
    }

    public void NullDelegate()
    {
        // Removes every subscriber of the static event at once.
        onChangeQuality = null;
    }
}
