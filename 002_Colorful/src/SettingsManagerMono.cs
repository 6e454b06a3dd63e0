/*
 * Installs the inspector settings, keeps them across scenes, and loads saved ones. On a first run
 * only, it queries the Android locale, switches to imperial units for US or GB, and saves.
 */
using UnityEngine;
using SA.Common.Pattern;

public class SettingsManagerMono : MonoBehaviour
{
    public SettingsManager initCarManager;
    private void Awake()
    {
        SettingsManager.Instance = initCarManager;
        DontDestroyOnLoad(this.gameObject);
        if (!SaveLoadData.LoadSettings())
        {
            AndroidNativeUtility.LocaleInfoLoaded += LocaleInfoLoaded;
            Singleton<AndroidNativeUtility>.Instance.LoadLocaleInfo();
        }
    }
    private void LocaleInfoLoaded(AN_Locale locale)
    {
        if (locale.CountryCode == "US" || locale.CountryCode == "GB")
        {
            SettingsManager.Instance.units = (int)SettingsManager.Unit.Imperial;
        }
        SaveLoadData.SaveSettings();
        // Unsubscribes so the locale handler runs only once.
        AndroidNativeUtility.LocaleInfoLoaded -= LocaleInfoLoaded;
    }
}
