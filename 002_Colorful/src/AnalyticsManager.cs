/*
 * Sends gameplay and purchase events to both Unity Analytics and the Google Analytics client, and
 * keeps a running total of played time in PlayerPrefs under "TimeInGame". The first access to
 * Instance builds a persistent object. Awake starts tracking and seeds the total. OveralPlayedTime
 * and OnDestroy add the unscaled time since lastSaveTime to that total, and the purchase methods
 * attach it to their events.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections.Generic;
using SA.Analytics.Google;
using UnityEngine.Analytics;

public class AnalyticsManager : MonoBehaviour {
	static AnalyticsManager instance;
	/// <summary>
	/// Creates the holder object on first access and keeps it across scene loads, so later calls
	/// reach the same component.
	/// </summary>
	public static AnalyticsManager Instance {
		get {
			if (instance == null)
			{
				GameObject go = new GameObject("AnalyticsManager");
				instance = go.AddComponent<AnalyticsManager>();
				DontDestroyOnLoad(go);
			}
			return AnalyticsManager.instance;
		}
	}
	/// <summary>
	/// Unscaled time of the last addition to the stored total; it starts at 0, so the first
	/// addition counts from launch.
	/// </summary>
	private float lastSaveTime;
	public AnalyticsManager() {
		if (instance != null) {
			return;
		}
		
		instance = this;
	}
	void Awake() {
		Manager.StartTracking ();
		if (!PlayerPrefs.HasKey ("TimeInGame")) {
			PlayerPrefs.SetFloat("TimeInGame", 0);
		}
		Debug.Log ("Played Time: " + PlayerPrefs.GetFloat ("TimeInGame"));
	}
	void OnDestroy () {
		
		PlayerPrefs.SetFloat("TimeInGame", (PlayerPrefs.GetFloat("TimeInGame") + Time.unscaledTime - lastSaveTime));
	
	}
	public void CustomEvent (string nameEvent, Dictionary<string, object> dictionary)
	{
		Analytics.CustomEvent (nameEvent, dictionary);
	}
	
	
	public void BasicEvent (string nameEvent) {
		
		Analytics.CustomEvent(nameEvent);
		Manager.Client.SendEventHit ("basic", nameEvent, string.Empty, 300);
	}
	public void BasicEvent (string nameEvent, string categoryEvent) {
			
		Analytics.CustomEvent(nameEvent);
		Manager.Client.SendEventHit (categoryEvent, nameEvent, string.Empty, 300);
	
	}
	public void BuyItem (int idItem) {
		ItemsCatalog.GameItems itemsParams = ItemsCatalog.GetItemByID (idItem);
		Manager.Client.SendItemHit(""+GamePurchaseManager.Instance.boughtID.Count, itemsParams.nameItem,
		                           idItem + "", (float) itemsParams.priceItem, 1, itemsParams.category.ToString(), "cash");
		
		
		string nameEvent = "Purchase item in shop";
		Dictionary<string,object> values = new Dictionary<string, object>();
		values.Add ("ID item", idItem);
		values.Add ("Session time purchase", Time.time);
		values.Add ("Played time purchase", OveralPlayedTime());
		
		Analytics.CustomEvent (nameEvent, values);
	}
	public void BuyIAPItem (string sku) {
		
		Manager.Client.SendItemHit("IAP", sku,
		                           sku + "", 1f, 1, "IAP", "cash");
		
		
		string nameEvent = "Purchase in app item";
		Dictionary<string,object> values = new Dictionary<string, object>();
		values.Add ("ID item", sku);
		values.Add ("Session time purchase", Time.time);
		values.Add ("Played time purchase", OveralPlayedTime());
		
		Analytics.CustomEvent (nameEvent, values);
	}
	/// <summary>
	/// Each call moves lastSaveTime forward, so repeated calls never count the same seconds twice:
	/// stored 100, lastSaveTime 10 and unscaledTime 30 give 120, with lastSaveTime becoming 30.
	/// </summary>
	public float OveralPlayedTime () {
		PlayerPrefs.SetFloat("TimeInGame", (PlayerPrefs.GetFloat("TimeInGame") + Time.unscaledTime - lastSaveTime));
		lastSaveTime = Time.unscaledTime;
		return PlayerPrefs.GetFloat ("TimeInGame");
	}
}
