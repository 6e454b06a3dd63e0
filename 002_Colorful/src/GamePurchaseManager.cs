/*
 * Serializable wallet of cash, nitro and bought item ids. Each change raises its static event and
 * writes the whole object to disk through SaveLoadData.SavePurchaser. GamePurchaseManagerMono sets
 * Instance, and loading saved data may replace it.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GamePurchaseManager
{
    public delegate void OnNotEnough(int deltaPrice);
    public delegate void OnPurchase();
    public delegate void OnPurchaseNitro();

    public static GamePurchaseManager Instance;
    
    [SerializeField]
    private int nitro = 6;
    [SerializeField]
    private int cash = 3000;
    [SerializeField]
    public List<int> boughtID;

    public static event OnNotEnough onNotEnough;
    public static event OnPurchase onPurchase;
    public static event OnPurchaseNitro onPurchaseNitro;
    public int GetNitro ()
    {
        return nitro;
    }

    public void AddNitro (int value)
    {
        nitro += value;
        if (onPurchaseNitro != null) onPurchaseNitro();
        SaveLoadData.SavePurchaser();
    }
    public void UseNitro ()
    {
        // Has no lower bound. GameManager.UseJump checks GetNitro first.
        nitro--;
        if (onPurchaseNitro != null) onPurchaseNitro();
        SaveLoadData.SavePurchaser();
    }

    /// <summary>
    /// Linear scan of boughtID; an empty list returns false.
    /// </summary>
    public bool isBoughtID(int id)
    {
        if (boughtID.Count==0)
        {
            return false;
        }
        foreach(int i in boughtID)
        {
            if(i==id)
            {
                return true;
            }
        }
        return false;
    }
    public int GetCash()
    {
        return cash;
    }

    public bool MakePurchase (int idItem, int price)
    {
        
        // An id already in boughtID returns true without charging, so buying an owned item counts
        // as a success.
        if (isBoughtID(idItem))
        {
            Debug.Log("Purchase failed: this item was bought");
            return true;
        }
        // Cash must cover the price. With 3000 cash, a price of 3000 succeeds and leaves 0; a
        // price of 3500 fails and passes 500 to onNotEnough.
        if (cash - price >= 0)
        {
            cash -= price;
            if (onPurchase != null) onPurchase();
            boughtID.Add(idItem);
            Debug.Log("Make purchase id: " + idItem + " for " + price);
            AnalyticsManager.Instance.BuyItem(idItem);
            SaveLoadData.SavePurchaser();
            return true;
        }
        else
        {
            Debug.Log("Purchase failed: enough money");
            if (onNotEnough != null) onNotEnough(price - cash);
            return false;
        }
    }
    /// <summary>
    /// Charges without recording an id, so the same purchase can be repeated.
    /// </summary>
    public bool MakePurchase(int price)
    {
        if (cash - price >= 0)
        {
            cash -= price;
            if (onPurchase != null) onPurchase();
            Debug.Log("Make purchase for " + price);
            SaveLoadData.SavePurchaser();
            return true;
        }
        else
        {
            Debug.Log("Purchase failed: enough money");
            if (onNotEnough != null) onNotEnough(price - cash);
            return false;
        }
    }
    public void GetPrize(int prize)
    {
        cash += prize;
        // Prizes raise onPurchase too, so cash displays refresh on both gains and spends.
        if (onPurchase != null) onPurchase();
        Debug.Log("Get prize: " + prize);
        SaveLoadData.SavePurchaser();
    }
}
