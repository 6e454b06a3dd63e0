/*
 * Serializable user settings. units stores a Unit value as an int, and constructing any instance
 * makes it the shared Instance.
 */
using UnityEngine;

[System.Serializable]
public class SettingsManager
{
    public enum Unit { Metric, Imperial }

    public static SettingsManager Instance;
    public string languageCode;
    public int controls;
    public int units;
    public float musicVolume =1;
    public float soundVolume =1;

    public SettingsManager()
    {

        Instance = this;
    }
}
