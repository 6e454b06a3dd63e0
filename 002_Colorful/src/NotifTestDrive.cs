/*
 * When the device is online and no test drive has been finished, shows the large test-drive offer
 * once and the small offer after that. A completed rewarded ad marks the test drive done, stores
 * TestDrive as the level to load and switches to the loading scene.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;

public class NotifTestDrive : MonoBehaviour
{

    public GameObject notifTestDriveBig;
    public GameObject notifTestDrive;


    void Start()
    {
       
        if (InternetConnection.Instance.isConnect && !PlayerPrefs.HasKey("CompleteTestDrive"))
        {
            if (PlayerPrefs.HasKey("OpenApplication"))
            {
                // Once OpenApplication exists, the shown flag is forced, so only the small offer
                // can appear.
                PlayerPrefs.SetInt("TestDriveShowBig", 1);
            }
            if (PlayerPrefs.HasKey("TestDriveShowBig"))
            {
                notifTestDrive.SetActive(true);
            }
            else
            {
                notifTestDriveBig.SetActive(true);
                // Setting the flag here means the large offer appears at most once.
                PlayerPrefs.SetInt("TestDriveShowBig", 1);
                AnalyticsManager.Instance.BasicEvent("Proposition testdrive");
            }
        }
    }


    public void GetTestDrive()
    {
        UnityAds.onCompleteAd += LoadTestDrive;
        UnityAds.Instance.ShowRewardedAd();
    }

    void AnaliticsEvent()
    {
        AnalyticsManager.Instance.BasicEvent("Video ads(free testdrive)", "Video ads");
    }

    void LoadTestDrive()
    {
        AnaliticsEvent();
        // CompleteTestDrive blocks both offers in every later Start.
        PlayerPrefs.SetInt("CompleteTestDrive", 1);
        // The target level travels through PlayerPrefs, because the loading scene is loaded next.
        PlayerPrefs.SetString("LoadLevelName", "TestDrive");
        Application.LoadLevel("LoadingScene");
    }

}
