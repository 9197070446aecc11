/*
 * Receives interstitial ad events as string messages and logs each one. A successful load marks
 * the ad available on the PrivadorMobvista singleton. A close notifies the interstitial listener,
 * increments the limiter counter, clears availability and requests the next ad.
 */
using UnityEngine;
using MeldeLia;

public class MobvistaInterstitialAdCallback : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// The handlers are private and have no caller here, so anything that reaches them by name
		// must address the object name set here.
		name = "interstitialBridge";
		DontDestroyOnLoad(this);
	}
	void onInterstitialLoadSuccess(string message) {
		Debug.Log("Mobvista onInterstitialLoadSuccess :" + message);
		MeldeLia.PrivadorMobvista.Instance.IsInterstitialAdAvailable = true;
	}
	
	void onInterstitialLoadFail(string errorMessage) {
		Debug.Log("Mobvista onInterstitialLoadFail :" + errorMessage);
	}
	
	void onInterstitialShowSuccess(string message) {
		Debug.Log("Mobvista onInterstitialShowSuccess :" + message);

	}
	
	void onInterstitialShowFail(string errorMessage) {
		Debug.Log("Mobvista onInterstitialShowFail :" + errorMessage);
	}
	
	void onInterstitialClosed(string message) {
		Debug.Log("Mobvista onInterstitialClosed :" + message);
		if (PrivadorIntertitial.GetInstance ().OnInterstitialClosed != null) {
						PrivadorIntertitial.GetInstance ().OnInterstitialClosed ();
				}
		// The listener runs before availability is cleared and the next ad is requested.
		MeldeLia.PrivadorMobvista.Instance.interstitialLimiter.IncrementCounter();
		MeldeLia.PrivadorMobvista.Instance.IsInterstitialAdAvailable = false;
		MeldeLia.PrivadorMobvista.Instance.RequestInterstitial();
	}

	void onInterstitialAdClick(string message) {
		Debug.Log("Mobvista onInterstitialAdClick :" + message);
	}

}
