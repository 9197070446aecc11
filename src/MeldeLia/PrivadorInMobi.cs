/*
 * Wraps the InMobi ad plugin in a lazily created singleton that manages a single banner and an
 * interstitial. Reading Instance builds the object and initializes the plugin. RequestBanner then
 * loads a banner whose event handlers set the loaded and displayed flags, and DestroyBanner tears
 * that banner down so another can be requested. RequestInterstitial loads an interstitial, and
 * ShowInterstitialAd shows it only once it is ready. After each display a replacement is loaded
 * with the first placement ID given, and dismissal or leaving the app is reported through
 * PrivadorIntertitial's close callback.
 */
using UnityEngine;
using System;
using SimpleJSON;
using InMobiAds.Api;

namespace MeldeLia
{
	public class PrivadorInMobi 
	{
		private InMobiAds.Api.BannerAd bannerAd;
		private InMobiAds.Api.InterstitialAd interstitialAd;
		string interstitialPlacementID;

		public PrivadorInMobi ()
		{

		}

		private static PrivadorInMobi _instance;
		/// <summary>
		/// The object is created on first access, which also runs plugin initialization, so every
		/// later access reuses the same object without initializing again.
		/// </summary>
		public static PrivadorInMobi Instance {
			get	{
				if (_instance == null)	{
					_instance = new PrivadorInMobi ();
					_instance.InitializeInMobiAds ("YOUR_INMOBI_ACCOUNT_ID");
				}
				return _instance;
			}
		}

		/// <summary>
		/// Builds the plugin with the account ID and sets its log level to Debug in debug builds
		/// only.
		/// </summary>
		void InitializeInMobiAds (string accountId)
		{
			InMobiPlugin inMobiPlugin = new InMobiPlugin (accountId);
			if (Debug.isDebugBuild) {
				inMobiPlugin.SetLogLevel ("Debug");
			}
		}

		/// <summary>
		/// These flags are set only by banner event handlers and cleared together by DestroyBanner;
		/// a failed load leaves both unchanged.
		/// </summary>
		private bool _isBannerAdLoaded = false;
		private bool _isBannerAdDisplayed = false;

		public bool IsBannerAdLoaded
		{
			get
			{
				if (_instance != null)
				{
					return _isBannerAdLoaded;
				}
				return false;
			}

			private set
			{
				_isBannerAdLoaded = value;

			}
		}

		public bool IsBannerAdDisplayed
		{
			get
			{
				return _isBannerAdDisplayed;
			}

			private set
			{
				_isBannerAdDisplayed = value;
			}
		}

		public void RequestBanner ()
		{
			RequestBanner ("YOUR_INMOBI_BANNER_PLACEMENT_ID", InMobiAds.Api.InMobiAdPosition.TopCenter);
		}

		void RequestBanner (string placementId, InMobiAds.Api.InMobiAdPosition bannerPosition)
		{
			// Only one banner exists at a time, so further requests are ignored until
			// DestroyBanner clears the field.
			if (bannerAd != null)
				return;

			// The banner has a fixed 320 by 50 size, and the enum position is passed to the plugin
			// as its int value. All handlers are attached before LoadAd starts the load.
			bannerAd = new BannerAd (placementId, 320, 50, (int)bannerPosition);
			bannerAd.OnAdLoadSucceeded += HandleOnBannerAdLoadSucceeded;
			bannerAd.OnAdLoadFailed += HandleBannerAdLoadFailed;
			bannerAd.OnAdDisplayed += HandleBannerAdDisplayed;
			bannerAd.OnAdDismissed += HandleBannerAdDismissed;
			bannerAd.OnAdInteraction += HandleBannerAdInteraction;
			bannerAd.OnUserLeftApplication += HandleBannerUserLeftApplication;
			bannerAd.LoadAd ();
		}

		public void DestroyBanner ()
		{
			if (bannerAd != null) {
				// The ad is destroyed before its handlers are detached. The field is then cleared
				// even if it was already null, so the next RequestBanner builds a fresh banner.
				bannerAd.DestroyAd ();

				bannerAd.OnAdLoadSucceeded -= HandleOnBannerAdLoadSucceeded;
				bannerAd.OnAdLoadFailed -= HandleBannerAdLoadFailed;
				bannerAd.OnAdDisplayed -= HandleBannerAdDisplayed;
				bannerAd.OnAdDismissed -= HandleBannerAdDismissed;
				bannerAd.OnAdInteraction -= HandleBannerAdInteraction;
				bannerAd.OnUserLeftApplication -= HandleBannerUserLeftApplication;
			}

			bannerAd = null;

			// Both flags are reset so callers no longer see the old banner as loaded or shown.
			this.IsBannerAdLoaded = false;
			IsBannerAdDisplayed = false;
		}

