/*
 * Lazily created singleton that lasts across scenes and reports whether Unity sees any network
 * reachability.
 */
using UnityEngine;

public class InternetConnection : MonoBehaviour
{
    private static InternetConnection instance;

    // Singleton
    public static InternetConnection Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject icObject = new GameObject("InternetConnection");
                instance = icObject.AddComponent<InternetConnection>();
                DontDestroyOnLoad(icObject);
            }

            return instance;
        }
    }

    public bool isConnect
    {
        get
        {
            // Any state other than NotReachable counts as connected. It reflects the available
            // network type, not whether a request would succeed.
            return Application.internetReachability == NetworkReachability.NotReachable ? false : true;
        }
    }

    public InternetConnection()
    {
        if (instance != null)
        {
            return;
        }

        instance = this;
    }
}
