/*
 * Wraps an ad SDK for the game as a lazily created singleton. The first read of Instance starts
 * the SDK with the fixed Android app credentials. Rewarded video and interstitial ads each need
 * their Init method called before Request and Show, because Init creates the callback GameObject
 * and, for interstitials, the ad object and its limiter. The reward callback component writes
 * availability back into this object and passes reward outcomes on through
 * onRewardVideoAdFinishedEvent.
 */
using System;
using UnityEngine;

namespace MeldeLia {
	public class PrivadorMobvista {

		#region Events
		/// <summary>
		/// Raised with true when a closed reward video counts as converted, and with false on a
		/// close without conversion or a failed show; with no listener the outcome is dropped.
		/// </summary>
		public UnityEngine.Events.UnityAction<bool> onRewardVideoAdFinishedEvent;
		#endregion

		public PrivadorMobvista() {}

		#region Mobvista AppIC, Key, ID  
		private const string 	MVSDKAppIDForAndroid 										= "YOUR_MOBVISTA_APP_ID";
		private const string 	MVSDKApiKeyForAndroid 										= "YOUR_MOBVISTA_API_KEY";
		private const string 	MVSDKApplicationIdForAndroid 								= "com.privador.archerthewarrior";

		private const string	KRewardUnitIDForAndroid										= "YOUR_REWARD_UNIT_ID";
		private const string	KInterstitialUnitIDForAndroid								= "YOUR_INTERSTITIAL_UNIT_ID";
		private const string	KNativeUnitIDForAndroid										= "";
		private const string	KPlacementIDForAndroid										= "";

		private const string	KNativeUnitIDForiOS											= "";
		private const string	KPlacementIDForiOS											= "";

		private const string 	KAppWallUnitIDForAndroid 									= "";
		private const string 	KAppWallUnitIDForiOS 										= "";
		#endregion


		private static PrivadorMobvista _instance;
		/// <summary>
		/// The object is built and InitMVSDK runs only on the first read; every later read returns
		/// that same object.
		/// </summary>
		public static PrivadorMobvista Instance {
			get {
				if (_instance == null) {
					_instance = new PrivadorMobvista ();
					_instance.InitMVSDK ();
				}
				return _instance;
			}
		}

		/// <summary>
		/// The reward callback sets this true after a load success and false after a show, click,
		/// close or show failure.
		/// </summary>
		public bool IsRewardVideoAvailable = false;
		public bool IsInterstitialAdAvailable = false;

		private MVInterstitialUnity interstitialAd;
		public PrivadorAdsLimiter interstitialLimiter;

		/// <summary>
		/// Android values are passed on every platform, and the third argument is the package name
		/// used as the store reference.
		/// </summary>
		public void InitMVSDK(){
			string appID = null;
			string apiKey = null;
			string appStoreUrl = null;
			appID = PrivadorMobvista.MVSDKAppIDForAndroid;
			apiKey = PrivadorMobvista.MVSDKApiKeyForAndroid;
			appStoreUrl = PrivadorMobvista.MVSDKApplicationIdForAndroid;
			MVUnity.InitMVSDKInUnity (appID, apiKey, appStoreUrl);
		}

		/// <summary>
		/// Requests one native ad of template type 29 in the app category, with no placement, no
		/// FAN ID and no filtering, then preloads the app wall.
		/// </summary>
		private void preLoadAdData(){
			string placementId = String.Empty;
			string fanID = String.Empty;
			bool canFilt = false;
			MVAdCategory mvAdCategory = MVAdCategory.MVNATIVE_APP;
			MVTemplate[] mvTemplatesArray = new MVTemplate[1];
			mvTemplatesArray[0] = new MVTemplate {
				templateType = MVAdTemplateType.MVTemplateType29,
				adsNum = 1
			};
			MVUnity.PreloadNativeAdsInUnity (placementId, fanID, canFilt, mvAdCategory, mvTemplatesArray);
			MVUnity.PreloadAppWallAdsInUnity (String.Empty);
		}

		private void Log (string s) {
			s = "Mobvista:  " + s;
			Debug.Log (s);
		}

		#region RewardVideo
		/// <summary>
		/// The callback GameObject is created before the SDK's shared instance is set up, so a
		/// receiver for its reports exists; the reward unit ID is the setup argument.
		/// </summary>
		public void InitVideoAds(){
			GameObject go=new GameObject(); //Create new object
			go.AddComponent<MobvistaRewardVideoCallback>(); 
			string appID = null;
			appID = PrivadorMobvista.KRewardUnitIDForAndroid;
			MVRewardAdsUnity.sharedInstanceForAndroid (appID);
		}

		public void RequestVideoAds(){
			string unitId = null;
			unitId = PrivadorMobvista.KRewardUnitIDForAndroid;
			MVRewardAdsUnity.LoadVideoInUnity (unitId);
		}

		public void ShowVideoAd(){
			string unitId = null;
			string userId = null;
			unitId = PrivadorMobvista.KRewardUnitIDForAndroid;
			MVRewardAdsUnity.ShowVideoInUnity (unitId, userId);
		}

		/// <summary>
		/// Passes the outcome to every subscriber of onRewardVideoAdFinishedEvent.
		/// </summary>
		public void VideoFinishedCallback(bool valuee){
			if (onRewardVideoAdFinishedEvent != null) {
				onRewardVideoAdFinishedEvent (valuee);
			}
		}
		#endregion

		#region Init Interstitial Ads
		/// <summary>
		/// RequestInterstitial and ShowInterstitial depend on the ad object built here; before this
		/// runs they only log an error.
		/// </summary>
		public void InitInterstitialAds() {
			string appID = null;
			GameObject go=new GameObject(); //Create new object
			go.AddComponent<MobvistaInterstitialAdCallback>(); 
			appID = PrivadorMobvista.KInterstitialUnitIDForAndroid;
			interstitialAd = new MVInterstitialUnity ();
			interstitialAd.InitInterstitialInUnity (appID, MVAdCategory.MVINTERSTITIAL_NORMAL);
			Debug.LogError ("Mobvista: MVInterstitialUnity Init");

			// Created after the ad object, so RequestInterstitial can read its limit once the ad
			// object exists.
			interstitialLimiter = new PrivadorAdsLimiter (4);
		}

		public void RequestInterstitial() {
			// Loads only when the ad object exists and the limiter is not at its maximum; reaching
			// the maximum writes the same error line as a missing init.
			if ((null != interstitialAd) && !interstitialLimiter.IsMaxLimitReached) {
				interstitialAd.LoadInterstitialInUnity ();
			} else {
				Debug.LogError ("Mobvista: Is Init Interstitial Ads called ??");
			}
		}

		public void ShowInterstitial() {
			if (null != interstitialAd) {
				interstitialAd.ShowInterstitialInUnity();
			} else {
				Debug.LogError ("Mobvista: Is Init Interstitial Ads called ??");
			}
		}
		#endregion

		void onAdShow(string message){}
	}

}
