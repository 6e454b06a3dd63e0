// Stand-in for Stan's Assets' Ultimate Mobile in-app billing (not its code). There is no store here: the
// client answers unpaid. It connects, knows every product that the game's scripts name (with a price),
// reports nothing as purchased, answers every purchase with a failed result and restores nothing, writing
// each request to the log. It has no switch to paid: a test that needs a paid store hands in a subclass of
// UM_InAppClient through UM_InAppPurchaseManager.Client (its members are virtual, and FinishPurchase raises
// OnPurchaseFinished for it).
using System;
using System.Collections.Generic;
using SA.Common.Pattern;
using UnityEngine;

public class UM_InAppPurchaseManager : Singleton<UM_InAppPurchaseManager>
{
    /// <summary>The store the game talks to; the unpaid stand-in unless a test hands in its own.</summary>
    public static UM_InAppClient Client { get; set; } = new UM_InAppClient();

    /// <summary>The same manager as Instance (the game's scripts use both names).</summary>
    public static UM_InAppPurchaseManager instance { get { return Instance; } }

    public static UM_InAppProduct GetProductById(string id) { return Client.GetProductById(id); }

    public void Purchase(string productId) { Client.Purchase(productId); }

    public void RestorePurchases() { Client.RestorePurchases(); }
}

public class UM_InAppClient
{
    // The product ids the game's scripts name (UIChangeCar, and IAPGetItems' handlers), with store prices.
    static readonly Dictionary<string, string> sPrices = new Dictionary<string, string>
    {
        { "IAP_nitro_1", "$ 0.99" }, { "IAP_nitro_2", "$ 1.99" }, { "IAP_nitro_3", "$ 4.99" }, { "IAP_nitro_4", "$ 3.99" },
        { "IAP_cash_1", "$ 0.99" }, { "IAP_cash_2", "$ 2.99" }, { "IAP_cash_3", "$ 4.99" }, { "IAP_cash_4", "$ 19.99" },
        { "IAP_class_a", "$ 1.99" }, { "IAP_class_b", "$ 2.99" }, { "IAP_class_c", "$ 3.99" }, { "IAP_class_d", "$ 4.99" },
        { "IAP_class_vip", "$ 9.99" }, { "IAP_all_cars", "$ 19.99" },
    };

    public event Action<UM_BillingConnectionResult> OnServiceConnected;
    public event Action<UM_PurchaseResult> OnPurchaseFinished;

    public virtual bool IsConnected { get; protected set; }

    /// <summary>Connects at once and reports success.</summary>
    public virtual void Connect()
    {
        Debug.Log("Billing: connect");
        IsConnected = true;
        OnServiceConnected?.Invoke(new UM_BillingConnectionResult(true));
    }

    /// <summary>A known product with its price; an unknown id is an error in the log and gets no price.</summary>
    public virtual UM_InAppProduct GetProductById(string id)
    {
        if (id != null && sPrices.TryGetValue(id, out string price)) return new UM_InAppProduct(id, price);
        Debug.LogError("Billing: no product " + id);
        return new UM_InAppProduct(id, "");
    }

    public virtual bool IsProductPurchased(string id) { return false; }

    /// <summary>Unpaid: every purchase fails.</summary>
    public virtual void Purchase(string id)
    {
        Debug.Log("Billing: purchase " + id + " failed (unpaid store)");
        FinishPurchase(new UM_PurchaseResult(false, GetProductById(id)));
    }

    public virtual void RestorePurchases()
    {
        Debug.Log("Billing: restore purchases: nothing to restore");
    }

    protected void FinishPurchase(UM_PurchaseResult result)
    {
        OnPurchaseFinished?.Invoke(result);
    }
}

public class UM_InAppProduct
{
    public UM_InAppProduct(string id, string localizedPrice) { this.id = id; LocalizedPrice = localizedPrice; }
    public string id { get; }
    public string LocalizedPrice { get; }
}

public class UM_BillingConnectionResult
{
    public UM_BillingConnectionResult(bool isSuccess) { this.isSuccess = isSuccess; }
    public bool isSuccess { get; }
}

public class UM_PurchaseResult
{
    public UM_PurchaseResult(bool isSuccess, UM_InAppProduct product) { this.isSuccess = isSuccess; this.product = product; }
    public bool isSuccess { get; }
    public UM_InAppProduct product { get; }
}
