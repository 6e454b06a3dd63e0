/*
 * Asks the purchase manager to restore earlier purchases, for use from a UI button.
 */
using UnityEngine;

public class IAPRestore : MonoBehaviour {

	public void RestorePurchase()
    {
        UM_InAppPurchaseManager.instance.RestorePurchases();
    }
}
