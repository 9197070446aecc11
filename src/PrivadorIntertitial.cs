/*
 * Coordinates interstitial ads from several networks as one scene-surviving singleton. Start
 * initialises Mobvista and requests the AdMob splash, the staggered InMobi, AdMob and Mobvista
 * interstitials and the AdMob reward video. ShowInterstitial then picks the first ready ad in a
 * fixed priority order, and if none is ready it starts the staggered requests again. Network close
 * handlers report back through OnInterstitialClosed, which callers assign.
 */
using UnityEngine;
using System.Collections;
using System;
using MeldeLia;
/// <summary>
/// Privador intertitial.
/// Handles all interstitial ads from different ad networks
/// </summary>
public class PrivadorIntertitial : MonoBehaviour {

	private static PrivadorIntertitial _instance;

	/// <summary>
	/// The on interstitial closed.
	/// </summary>
	public Action OnInterstitialClosed = null;

    private bool ShowSplashAd { get; set; }
    #region AdMob RewardVideo Ad

    [Header("AdMob RewardVideo Ad")]
    public string m_android_Interstiatial_RewardVideoId;
    public string m_ios_Interstiatial_RewardVideoId;
    #endregion

    #region AdMob InterstitialAd

    [Header("AdMob Interstiatial Ad")]
	public string m_android_InterstiatialAdUintId;
	public string m_iOS_InterstiatialAdUintId;
	#endregion

	#region AdMob InterstitialAd (Splash Ad)

	[Header("AdMob Splash(Interstiatial) Ad")]
	public string m_android_InterstitialAd_splash;
	public string m_iOS_InterstiatialAdUintId_splash;
	#endregion

    #region InMobi InterestitialAd

    [Header("InMobi Interstitial Ad")]
	public string m_android_InMobiInterstitial;
	public string m_iOS_InMobiInterstitial;
	#endregion

	/// <summary>
	/// Checkes whether ad is game i.e at start or at End as we have different API calls
	/// </summary>
	[HideInInspector]
	public bool isGameEndInterstitial = false;

	/// <summary>
	/// Null until an instance's Awake runs; the AdMob and Appnext close handlers read
	/// OnInterstitialClosed through it without a null check, so an instance has to exist before any
	/// of those ads closes.
	/// </summary>
	public static PrivadorIntertitial GetInstance(){
		return _instance;
	}
	
	void Awake ()
	{
		if (_instance == null) {
			_instance = this;
		} 

		// A second copy, such as one from reloading the scene, destroys its GameObject so only the
		// first keeps handling ads.
		if (_instance != this) {
			Destroy (this.gameObject);
		}

		DontDestroyOnLoad (this);
	}

	
	void Start ()
	{
		// Mobvista is initialised before anything else, ahead of the Mobvista request the
		// coroutine makes about six seconds later.
		MeldeLia.PrivadorMobvista.Instance.InitInterstitialAds ();

		Request_SplashInterstitial ();
		StartCoroutine (RequestInterstitial ());
		RequestInterstital_RewardVideo ();
    }


    #region Tappx Start
    void Init_Tappx()
    {
		// The object is created with TappxManagerUnity already attached; no reference to it is
		// kept.
		GameObject tappx_obj = new GameObject("TappxManagerUnity", typeof(TappxManagerUnity));
    }


    #endregion

    public void Request_SplashInterstitial()
	{
		if (PrivadorAdMob.Instance != null) {
			// The iOS id is used only on an iPhone player; Android and every other platform, the
			// editor included, get the Android id.
			MeldeLia.PrivadorAdMob.Instance.RequestSplash (Application.platform == RuntimePlatform.IPhonePlayer ? m_iOS_InterstiatialAdUintId_splash : m_android_InterstitialAd_splash);
		}
	}

	/// <summary>
	/// The counter grows on each wait, giving waits of 2×0, 2×1 and 2×2 seconds: InMobi is
	/// requested first, AdMob about 2 s later and Mobvista about 6 s after the start.
	/// </summary>
	private IEnumerator RequestInterstitial() {
        float timeToWait = 2f;
        int counter = 0;
		yield return new WaitForSeconds(timeToWait * (counter++));

		/////Request InMobiInterstitial ads
		if (MeldeLia.PrivadorInMobi.Instance != null) {
			MeldeLia.PrivadorInMobi.Instance.RequestInterstitial (Application.platform == RuntimePlatform.IPhonePlayer ? m_iOS_InMobiInterstitial : m_android_InMobiInterstitial);
		}


		yield return new WaitForSeconds(timeToWait * (counter++));

		/////Request admob Interstitial ads
		if (MeldeLia.PrivadorAdMob.Instance != null) {
            MeldeLia.PrivadorAdMob.Instance.RequestInterstitial (Application.platform == RuntimePlatform.IPhonePlayer ? m_iOS_InterstiatialAdUintId : m_android_InterstiatialAdUintId);
		}



		yield return new WaitForSeconds (timeToWait * (counter++));
		//Request Mobvista Interstitial ads
		if (MeldeLia.PrivadorMobvista.Instance != null) {
			MeldeLia.PrivadorMobvista.Instance.RequestInterstitial ();
		}
	}

    private void RequestInterstital_RewardVideo()
    {
		//admob RewardVideo
		if (MeldeLia.PrivadorAdMob.Instance != null) {
			// PrivadorAdMob keeps this id and re-requests the reward video with it after each
			// reward.
			MeldeLia.PrivadorAdMob.Instance.RequestInterstital_RewardVideo (m_android_Interstiatial_RewardVideoId);
		}
    }

