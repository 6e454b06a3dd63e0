// Stand-in for the Firebase Analytics SDK as the game calls it (not its code): there is no Firebase here,
// so Init is written to the log.
public static class FirebaseAnalytics
{
    public static void Init()
    {
        UnityEngine.Debug.Log("Firebase Analytics: init");
    }
}
