using UnityEngine;

public class InitPush : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
        SA.Common.Pattern.Singleton<GoogleCloudMessageService>.Instance.Init();
    }
	
	
}
