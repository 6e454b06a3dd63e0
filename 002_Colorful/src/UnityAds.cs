using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Ad helper; the first component to be constructed becomes the shared instance, and later ones
/// leave it unchanged.
/// </summary>
public class UnityAds : MonoBehaviour {
    private static UnityAds instance;
    private string gameId;

    public // Use this for initialization
    UnityAds() {
        if (instance != null) {
            return;
        }

        instance = this;
    }

    public static UnityAds Instance {
        get {
            // Created on first access if none exists, and kept across scene loads.
            if (instance == null) {
                GameObject gameObject = new GameObject("UnityAds");
                instance = gameObject.AddComponent<UnityAds>();
                DontDestroyOnLoad(gameObject);
            }

            return instance;
        }
    }

    void CheckID() {
        gameId = "YOUR_GAME_ID";
    }

    void Awake() {
        Init();
    }

    public void Init() {
        CheckID();
        if (Advertisement.isSupported) {
            Advertisement.Initialize(gameId, false);
        }
    }

    public delegate void OnCompleteAd();
    public static event OnCompleteAd onCompleteAd;
    /// <summary>
    /// If the rewarded placement is not ready yet, no ad shows and no callback fires; the listeners
    /// are dropped as after a result.
    /// </summary>
    public void ShowRewardedAd() {
        // Init runs again before every show, not only in Awake.
        Init();
        Debug.Log("Open ad func");
        if (Advertisement.IsReady("rewardedVideo")) {
            var options = new ShowOptions {
                resultCallback = HandleShowResult
            };
            Advertisement.Show("rewardedVideo", options);
            Debug.Log("Show ad");
        } else {
            onCompleteAd = null;
        }

    }

    private void HandleShowResult(ShowResult result) {
        switch (result) {
            // The reward callback fires only when the ad was watched to the end.
            case ShowResult.Finished:
                onCompleteAd();
                Debug.Log("The ad was successfully shown.");
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
        // Cleared after every result (and when no ad is ready), so listeners must subscribe again
        // before each ad.
        onCompleteAd = null;
    }
}
