/*
 * Listens for the purchase manager's not-enough event and picks a notice by the shortfall. A
 * shortfall of up to 300 offers a rewarded ad and a larger one offers a purchase. A completed ad
 * logs analytics, awards 300 cash and closes the ad notice.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class NotifNotEnough : MonoBehaviour
{
    public GameObject notifAds;
    public GameObject notifIAP;
    int maxGetCash = 300;

    void Start()
    {

        GamePurchaseManager.onNotEnough += ShowNotif;
    }

    void ShowNotif(int deltaPrice)
    {
        // A shortfall of 300 shows the ad notice, and 301 shows the purchase notice.
        if (deltaPrice <= maxGetCash)
        {
            notifAds.SetActive(true);
        }
        else
        {
            notifIAP.SetActive(true);
        }
    }



    void OnDestroy()
    {
        // Unsubscribing keeps the static event from calling into a destroyed component.
        GamePurchaseManager.onNotEnough -= ShowNotif;
    }


    public void InvokeAds()
    {
        UnityAds.onCompleteAd += GetCash;
        UnityAds.Instance.ShowRewardedAd();
    }

    void AnaliticsEvent()
    {
        AnalyticsManager.Instance.BasicEvent("Video ads(free cash)", "Video ads");
    }

    void GetCash()
    {
        AnaliticsEvent();
        GamePurchaseManager.Instance.GetPrize(maxGetCash);
        notifAds.SetActive(false);
    }
}
