// Stand-in for the in-app billing plug-in (not the SDK): the store is out of reach, so product data
// answers null and purchases answer not purchased; each call is logged.
// Test-only hooks (never called by the game; no setting, file or start turns paid answers on):
//   IAP.SetTestProducts(List<IAPProduct> products)        - product data answers this list
//   IAP.SetTestPurchaseAnswer(bool purchased)             - purchases answer this
//   IAP.SetTestPurchasedItems(List<GooglePurchase> items) - androidPurchasedItems holds these
using System;
using System.Collections.Generic;
using UnityEngine;

public class IAPProduct
{
	public string productId;
	public string price;
}

public class GooglePurchase
{
	public enum GooglePurchaseState { Purchased, Refunded }

	public string productId;
	public GooglePurchaseState purchaseState;
}

public static class IAP
{
	static List<IAPProduct> testProducts;
	static bool testPurchased;
	static List<GooglePurchase> purchasedItems = new List<GooglePurchase>();

	public static void SetTestProducts(List<IAPProduct> products) { testProducts = products; }

	public static void SetTestPurchaseAnswer(bool purchased) { testPurchased = purchased; }

	public static void SetTestPurchasedItems(List<GooglePurchase> items) { purchasedItems = items ?? new List<GooglePurchase>(); }

	public static List<GooglePurchase> androidPurchasedItems { get { return purchasedItems; } }

	public static void init(string publicKey) { Debug.Log("IAP: init"); }

	public static void requestProductData(string[] iosProductIdentifiers, string[] androidSkus, Action<List<IAPProduct>> completionHandler)
	{
		Debug.Log("IAP: request product data" + (testProducts == null ? " (store out of reach)" : ""));
		completionHandler(testProducts);
	}

	public static void purchaseConsumableProduct(string productId, Action<bool, string> completion) { Purchase(productId, completion); }

	public static void purchaseNonconsumableProduct(string productId, Action<bool, string> completion) { Purchase(productId, completion); }

	static void Purchase(string productId, Action<bool, string> completion)
	{
		Debug.Log("IAP: purchase " + productId + (testPurchased ? "" : " (store out of reach)"));
		completion(testPurchased, testPurchased ? null : "Store out of reach");
	}
}
