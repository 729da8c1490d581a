// Stand-ins for Prime31's plug-ins: Play Game Services (sign-in, which always succeeds here) and
// Google billing, which answers unpaid. Only a test's own call to GoogleIAB.paidByTest marks a
// product paid; no start, setting or command does.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Prime31
{
	public static class PlayGameServices
	{
		static bool signedIn;
		public static bool isSignedIn () => signedIn;

		public static void authenticate ()
		{
			signedIn = true;
			Debug.Log ("signed in to Play Games");
		}

		public static void submitScore (string leaderboardId, long score, string developerPayload) => Debug.Log ("score " + score + " submitted to " + leaderboardId);
	}
}

public class GooglePurchase
{
	public string productId;
}

public class GoogleSkuInfo
{
	public string productId;
	public string price;
}

public static class GoogleIAB
{
	static readonly HashSet<string> paid = new HashSet<string> ();
	internal static readonly HashSet<string> owned = new HashSet<string> ();

	public static void paidByTest (string sku) => paid.Add (sku);
	/// <summary>
	/// init here only logs and never raises billingSupportedEvent, whereas Prime31's plug-in raises
	/// billingSupportedEvent or billingNotSupportedEvent once setup finishes.
	/// </summary>
	public static void init (string publicKey) => Debug.Log ("billing set up");
	public static void queryInventory (string[] skus) => GoogleIABManager.Inventory (skus);
	public static void consumeProduct (string sku) => GoogleIABManager.Consume (sku);

	public static void purchaseProduct (string sku) => GoogleIABManager.Purchase (sku, paid.Remove (sku) && owned.Add (sku));
}

public static class GoogleIABManager
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string, int> purchaseFailedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	internal static void Purchase (string sku, bool paid)
	{
		if (paid)
			Runtime.Raise (purchaseSucceededEvent, new GooglePurchase { productId = sku });
		else
			Runtime.Raise (purchaseFailedEvent, "payment not made", 1);
	}

	internal static void Inventory (string[] skus) =>
		Runtime.Raise (queryInventorySucceededEvent, skus.Where (GoogleIAB.owned.Contains).Select (s => new GooglePurchase { productId = s }).ToList (), new List<GoogleSkuInfo> ());

	internal static void Consume (string sku)
	{
		if (GoogleIAB.owned.Remove (sku))
			Runtime.Raise (consumePurchaseSucceededEvent, new GooglePurchase { productId = sku });
		else
			Runtime.Raise (consumePurchaseFailedEvent, sku + " is not owned");
	}
}
