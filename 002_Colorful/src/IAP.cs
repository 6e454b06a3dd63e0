/*
 * Shows the localized price of one store product in a Text and starts its purchase. Awake writes a
 * placeholder and connects the billing client if needed. Once connected, OnEnable fills in the
 * price and reads it once more a second later. MakePurchase either grants an owned product at once
 * or buys it. Both paths deliver the reward by sending a message named after the product ID to the
 * IAPGetItems object.
 */
using UnityEngine;
using System.Collections;
using UnionAssets.FLE;
using UnityEngine.UI;

public class IAP : MonoBehaviour {

    public Text priceText;
    public string productID;
    public UnityEngine.Events.UnityEvent onPurchaseFaild;

    private void Awake()
    {
        // IAPSumPrice checks for this exact placeholder to tell that prices are not loaded yet.
        priceText.text = "load price";

        if (!UM_InAppPurchaseManager.Client.IsConnected)
        {
            UM_InAppPurchaseManager.Client.OnServiceConnected += OnBillingConnectFinishedAction;
            UM_InAppPurchaseManager.Client.Connect();
        }
    }

    private void OnBillingConnectFinishedAction(UM_BillingConnectionResult result)
    {
        // Unsubscribes first so the handler runs once per Connect request.
        UM_InAppPurchaseManager.Client.OnServiceConnected -= OnBillingConnectFinishedAction;
        if (result.isSuccess)
        {
            OnEnable();
        }
    }

    private void OnEnable()
    {
        if (!priceText)
        {
            priceText = GetComponent<Text>();
        }
        if (priceText)
        {
            priceText.text = UM_InAppPurchaseManager.GetProductById(productID).LocalizedPrice;
            StartCoroutine(RepeatPriceText());
        }
    }

    IEnumerator RepeatPriceText()
    {
        // Reads the price once more, one second later, and does not repeat after that.
        yield return new WaitForSeconds(1);
        if (priceText)
        {
            priceText.text = UM_InAppPurchaseManager.GetProductById(productID).LocalizedPrice;
        }
    }

    public void MakePurchase()
    {
        if (!UM_InAppPurchaseManager.Client.IsProductPurchased(productID))
        {
            UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
            UM_InAppPurchaseManager.Instance.Purchase(productID);
        }
        else
        {
            // The product is already owned, so the reward is granted again without a store call.
            IAPGetItems items = FindObjectOfType(typeof(IAPGetItems)) as IAPGetItems;
            items.gameObject.SendMessage(productID);
            Debug.Log("Product " + productID + " is purchase and restore");
        }
    }

    void OnPurchaseFlowFinishedAction(UM_PurchaseResult result)
    {
        // Unsubscribed on both success and failure, so each MakePurchase call handles exactly one
        // result.
        UM_InAppPurchaseManager.Client.OnPurchaseFinished -= OnPurchaseFlowFinishedAction;

        if (result.isSuccess)
        {
            IAPGetItems items = FindObjectOfType(typeof(IAPGetItems)) as IAPGetItems;
            items.gameObject.SendMessage(result.product.id);
            AnalyticsManager.Instance.BuyIAPItem(result.product.id);
            Debug.Log("Product " + result.product.id + " purchase Success");
        }
        else
        {
            onPurchaseFaild.Invoke();
            Debug.Log("Product " + result.product.id + " purchase Failed");
        }
    }
}
