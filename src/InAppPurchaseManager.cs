/*
 * Runs Google Play in-app billing and turns completed purchases into saved rewards. Start
 * initializes billing and subscribes handlers to the GoogleIABManager events. Five seconds later
 * it queries the inventory for every id in allSkus. The inventory result caches prices in
 * PlayerPrefs and consumes every owned purchase. A successful consume raises
 * consumePurchaseSucceededEvent, which applies the same per-index grants as
 * purchaseSucceededEvent. Menu's buy buttons start purchases by index into allSkus, so that
 * array's order ties each button to its reward.
 */
using UnityEngine;
using System.Collections.Generic;

public class InAppPurchaseManager : MonoBehaviour
{
	public static string pricesArrayKey = "pricesArrayKey";

	/// <summary>
	/// Order matters: index 0 is no-ads, 1 to 5 are cash packs of 2500, 5000, 10000, 15000 and
	/// 20000, 6 unlocks levels and 7 unlocks vehicles. Both grant methods and Menu.buy1 to buy8
	/// rely on this order.
	/// </summary>
	public static string[] allSkus = new string[] { "com.freegames.zombiesmash.noads",
		"com.freegames.zombiesmash.2500cash","com.freegames.zombiesmash.5000cash","com.freegames.zombiesmash.10000cash","com.freegames.zombiesmash.15000cash","com.freegames.zombiesmash.20000cash", "com.freegames.zombiesmash.unlockalllevels", "com.freegames.zombiesmash.unlockallvehicles"};

	public static List<GoogleSkuInfo> storeProducts;
	public static List<string> prices = new List<string> ();
	void Start ()
	{
		string[] prices_Temp = { "1", "2", "3" };
		// Overwrites the array under pricesArrayKey with three fixed entries on every start.
		PlayerPrefsX.SetStringArray (pricesArrayKey, prices_Temp);

		string publicKey = "your public key from the Android developer portal here";

		publicKey="YOUR_GOOGLE_PLAY_LICENSE_KEY";

		// Set android public key
		GoogleIAB.init(publicKey);



		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;

		// Delays the first inventory query by five seconds. Invoke finds the method by its name,
		// so renaming initQueryInventory silently stops the call.
		Invoke ("initQueryInventory",5.0f);
	}
	void initQueryInventory(){
		GoogleIAB.queryInventory (allSkus);
	}
	void billingSupportedEvent ()
	{
		Debug.Log ("Renlatia billingSupportedEvent");
	}


	void billingNotSupportedEvent (string error)
	{
		Debug.Log ("Renlatia billingNotSupportedEvent: " + error);
	}

	void purchaseSucceededEvent (GooglePurchase purchase)
	{
		Debug.Log ("Renlatia purchased Item=" + purchase.productId);

		// Grants go by position in allSkus. For example, buying index 3 with 1000 saved coins
		// leaves totalcoins at 11000.
		if (purchase.productId == allSkus[0])
		{
			//purchase one
			PlayerPrefs.SetString(gameConfigs.NoAdsDone,"true");
		}
		else if (purchase.productId == allSkus[1]) {
			PlayerPrefs.SetInt ("totalcoins", PlayerPrefs.GetInt ("totalcoins") + 2500);
		} else if (purchase.productId == allSkus[2]) {
			PlayerPrefs.SetInt ("totalcoins", PlayerPrefs.GetInt ("totalcoins") + 5000);
		} else if (purchase.productId == allSkus[3]) {
			PlayerPrefs.SetInt ("totalcoins", PlayerPrefs.GetInt ("totalcoins") + 10000);
		} else if (purchase.productId == allSkus[4]) {
			PlayerPrefs.SetInt ("totalcoins", PlayerPrefs.GetInt ("totalcoins") + 15000);
		} else if (purchase.productId == allSkus[5]) {
			PlayerPrefs.SetInt ("totalcoins", PlayerPrefs.GetInt ("totalcoins") + 20000);
		} else if (purchase.productId == allSkus[6]) {
			// Sets the unlocked count to 15 outright rather than adding to it, then has the level
			// selection screen refresh its locks. levelselection.instance must exist at that
			// moment.
			PlayerPrefs.SetInt ("LevelsUnlocked", 15);
			levelselection.instance.checkLevelLocks ();
		} else if (purchase.productId == allSkus[7]) {
			// Marks CarStatus1 through CarStatus5 as 1, then refreshes the car selection display.
			for (int i = 1; i <= 5; i++) {
				PlayerPrefs.SetInt ("CarStatus" + i, 1);
			}
			CarSelection.instance.UpdateTruck ();
		} else {
			// Ids not in allSkus are consumed straight away, so they can be bought again.
			GoogleIAB.consumeProduct(purchase.productId); // use for test products that need to be purchased multiple times
		}
	}

