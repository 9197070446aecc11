/*
 * Routes the game's ad calls to plugin-side objects for interstitials, banners and rewarded video.
 * Ads is a lazily created singleton. Every public method looks up the plugin object again on each
 * call and keeps no ad state of its own. Callers are expected to request an interstitial or
 * banner, check the matching Is...Loaded method, and then show it. The video completion callback
 * and the network order list are private state, read only by the internal methods.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Privador.UI;
using GoogleMobileAds.Api;
using MeldeLia;

namespace Privador {
    /// <summary>
    /// Single shared front end over the plugin's banner, interstitial and rewarded video objects;
    /// each call fetches the plugin object through its own GetInstance (or Instance).
    /// </summary>
    public class Ads
    {
        #region Define Singleton

        /// <summary>
        /// Defines an instance of the Ads.
        /// </summary>
        private static Ads _instance;

        /// <summary>
        /// Gets a reference to the Ads singleton. 
        /// </summary>
        /// <value>An instance of the Ads class.</value>
        public static Ads Instance
        {
            // The instance is created with new on first access, because Ads is a plain class
            // rather than a component. Later reads return that same object.
            get
            {
                if (_instance == null)
                    _instance = new Ads();

                return _instance;
            }

        }

        #endregion

        private enum AdNetworks
        {
            Vungle,
            Unity,
            None
        };

        private enum VideoAd_SuccessType
        {
            Skipped,
            Finished,
            Failed,
            None
        };

        /// <summary>
        /// Consumed once by VideoAd_Callback, which clears it after reporting a result.
        /// </summary>
        UnityAction<bool> _videoAdFinishedEvent;
        GameObject popUp;

        /// <summary>
        /// Holds Unity first, then Vungle.
        /// </summary>
        List<AdNetworks> adNetworksOrder = new List<AdNetworks>{ AdNetworks.Unity, AdNetworks.Vungle};

        #region External Methods

        public bool IsInterstitialLoaded()
        {
            return PrivadorIntertitial.GetInstance().IsInterstitialAvailable();
        }

        public bool IsBannerLoaded()
        {
            // Loaded state is read from PrivadorInMobi, while ShowBanner and RequestBanner both go
            // through PrivadorBannerAds.
            return PrivadorInMobi.Instance.IsBannerAdLoaded;
        }

        public bool IsRewardVideoLoaded()
        {
           return PrivadorVideoAds.GetInstance().isRewardAdAvailable();
        }

        public void ShowVideo(bool isReward, UnityAction<bool> onAdCompletionEvent = null)
        {
            PrivadorVideoAds.GetInstance().ShowAd(onAdCompletionEvent);
        }

        public void ShowBanner()
        {
            // Logged at error level, so every call shows up as an error in the Unity console.
            Debug.LogError("Privador.Ads.ShowBanner");
            PrivadorBannerAds.Instance.ShowBanner();
        }

        public void HideBanner(){
             PrivadorBannerAds.Instance.HideBanner();
        }

        public void ShowInterstitial(bool isAtSplash)
        {
            Debug.LogError("Privador.Ads.ShowInterstitial");
            PrivadorIntertitial.GetInstance().ShowInterstitial(isAtSplash);
        }

        public void RequestRewardVideo()
        {
            
        }

        public void RequestBanner(AdPosition adPlacement = AdPosition.TopLeft)
        {
            PrivadorBannerAds.Instance.RequestBanner();
        }

        public void RequestInterstitial(bool atSplash)
        {
            Debug.LogError("Privador.Ads.RequestInterstitial");
            // A splash interstitial is requested directly. Otherwise the interstitial object
            // starts its RequestInterstitial coroutine, which is looked up by name at runtime, so
            // renaming that method breaks this call without any compile error.
            if (atSplash)
                PrivadorIntertitial.GetInstance().Request_SplashInterstitial();
            else
                PrivadorIntertitial.GetInstance().StartCoroutine("RequestInterstitial");
        }

        #endregion

        #region Internal Methods

        void VideoAd_Callback(VideoAd_SuccessType result)
        {
            // Only Finished reports true. Skipped and Failed both report false, and None invokes
            // nothing.
            switch (result)
            {
                case VideoAd_SuccessType.Skipped:
                    _videoAdFinishedEvent(false);
                    break;
                case VideoAd_SuccessType.Finished:
                    _videoAdFinishedEvent(true);
                    break;
                case VideoAd_SuccessType.Failed:
                    _videoAdFinishedEvent(false);
                    break;
            }

            // Cleared after every result, including None, so a later result cannot reach the same
            // handler again.
            _videoAdFinishedEvent = null;
        }

        void ShowNoVideo_Popup()
        {
            UIPopUpManager.Instance.ShowPopup("Video Not Loaded !!", 3f);
        }

        void VideoAdLoop(AdNetworks _adnetwork)
        {

            switch(_adnetwork)
            {
                case AdNetworks.Unity:
                break;
                case AdNetworks.Vungle:
                break;
            }
        }
        #endregion

    }


}
