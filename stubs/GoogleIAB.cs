// Stand-in for the Google Play billing plug-in and its store (not their code): it answers unpaid.
// Its answers come a frame later, as the store's do. Only a test's own call to MarkPaidForTest
// makes a product paid, after which a purchase succeeds and one consume of it goes through.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchase {
	public string productId;
}

public static class GoogleIABManager {
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	internal static void Raise(Action raise) { EngineHost.RunNextFrame(raise); }
	internal static void PurchaseSucceeded(GooglePurchase p) { Raise(() => { if (purchaseSucceededEvent != null) purchaseSucceededEvent(p); }); }
	internal static void PurchaseFailed(string error) { Raise(() => { if (purchaseFailedEvent != null) purchaseFailedEvent(error); }); }
	internal static void ConsumeSucceeded(GooglePurchase p) { Raise(() => { if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(p); }); }
	internal static void ConsumeFailed(string error) { Raise(() => { if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(error); }); }
}

public static class GoogleIAB {
	private static readonly HashSet<string> paid = new HashSet<string>();
	private static readonly HashSet<string> owned = new HashSet<string>();

	public static void init(string publicKey) { Debug.Log("Billing: init"); }

	public static void queryInventory(string[] skus) { Debug.Log("Billing: inventory asked for " + skus.Length + " products"); }

	public static void purchaseProduct(string sku) {
		if (!paid.Remove(sku)) {
			GoogleIABManager.PurchaseFailed("payment not completed for " + sku);
			return;
		}
		owned.Add(sku);
		GoogleIABManager.PurchaseSucceeded(new GooglePurchase { productId = sku });
	}

	public static void consumeProduct(string sku) {
		if (owned.Remove(sku)) GoogleIABManager.ConsumeSucceeded(new GooglePurchase { productId = sku });
		else GoogleIABManager.ConsumeFailed("item not owned: " + sku);
	}

	/// <summary>For tests only: the next purchase of this product is paid.</summary>
	public static void MarkPaidForTest(string sku) { paid.Add(sku); }
}
