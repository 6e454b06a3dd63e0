// Stand-in for Stan's Assets' Google Cloud Messaging (push) service (not its code): there is no push
// service here, so Init is written to the log.
using UnityEngine;

public class GoogleCloudMessageService : MonoBehaviour
{
    public void Init()
    {
        Debug.Log("Push notifications: init");
    }
}