    #region Utilities

    #region Show and Hide Interstitial

    /// <summary>
    /// Determines whether this instance is interstitial available.
    /// </summary>
    /// <param name="includeAdmob">As ShowInterstitial's: with false AdMob's answer is not asked.</param>
    /// <returns><c>true</c> if this instance is interstitial available; otherwise, <c>false</c>.</returns>
    public bool IsInterstitialAvailable(bool includeAdmob = true){
        // Returns true on the first ready network, asked in the order AdView, AdMob, Mobvista,
        // InMobi.
        if (MeldeLia.PrivadorAdView.Instance != null)
        {
            if (MeldeLia.PrivadorAdView.Instance.IsInterstitialReady) return true;
        }
        #region Admob Intertitial

        // Only AdMob's regular interstitial is checked here, so a loaded AdMob splash on its own
        // can leave this false even though ShowInterstitial would show it.
        if (includeAdmob && MeldeLia.PrivadorAdMob.Instance != null) {
			if (MeldeLia.PrivadorAdMob.Instance.IsInterstitialLoaded) return true;
		}
		#endregion

		#region Mobvista Intertitial
        if (MeldeLia.PrivadorMobvista.Instance != null)
        {
                if (MeldeLia.PrivadorMobvista.Instance.IsInterstitialAdAvailable) return true;
        }

        #endregion


        #region InMobi Intertitial

        if (MeldeLia.PrivadorInMobi.Instance != null) {
			if (MeldeLia.PrivadorInMobi.Instance.IsInterstitialAdLoaded ()) return true;
		}
		#endregion

        return false;
	}

	/// <summary>
	/// Shows the splash interstitial.
	/// </summary>
	public void Show_SplashInterstitial(){
		if (MeldeLia.PrivadorAdMob.Instance != null) {
			if (MeldeLia.PrivadorAdMob.Instance.IsSplashInterstitialLoaded) {
				MeldeLia.PrivadorAdMob.Instance.ShowSplashInterstitial ();
			}
		}
	}

	/// <summary>
	/// Show the ads with specific Ad networks, if failed then other network ads is shown.
	/// </summary>
	/// <param name="includeAdmob">If set to <c>true</c> include admob.</param>
	public void ShowInterstitial(bool includeAdmob){

		// Order of preference is AdMob splash, AdMob interstitial, then InMobi, then Mobvista;
		// includeAdmob false skips both AdMob ads.
		bool adShown = false;
		#region admob

		if (includeAdmob) {
			Debug.LogError ("Admob is called");
			if (MeldeLia.PrivadorAdMob.Instance != null && MeldeLia.PrivadorAdMob.Instance.IsSplashInterstitialLoaded) {
				Debug.LogError ("Admob loaded");
				Show_SplashInterstitial ();
				// The splash has priority, so while it stays loaded the regular AdMob interstitial
				// is not shown by this method.
				adShown = true;
			} else if (MeldeLia.PrivadorAdMob.Instance != null && MeldeLia.PrivadorAdMob.Instance.IsInterstitialLoaded) {
				Debug.LogError ("Admob splash not loaded");
				Debug.Log ("PrivadorIntertitial - PrivadorAdmob interstitial show called");
				MeldeLia.PrivadorAdMob.Instance.ShowInterstitial ();
				adShown = true;
			} else {
				Debug.LogError ("Admob intertitial was unalbe to load");
			}
		}
		#endregion

            #region InMobi
            // adShown is set only by the AdMob branch; it keeps the other networks from showing a
            // second ad in the same call.
            if (!adShown) {
                Debug.LogError("Other Ad called");
                if (MeldeLia.PrivadorInMobi.Instance != null && MeldeLia.PrivadorInMobi.Instance.IsInterstitialAdLoaded())
                {
                    Debug.Log("PrivadorIntertitial - PrivadorInMobi interstitial show called");
                    MeldeLia.PrivadorInMobi.Instance.ShowInterstitialAd();
                }
                #region Mobvista
                else if (MeldeLia.PrivadorMobvista.Instance != null && MeldeLia.PrivadorMobvista.Instance.IsInterstitialAdAvailable) {
                    Debug.Log("PrivadorIntertitial - PrivadorMobvista interstitial show called");
                    MeldeLia.PrivadorMobvista.Instance.ShowInterstitial();
                }
                #endregion
                else
                {
                    Debug.Log("PrivadorIntertitial - None of the Interstitials is not ready yet.");
                    // With nothing ready the call shows nothing and does not invoke
                    // OnInterstitialClosed. It restarts the staggered requests instead, and each
                    // call on this path starts another coroutine.
                    StartCoroutine (RequestInterstitial ());
                }
            }
            #endregion
	}


    /// <summary>
    /// Shows the interstitial reward video Ad.
    /// This is AdMob Interstitial + Reward Video Ad
    /// </summary>
    public void Show_InterstitialRewardVideoAd()
    {
		if (MeldeLia.PrivadorAdMob.Instance != null) {

			// Passing null leaves the reward handler set by an earlier
			// ShowAdMob_InterstitialRewardVideoAd call in place instead of clearing it.
			MeldeLia.PrivadorAdMob.Instance.ShowAdMob_InterstitialRewardVideoAd (null);
		}

    }

    #endregion
    #endregion

}
