using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using GoogleMobileAds.Api;

namespace MeldeLia{

	/// <summary>
	/// Singleton wrapper around Google Mobile Ads for the rewarded video, the splash interstitial,
	/// the main interstitial and the banner. Each show and availability member expects its matching
	/// Request method to have run first.
	/// </summary>
	public class PrivadorAdMob
	{

		private static PrivadorAdMob _instance = null;

		string Interstiatial_RewardVideoId;
		string InterstiatialAdUintId;

		/// <summary>
		/// Created lazily on first access, so Instance is never null.
		/// </summary>
		public  static PrivadorAdMob Instance {

			get{
				if (_instance == null) {
					_instance = new PrivadorAdMob ();
				}
				return _instance;
			}

		}

		/// <summary>
		/// Completion callback for the rewarded video. This class invokes it only with true, and
		/// only from the reward handler.
		/// </summary>
		public UnityAction<bool> onInterstitialRewardVideoFinishedEvent;

		RewardBasedVideoAd m_interstitial_RewardVideo;
		InterstitialAd m_interstitiaAd_splash;
		InterstitialAd m_interstitial;
		BannerView m_bannerView;

        /// <summary>
        /// Keeps the ad unit id so the reward handler can request the next video with the same id.
        /// </summary>
        public void RequestInterstital_RewardVideo(string AdUnitId)
        {
            Interstiatial_RewardVideoId = AdUnitId;
            RequestInterstital_RewardVideo();
        }

        void RequestInterstital_RewardVideo()
        {
			// An empty id is only logged, and the load below still runs with it.
			if (string.IsNullOrEmpty (Interstiatial_RewardVideoId)) {
				Debug.LogError ("PrivadorAdMob - Interstiatial_RewardVideoId is IsNullOrEmpty");
			}

            m_interstitial_RewardVideo = RewardBasedVideoAd.Instance;

			// RewardBasedVideoAd.Instance is one shared object. Removing the handler before adding
			// it keeps a single subscription across repeated requests, so each reward is reported
			// once.
			m_interstitial_RewardVideo.OnAdRewarded -= M_interstitial_RewardVideo_OnAdRewarded;
			m_interstitial_RewardVideo.OnAdRewarded += M_interstitial_RewardVideo_OnAdRewarded;
			m_interstitial_RewardVideo.LoadAd (createAdRequest (), Interstiatial_RewardVideoId);

		}

		void M_interstitial_RewardVideo_OnAdRewarded (object sender, Reward e)
		{
			// Asks for the next video before telling the game, so a new one is loading while the
			// reward is handled.
			RequestInterstital_RewardVideo ();
			if (onInterstitialRewardVideoFinishedEvent != null) {
				onInterstitialRewardVideoFinishedEvent.Invoke (true);
			}
		}
     
		/// <summary>
		/// Determines whether AdMob interstial Reward video Ad is awallable or not
		/// </summary>
		/// <returns><c>true</c> if this instance is i admob intertitial reward video ad awallable; otherwise, <c>false</c>.</returns>
		public bool IsAdMob_InterstitialRewardVideoAd_Available()
		{
			// False until RequestInterstital_RewardVideo has run at least once.
			if (m_interstitial_RewardVideo != null) {
				return m_interstitial_RewardVideo.IsLoaded ();
			} else {
				return false;
			}
		}


        /// <summary>
        /// Creates the ad request.
        /// </summary>
        /// <returns>The <see cref="GoogleMobileAds.Api.AdRequest"/>.</returns>
        AdRequest createAdRequest()
        {
				// Every AdMob request here is built the same way. The simulator and the listed
				// device receive test ads, and each request carries the same keyword, targeting
				// flags and extra.
				return new AdRequest.Builder ()
				.AddTestDevice (AdRequest.TestDeviceSimulator)
				.AddTestDevice ("0123456789ABCDEF0123456789ABCDEF")
				.AddKeyword ("game")
				.SetGender (Gender.Male)
				.SetBirthday (new DateTime (1985, 1, 1))
				.TagForChildDirectedTreatment (false)
				.AddExtra ("color_bg", "9B30FF")
				.Build ();

        }

        /// <summary>
        /// A non-null callback replaces all earlier listeners, while null keeps whichever listener
        /// was set before. If no video is loaded, the call only logs.
        /// </summary>
        public void ShowAdMob_InterstitialRewardVideoAd(UnityAction<bool> onAdCompletionEvent = null)
        {
			if (m_interstitial_RewardVideo != null && m_interstitial_RewardVideo.IsLoaded ()) {

				if (onAdCompletionEvent != null) {
					onInterstitialRewardVideoFinishedEvent = null;
					onInterstitialRewardVideoFinishedEvent += onAdCompletionEvent;
				}

				m_interstitial_RewardVideo.Show ();
			} else {
				Debug.Log ("InterstitialRewardVideoAd is not yet loaded !!");
			}
        }