		void HandleOnBannerAdLoadSucceeded (object sender, System.EventArgs args)
		{
			Debug.Log ("PrivadorInMobi - BannerAdLoadSucceeded");            
			this.IsBannerAdLoaded = true;
		}

		void HandleBannerAdLoadFailed (object sender, InMobiAds.Api.AdLoadFailedEventArgs args)
		{
			Debug.Log ("PrivadorInMobi - BannerAdLoadFailed");
		}

		void HandleBannerAdDisplayed (object sender, EventArgs args)
		{
			Debug.Log ("PrivadorInMobi - BannerAdDisplayed");
			IsBannerAdDisplayed = true;
		}

		void HandleBannerAdDismissed (object sender, EventArgs args)
		{
			Debug.Log ("PrivadorInMobi - BannerAdDismissed");
		}

		void HandleBannerAdInteraction (object sender, InMobiAds.Api.AdInteractionEventArgs args)
		{
			Debug.Log ("PrivadorInMobi - BannerAdInteraction" + args.Message);
		}

		void HandleBannerUserLeftApplication (object sender, EventArgs args)
		{
			Debug.Log ("PrivadorInMobi - BannerUserLeftApplication");
		}

		public void RequestInterstitial (string placementId) {
			// Only the first non-empty placement ID is kept. Later calls with other IDs still load
			// those IDs, but the automatic reload after display uses the stored one.
			if (string.IsNullOrEmpty(interstitialPlacementID))
				interstitialPlacementID = placementId;
			// Each call builds a new interstitial and replaces the field, so readiness checks and
			// showing always refer to the latest request.
			interstitialAd = new InterstitialAd(placementId);
			interstitialAd.OnAdLoadSucceeded += HandleOnInterstitalAdLoadSucceeded;
            interstitialAd.OnAdLoadFailed += HandleInterstitalAdLoadFailed;
            interstitialAd.OnAdDisplayed += HandleInterstitalAdDisplayed;
            interstitialAd.OnAdDismissed += HandleInterstitalAdDismissed;
            interstitialAd.OnUserLeftApplication += HandleInterstitalUserLeftApplication;
            interstitialAd.OnAdReceived += HandleInterstitalAdReceived;
            interstitialAd.OnAdDisplayFailed += HandleInterstitalAdDisplayFailed;
			interstitialAd.LoadAd ();
		}

		public bool IsInterstitialAdLoaded () {
			if (_instance != null && interstitialAd != null) {
				// The result is false before any request; otherwise the plugin's readiness of the
				// current interstitial is returned.
				return interstitialAd.isReady ();
			} else {
				return false;
			}
		}

		public void ShowInterstitialAd () {
			// An unready or missing ad is only logged, so callers may call this without checking
			// readiness first.
			if (interstitialAd != null && interstitialAd.isReady ()) {
				interstitialAd.Show ();
			} else {
				Debug.Log ("PrivadorInMobi - Interstital is not ready yet");
			}
		}

		void HandleOnInterstitalAdLoadSucceeded (object sender, System.EventArgs args){
			Debug.Log ("PrivadorInMobi - InterstitalAdLoadSucceeded");
		}

        void HandleInterstitalAdLoadFailed(object sender, AdLoadFailedEventArgs args){
			Debug.Log ("PrivadorInMobi - InterstitalAdLoadFailed");
		}

        void HandleInterstitalAdReceived(object sender, EventArgs args){
			Debug.Log ("PrivadorInMobi - InterstitalAdReceived");
		}

        void HandleInterstitalAdDisplayed(object sender, EventArgs args){
			Debug.Log ("PrivadorInMobi - InterstitalAdDisplayed");
			// A replacement interstitial starts loading while the current one is on screen, using
			// the stored placement ID.
			RequestInterstitial (interstitialPlacementID);
		}

        void HandleInterstitalAdDisplayFailed(object sender, EventArgs args){
			Debug.Log ("PrivadorInMobi - InterstitalAdDisplayFailed");
		}

        void HandleInterstitalAdDismissed(object sender, EventArgs args){
			Debug.Log ("PrivadorInMobi - InterstitalAdDismissed");
			// Closing is signalled through PrivadorIntertitial's OnInterstitialClosed callback,
			// only when one is assigned; leaving the app signals the same callback.
			if (PrivadorIntertitial.GetInstance().OnInterstitialClosed != null)
				PrivadorIntertitial.GetInstance().OnInterstitialClosed.Invoke();
		}

		void HandleInterstitalUserLeftApplication (object sender, EventArgs args){
			Debug.Log ("PrivadorInMobi - InterstitalUserLeftApplication");
			if (PrivadorIntertitial.GetInstance().OnInterstitialClosed != null)
				PrivadorIntertitial.GetInstance().OnInterstitialClosed.Invoke();
		}
	}
}
