/*
 * Handles Prime31 Google billing events only while enabled, subscribing in OnEnable and removing
 * the same handlers in OnDisable. A successful purchase of one of three coin products consumes it,
 * adds coins to the saved TotalCoins balance, and asks this GameObject to refresh its coin text. A
 * successful inventory query consumes every purchase it returns. Status and error text collects in
 * the static errorMsg: some handlers append to it and others overwrite it.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;


public class iGoogleIABEventListener : MonoBehaviour {
	
	public static string errorMsg = "HI";
	int result = 0;
	
	void OnEnable() {
		// Listen to all billing-related events
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
		
		GameObject temp = GameObject.Find("TotalCoinsIcon");
		// Enabling the listener punches the scale of the TotalCoinsIcon object if one is present
		// in the scene.
		if(temp)iTween.PunchScale(temp, new Vector3(1,1,1),1);
	}
	
	
	void OnDisable() {
		// Remove all the event handlers
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}
	
	
	void billingSupportedEvent() {
		Debug.Log("billingSupportedEvent");
	}
	
	
	void billingNotSupportedEvent(string error) {
		Debug.Log("billingNotSupportedEvent: " + error);
	}
	
	
	void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) {
		Debug.Log("queryInventorySucceededEvent");
		Prime31.Utils.logObject(purchases);
		Prime31.Utils.logObject(skus);

		// This text is appended and never cleared, so errorMsg grows with each query.
		errorMsg = errorMsg +"Product received";
		// Each owned purchase returned by the query is consumed, so the product can be bought
		// again. The results arrive in the consumePurchase handlers below.
		foreach (GooglePurchase purchase in purchases) GoogleIAB.consumeProduct(purchase.productId);
	}
	
	
	void queryInventoryFailedEvent(string error) {
		Debug.Log("queryInventoryFailedEvent: " + error);
		errorMsg = errorMsg + error;
	}
	
	
	void purchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature) {
		Debug.Log("purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature);
	}
	
	
	void purchaseSucceededEvent(GooglePurchase purchase) {
		Debug.Log("purchaseSucceededEvent: " + purchase);
		// Without a default, GetInt gives 0 when the key is missing. The balance is read once
		// before the switch: 1200 plus a pouch makes 4200.
		int Coins = PlayerPrefs.GetInt("TotalCoins");

		string[] comunalResource = {"chest_of_coins"};

		string[] comunalResource2 = {"pot_of_coins"};
		
		string[] comunalResource3 = {"pouch_of_coins"};
		
		// An unknown product id changes no coins, but the coin text refresh below still runs.
		switch(purchase.productId){
			
		case "pouch_of_coins":
			GoogleIAB.consumeProduct("pouch_of_coins");
			PlayerPrefs.SetInt("TotalCoins", Coins + 3000);
		break;

		case "pot_of_coins":
			GoogleIAB.consumeProduct("pot_of_coins");
			PlayerPrefs.SetInt("TotalCoins", Coins + 6500);
		break;
			
		case "chest_of_coins":
			GoogleIAB.consumeProduct("chest_of_coins");
			PlayerPrefs.SetInt("TotalCoins", Coins + 10000);	
		break;
		}

		// SendMessage requires a receiver on this same GameObject; otherwise Unity logs an error.
		gameObject.SendMessage("updateCoinsText");

	}
	
	
	void purchaseFailedEvent(string error, int i) {
		Debug.Log("purchaseFailedEvent: " + error);
		// This overwrites errorMsg instead of appending, dropping any earlier status text.
		errorMsg = "purchase failed with error: " + error;
	}
	
	
	void consumePurchaseSucceededEvent(GooglePurchase purchase) {
		Debug.Log("consumePurchaseSucceededEvent: " + purchase);

		int Coins = 0;	
		result = 2;
		
		
		switch(purchase.productId)
		{
			
		case "tt.coinbag5000":

			break;

		
		case "tt.coinbag20000":

			break;

		case "tt.coinbag40000":

			break;

		case "tt.coinbag70000":

			break;

		case "tt.coinbag100000":

			break;

		case "tt.tmills_adspack001":

			
			break;
		}
		
		
		// A successful consume adds the product id to errorMsg.
		errorMsg = errorMsg +"purchased product: "+purchase.productId;
	}
	
	
	void consumePurchaseFailedEvent(string error) {
		Debug.Log("consumePurchaseFailedEvent: " + error);
		// A failed consume replaces errorMsg with the failure text.
		errorMsg = "Consumption of Product Failed: "+error;
	}
	
	void OnGUI(){
	}
	
	
	
}