		public void RequestSplash(string AdUnitId)
		{
			// Each call creates a new splash ad. It shares its handlers with the main
			// interstitial, so opening the splash also reloads the main interstitial, and closing
			// either one raises OnInterstitialClosed.
			m_interstitiaAd_splash = new InterstitialAd (AdUnitId);

			// Called when an ad request has successfully loaded.
			m_interstitiaAd_splash.OnAdLoaded += HandleInterstitialLoaded;
			// Called when an ad request failed to load.
			m_interstitiaAd_splash.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
			// Called when an ad is shown.
			m_interstitiaAd_splash.OnAdOpening += HandleInterstitialOpened;
			//// Called when the ad is closed.
			m_interstitiaAd_splash.OnAdClosed += HandleInterstitialClosed;
			//// Called when the ad click caused the user to leave the application.
			m_interstitiaAd_splash.OnAdLeavingApplication += HandleInterstitialLeftApplication;

			m_interstitiaAd_splash.LoadAd (createAdRequest ());
		}


        /// <summary>
        /// Determines whether this instance is splash interstitial loaded.
        /// </summary>
        /// <returns><c>true</c> if this instance is splash interstitial loaded; otherwise, <c>false</c>.</returns>
        public bool IsSplashInterstitialLoaded
        {
            get
            {
                // False until RequestSplash has run. Nothing in this class requests the splash
                // again after it is shown.
                return m_interstitiaAd_splash != null && m_interstitiaAd_splash.IsLoaded();
            }
        }

		public void ShowSplashInterstitial() {
			if (IsSplashInterstitialLoaded) {
				m_interstitiaAd_splash.Show ();
			}
		}
        
		/// <summary>
		/// Requests the interstitial.
		/// </summary>
		public void RequestInterstitial(string AdUnitId)
		{
			// Kept so the opened handler can request the next interstitial with the same id.
			InterstiatialAdUintId = AdUnitId;
			RequestInterstitial ();
		}

		/// <summary>
		/// Replaces m_interstitial with a fresh ad object on each call. HandleInterstitialOpened
		/// also calls it.
		/// </summary>
		void RequestInterstitial()
		{
			if (string.IsNullOrEmpty (InterstiatialAdUintId)) {
				Debug.LogError ("PrivadorAdMob - InterstiatialAdUintId is IsNullOrEmpty");
			}

			// Initialize an InterstitialAd.
			m_interstitial = new InterstitialAd (InterstiatialAdUintId);

			// Called when an ad request has successfully loaded.
			m_interstitial.OnAdLoaded += HandleInterstitialLoaded;
			// Called when an ad request failed to load.
			m_interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
			// Called when an ad is shown.
			m_interstitial.OnAdOpening += HandleInterstitialOpened;
			//// Called when the ad is closed.
			m_interstitial.OnAdClosed += HandleInterstitialClosed;
			//// Called when the ad click caused the user to leave the application.
			m_interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;

			// Load the interstitial with the request.
			m_interstitial.LoadAd (createAdRequest ());
		}



		/// <summary>
		/// Determines whether this instance is interstitial loaded.
		/// </summary>
		/// <returns><c>true</c> if this instance is interstitial loaded; otherwise, <c>false</c>.</returns>
		public bool IsInterstitialLoaded{
			get{ return m_interstitial != null && m_interstitial.IsLoaded (); }
		}

		/// <summary>
		/// Shows the interstitial.
		/// </summary>
		public void ShowInterstitial ()
		{
			if (IsInterstitialLoaded) {
                m_interstitial.Show();
            }
		}

        #region InterstitialCallback

        /// <summary>
        /// Handles the interstitial loaded event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="args">Arguments.</param>
        public void HandleInterstitialLoaded(object sender, EventArgs args)
		{
			Debug.Log ("HandleInterstitialLoaded event received.");
		}

		/// <summary>
		/// Handles the interstitial failed to load.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="args">Arguments.</param>
		public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
		{
			Debug.Log("HandleInterstitialFailedToLoad event received with message: " + args.Message);
		}

		/// <summary>
		/// Handles the interstitial opened.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="args">Arguments.</param>
		public void HandleInterstitialOpened(object sender, EventArgs args)
		{
			Debug.Log ("HandleInterstitialOpened event received");
            // Requests the next interstitial as soon as one opens, so a replacement loads while
            // the current one is on screen. This also runs when the splash opens.
            RequestInterstitial();
        }

        /// <summary>
        /// Handles the interstitial closing.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="args">Arguments.</param>
        void HandleInterstitialClosing(object sender, EventArgs args)
		{
			Debug.Log ("HandleInterstitialClosing event received");
		}

		/// <summary>
		/// Handles the interstitial closed.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="args">Arguments.</param>
		public void HandleInterstitialClosed(object sender, EventArgs args)
		{
			Debug.Log ("HandleInterstitialClosed event received");
			// Passes the close of either AdMob interstitial on to the game through
			// PrivadorIntertitial.
			if (PrivadorIntertitial.GetInstance ().OnInterstitialClosed != null) {
				PrivadorIntertitial.GetInstance ().OnInterstitialClosed ();
			}
		}

