// Stand-in for the Unity Ads package (not its code): there is no ad network here. Ads are supported, and
// ready once initialised while the device is online; Show then plays no video and reports ShowResult.Finished
// to the caller's callback at once, so that what a watched video gives can be run (not ready, it reports
// Failed). Each call is written to the log.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        static bool sInitialized;

        public static bool isSupported { get { return true; } }

        public static void Initialize(string gameId, bool testMode)
        {
            Debug.Log("Ads: initialize game " + gameId + (testMode ? " (test mode)" : ""));
            sInitialized = true;
        }

        public static bool IsReady(string placementId)
        {
            return sInitialized && Application.internetReachability != NetworkReachability.NotReachable;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = IsReady(placementId) ? ShowResult.Finished : ShowResult.Failed;
            Debug.Log("Ads: show " + placementId + ": " + (result == ShowResult.Finished ? "no video, reported as watched to the end" : "not ready"));
            options?.resultCallback?.Invoke(result);
        }
    }
}
