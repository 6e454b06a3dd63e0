/*
 * Installs the inspector-set purchase data as the instance and keeps this object across scenes. It
 * then lets saved data replace that instance.
 */
using UnityEngine;

public class GamePurchaseManagerMono : MonoBehaviour
{
    public GamePurchaseManager initPurchaseManager;
    private void Awake()
    {
        GamePurchaseManager.Instance = initPurchaseManager;
        DontDestroyOnLoad(this.gameObject);
        SaveLoadData.LoadPurchaser();
    }
    private void OnApplicationQuit()
    {
    }
}