		/// <summary>
		/// Handles the interstitial left application.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="args">Arguments.</param>
		public void HandleInterstitialLeftApplication(object sender, EventArgs args)
		{
			Debug.Log ("HandleInterstitialLeftApplication event received");
		}
		#endregion

        /// <summary>
        /// Gets a value indicating whether this instance is banner available.
        /// </summary>
        /// <value><c>true</c> if this instance is banner available; otherwise, <c>false</c>.</value>
        public bool IsBannerAvailable { get; private set; }

        /// <summary>
        /// Requests the banner.
        /// </summary>
        public void RequestBanner(string AdUnitId)
		{
			// This size applies on platforms other than iPhone and Android, such as the editor. On
			// those two platforms it is replaced below by a size chosen from the screen diagonal.
			m_bannerView = new BannerView(AdUnitId, AdSize.Banner, AdPosition.Top);

			//Set ads size 320x50  for  Mobile and Tablets phone
			if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
			{        
				if (IsTablet())
				{
					//ad size 468x60 for Tablets
					m_bannerView = new BannerView (AdUnitId, AdSize.IABBanner, AdPosition.Top);
					Debug.Log ("tablet");
				}
				else
				{
					m_bannerView = new BannerView(AdUnitId, AdSize.Banner, AdPosition.Top);
					Debug.Log ("phone");
				}
			}

            // Register for ad events.
            m_bannerView.OnAdLoaded += HandleAdLoaded;
            m_bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
            m_bannerView.OnAdOpening += HandleAdOpened;
            m_bannerView.OnAdClosed += HandleAdClosed;
            m_bannerView.OnAdLeavingApplication += HandleAdLeftApplication;

            // Load a banner ad.
            m_bannerView.LoadAd(createBannerAdRequest());
        }

		public void ShowBanner()
		{
			m_bannerView.Show ();
		}

		public void HideBanner()
		{
			m_bannerView.Hide ();
		}

		public void DestroyBanner()
		{
			m_bannerView.Destroy ();
		}

        /// <summary>
        /// Same contents as createAdRequest, built separately for the banner.
        /// </summary>
        AdRequest createBannerAdRequest()
        {
			AdRequest.Builder builder = new AdRequest.Builder ();

			AdRequest request = builder
				.AddTestDevice(AdRequest.TestDeviceSimulator)
				.AddTestDevice("0123456789ABCDEF0123456789ABCDEF")
				.AddKeyword("game")
				.SetGender(Gender.Male)
				.SetBirthday(new DateTime(1985, 1, 1))
				.TagForChildDirectedTreatment(false)
				.AddExtra("color_bg", "9B30FF")
				.Build();

			return request;
        }

        /// <summary>
        /// Determines whether this device is a tablet from its diagonal screen size.
        /// </summary>
        /// <returns><c>true</c> if the diagonal size is at least 6 inches; otherwise, <c>false</c>.</returns>
        bool IsTablet()
		{
			// Converts pixels to inches using dots per inch. Example: 1080 x 1920 at 480 dpi gives
			// 2.25 x 4 in and a diagonal of about 4.6, so a phone. 1536 x 2048 at 264 dpi gives
			// about 9.7, so a tablet.
			float screenWidth = Screen.width / Screen.dpi;
			float screenHeight = Screen.height / Screen.dpi;
			double diagonalSizeInInches = Mathf.Sqrt(Mathf.Pow(screenWidth, 2) + Mathf.Pow(screenHeight, 2));
			// Exactly 6 inches counts as a tablet. Screen.dpi is 0 when Unity cannot tell, and the
			// divisions then give infinity, so the device counts as a tablet.
			if (diagonalSizeInInches >= 6.0)
			{
				//tablet
				return true;
			}
			else
			{
				//phone
				return false;
			}
		}
        #region Banner callback handlers

        /// <summary>
        /// Handles the ad loaded.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="args">Arguments.</param>
        void HandleAdLoaded(object sender, EventArgs args)
        {
            // Set only here, to true. This class never resets it.
            IsBannerAvailable = true;
			Debug.LogError ("HandleAdLoaded event received.");
		}

        /// <summary>
        /// Handles the ad failed to load.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="args">Arguments.</param>
        void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
        {
			Debug.LogError ("HandleFailedToReceiveAd event received with message: " + args.Message);
        }

        /// <summary>
        /// Handles the ad opened.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="args">Arguments.</param>
        void HandleAdOpened(object sender, EventArgs args)
        {
            Debug.Log("HandleAdOpened event received");
        }

        /// <summary>
        /// Handles the ad closing.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="args">Arguments.</param>
        void HandleAdClosing(object sender, EventArgs args)
        {
            Debug.Log("HandleAdClosing event received");
        }

        /// <summary>
        /// Handles the ad closed.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="args">Arguments.</param>
        void HandleAdClosed(object sender, EventArgs args)
        {
            Debug.Log("HandleAdClosed event received");
         }

        /// <summary>
        /// Handles the ad left application.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="args">Arguments.</param>
        void HandleAdLeftApplication(object sender, EventArgs args)
        {
            Debug.Log("HandleAdLeftApplication event received");
        }

        #endregion
    }
}
