// Stand-in for Stan's Assets' Android Native plugin (not its code): the device's locale, taken from the
// machine's current culture. The country code is the region's two-letter ISO code, as the device gives
// it ("US", and "GB" for the United Kingdom). A culture without a region (the invariant one) gives an
// empty code.
using System;
using System.Globalization;
using UnityEngine;

public class AndroidNativeUtility : MonoBehaviour
{
    public static event Action<AN_Locale> LocaleInfoLoaded;

    /// <summary>Reads the locale and raises LocaleInfoLoaded with it at once.</summary>
    public void LoadLocaleInfo()
    {
        var locale = new AN_Locale(CountryCode(CultureInfo.CurrentCulture));
        Debug.Log("Android Native: locale country code '" + locale.CountryCode + "'");
        LocaleInfoLoaded?.Invoke(locale);
    }

    static string CountryCode(CultureInfo culture)
    {
        if (culture.IsNeutralCulture || string.IsNullOrEmpty(culture.Name)) return "";
        string region;
        try { region = new RegionInfo(culture.Name).TwoLetterISORegionName; }
        catch (ArgumentException) { return ""; }
        return region;
    }
}

public class AN_Locale
{
    public AN_Locale(string countryCode) { CountryCode = countryCode; }
    public string CountryCode { get; }
}
