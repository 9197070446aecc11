// Stand-in for Prime31's Google Play in-app billing plug-in (GoogleIAB, GoogleIABManager). Billing answers unpaid:
// a purchase fails with the store's "not paid" answer (response 1, the purchase closed without payment), so the
// inventory holds no purchases. Only a test may mark a product as paid, by adding its SKU to GoogleIAB.TestPaid;
// nothing else sets it, and it is emptied on every engine reset. Every answer arrives on the next frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Prime31
{
	public class GooglePurchase
	{
		public string productId;
		public override string ToString() { return "<GooglePurchase> productId: " + productId; }
	}

	public class GoogleSkuInfo
	{
		public string productId;
		public override string ToString() { return "<GoogleSkuInfo> productId: " + productId; }
	}

	public static class GoogleIABManager
	{
		public static event Action billingSupportedEvent;
		public static event Action<string> billingNotSupportedEvent, queryInventoryFailedEvent, consumePurchaseFailedEvent;
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent, consumePurchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;
		static GoogleIABManager() { Engine.OnReset += () => { billingSupportedEvent = null; billingNotSupportedEvent = queryInventoryFailedEvent = consumePurchaseFailedEvent = null; queryInventorySucceededEvent = null; purchaseCompleteAwaitingVerificationEvent = null; purchaseSucceededEvent = consumePurchaseSucceededEvent = null; purchaseFailedEvent = null; }; }

		internal static void BillingSupported() { billingSupportedEvent?.Invoke(); }
		internal static void InventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) { queryInventorySucceededEvent?.Invoke(purchases, skus); }
		internal static void PurchaseSucceeded(GooglePurchase purchase) { purchaseSucceededEvent?.Invoke(purchase); }
		internal static void PurchaseFailed(string error, int response) { purchaseFailedEvent?.Invoke(error, response); }
		internal static void ConsumeSucceeded(GooglePurchase purchase) { consumePurchaseSucceededEvent?.Invoke(purchase); }
		internal static void ConsumeFailed(string error) { consumePurchaseFailedEvent?.Invoke(error); }
	}

	public static class GoogleIAB
	{
		// Set only by a test's own call: the SKUs whose purchase goes through as paid.
		public static readonly HashSet<string> TestPaid = new HashSet<string>();
		static readonly List<GooglePurchase> s_Owned = new List<GooglePurchase>();
		static GoogleIAB() { Engine.OnReset += () => { TestPaid.Clear(); s_Owned.Clear(); }; }

		public static void init(string publicKey) { Engine.NextFrame(GoogleIABManager.BillingSupported); }

		public static void queryInventory(string[] skus)
		{
			Engine.NextFrame(() => GoogleIABManager.InventorySucceeded(
				s_Owned.Where(p => skus.Contains(p.productId)).ToList(),
				skus.Select(s => new GoogleSkuInfo { productId = s }).ToList()));
		}

		public static void purchaseProduct(string sku)
		{
			Engine.NextFrame(() =>
			{
				if (!TestPaid.Contains(sku)) { GoogleIABManager.PurchaseFailed("Purchase of " + sku + " not paid", 1); return; }
				var purchase = new GooglePurchase { productId = sku };
				s_Owned.Add(purchase);
				GoogleIABManager.PurchaseSucceeded(purchase);
			});
		}

		public static void consumeProduct(string sku)
		{
			Engine.NextFrame(() =>
			{
				GooglePurchase owned = s_Owned.Find(p => p.productId == sku);
				if (owned == null) { GoogleIABManager.ConsumeFailed("Item not owned: " + sku); return; }
				s_Owned.Remove(owned);
				GoogleIABManager.ConsumeSucceeded(owned);
			});
		}
	}

	public static class Utils
	{
		public static void logObject(object obj)
		{
			var list = obj as System.Collections.IEnumerable;
			Debug.Log(list == null || obj is string ? obj : string.Join(", ", list.Cast<object>()));
		}
	}
}

namespace P31RestKit
{
	// The game names this namespace (using P31RestKit;) but calls nothing in it.
	static class NamespaceMarker { }
}