	void purchaseFailedEvent (string error, int response)
	{
		Debug.Log ("purchaseFailedEvent: " + error + ", response: " + response);
		// Re-queries the inventory after a failure, so an item the store already counts as owned
		// still goes through the consume-and-grant path.
		GoogleIAB.queryInventory(allSkus); //Check for owned items also on fail just to make sure
	}



	void queryInventoryFailedEvent (string error)
	{
	}
	void queryInventorySucceededEvent (List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		storeProducts = skus;
		// Check Products Owned - if found any of them -> Consume it..
		foreach(GooglePurchase purchase in purchases)
		{
			Debug.Log ("Renlatia found owned Item Warning..###" + purchase.productId);
			// Consuming each owned item makes it purchasable again and raises
			// consumePurchaseSucceededEvent, where the reward is applied.
			GoogleIAB.consumeProduct (purchase.productId);
		}
		// Check Prices - Save them local
		foreach(GoogleSkuInfo sku in skus)
		{
			// Save local cached prices
			PlayerPrefs.SetString(sku.productId, sku.price);
			Debug.Log ("-- Found items prices " + PlayerPrefs.GetString (sku.productId)+" " +sku.productId);
		}
	}

	/// <summary>
	/// Applies the same grants as purchaseSucceededEvent, keyed the same way by index into allSkus.
	/// Keep the two chains in step when adding a product.
	/// </summary>
	void consumePurchaseSucceededEvent (GooglePurchase purchase)
	{
		Debug.Log ("Renlatia purchased Item=" + purchase.productId);

		if (purchase.productId == allSkus[0])
		{
			//purchase one
			PlayerPrefs.SetString(gameConfigs.NoAdsDone,"true");
		}
		else if (purchase.productId == allSkus[1]) {
			PlayerPrefs.SetInt ("totalcoins", PlayerPrefs.GetInt ("totalcoins") + 2500);
		} else if (purchase.productId == allSkus[2]) {
			PlayerPrefs.SetInt ("totalcoins", PlayerPrefs.GetInt ("totalcoins") + 5000);
		} else if (purchase.productId == allSkus[3]) {
			PlayerPrefs.SetInt ("totalcoins", PlayerPrefs.GetInt ("totalcoins") + 10000);
		} else if (purchase.productId == allSkus[4]) {
			PlayerPrefs.SetInt ("totalcoins", PlayerPrefs.GetInt ("totalcoins") + 15000);
		} else if (purchase.productId == allSkus[5]) {
			PlayerPrefs.SetInt ("totalcoins", PlayerPrefs.GetInt ("totalcoins") + 20000);
		} else if (purchase.productId == allSkus[6]) {
			PlayerPrefs.SetInt ("LevelsUnlocked", 15);
			levelselection.instance.checkLevelLocks ();
		} else if (purchase.productId == allSkus[7]) {
			for (int i = 1; i <= 5; i++) {
				PlayerPrefs.SetInt ("CarStatus" + i, 1);
			}
			CarSelection.instance.UpdateTruck ();
		} else {
			GoogleIAB.consumeProduct(purchase.productId); // use for test products that need to be purchased multiple times
		}
	}

	void consumePurchaseFailedEvent (string error)
	{
		Debug.Log ("consumePurchaseFailedEvent: " + error);
	}

}
