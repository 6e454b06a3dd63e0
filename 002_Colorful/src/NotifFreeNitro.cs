/*
 * Shows a free-nitro offer when the device is online, the player holds fewer than three nitro, and
 * enough time has passed since a stored timestamp. A completed rewarded ad grants two nitro, hides
 * the offer and logs an analytics event. The wait is 120 seconds until the first ad is completed
 * and 300 seconds after that.
 */
using UnityEngine;
using UnityEngine.UI;

public class NotifFreeNitro : MonoBehaviour
{

    public Text countNitroText;
    public GameObject notifFreeNitro;
    int countNitro = 2;
    float timeDelay = 120;

    void Start()
    {
        if (PlayerPrefs.HasKey("FirstShowFreeNitro"))
        {
            // FirstShowFreeNitro is written only by AnaliticsEvent, so only starts after the first
            // completed ad use the 5 × 60 second delay.
            timeDelay = 5 * 60;
        }

        if (!PlayerPrefs.HasKey("TimeShowFreeNitro"))
        {
            PlayerPrefs.SetFloat("TimeShowFreeNitro", Time.time);
        }
        if (InternetConnection.Instance.isConnect && GamePurchaseManager.Instance.GetNitro() < 3 &&
            Time.time - PlayerPrefs.GetFloat("TimeShowFreeNitro") >= timeDelay)
        {
            notifFreeNitro.SetActive(true);
            // Deleting the stamp lets the next Start store a fresh one, which restarts the wait.
            PlayerPrefs.DeleteKey("TimeShowFreeNitro");
        }

    }

    public void InvokeAds()
    {
        // Both handlers are attached to the completion event before the ad is requested.
        UnityAds.onCompleteAd += GetNitro;
        UnityAds.onCompleteAd += AnaliticsEvent;
        UnityAds.Instance.ShowRewardedAd();
    }

    void AnaliticsEvent()
    {
        if (!PlayerPrefs.HasKey("FirstShowFreeNitro"))
        {
            PlayerPrefs.SetFloat("FirstShowFreeNitro", 1);
            AnalyticsManager.Instance.BasicEvent("Video ads(free nitro) 2 min", "Video ads");
        }
        else
        {
            AnalyticsManager.Instance.BasicEvent("Video ads(free nitro) 5 min", "Video ads");
        }
    }

    void GetNitro()
    {
        GamePurchaseManager.Instance.AddNitro(countNitro);
        notifFreeNitro.SetActive(false);
    }
}
