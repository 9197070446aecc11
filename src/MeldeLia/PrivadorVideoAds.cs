/*
 * Keeps one persistent instance that sets up several video ad sources on timed coroutines and
 * reports the outcome of each rewarded showing to a caller's callback. Awake schedules the delayed
 * setup steps and, when an ad unit id is set, loads a reward-based video. Start hooks the finish
 * events of Vungle, the AdMob interstitial reward video and Mobvista, and all of them feed
 * HandleShowResult. ShowAd stores the caller's callback in _onSuccessEvent and shows the first
 * ready ad. HandleShowResult passes true for a completed view and false otherwise, then clears the
 * callback, so each callback answers a single showing.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;
using System;
using GoogleMobileAds.Api;

namespace MeldeLia
{
    public class PrivadorVideoAds : MonoBehaviour
    {
        /// <summary>
        /// Names the setup steps Awake schedules; Mobvista setup is split into an init step and a
        /// request step so each can get its own delay.
        /// </summary>
        private enum AdNetworks
        {
            Vungle,
            Unity,
            Mobvista,
            Mobvista_Init_VideoAds,
            Mobvista_Request_VideoAds,
            None
        };

        /// <summary>
        /// Outcome of one showing; the finish handlers in Start map a completed view to Finished
        /// and anything else to Skipped.
        /// </summary>
        private enum ShowResult
        {
            Finished,
            Skipped,
            Failed
        };

        public string inMobiVideoAdunityId;

        /// <summary>
        /// Callback of the pending showing: ShowAd sets it only while it is null, and
        /// HandleShowResult invokes it once and clears it.
        /// </summary>
        UnityAction<bool> _onSuccessEvent;
        UnityAction _onFailedEvent;

        /// <summary>
        /// Set by the first Awake; GetInstance returns null until then.
        /// </summary>
        private static PrivadorVideoAds _instance;

        private RewardBasedVideoAd inmobiVideoID;

        private AdRequest adrequest;

        public static PrivadorVideoAds GetInstance()
        {
            return _instance;
        }

        private void Awake()
        {
            // The first instance to wake keeps the slot; later copies destroy their GameObject and
            // return before scheduling anything, so setup runs only once.
            if (_instance == null)     //Check if instance already exists
            {
                _instance = this;    //if not, set instance to this
            }
            //If instance already exists and it's not this:
            if (_instance != this)
            {
                Destroy(gameObject); //Then destroy this.
                return;
            }

            // Keeps the instance, its coroutines and its event subscriptions alive across scene
            // loads.
            DontDestroyOnLoad(this); //Sets this to not be destroyed when reloading scene

            // All four coroutines start now and count their delays from this moment. Mobvista init
            // at 4 s therefore runs one second before its request at 5 s, and Vungle follows at 6
            // s.
            StartCoroutine(InitilizeAdNetwork(AdNetworks.Mobvista_Init_VideoAds, 4.0f));
            StartCoroutine(InitilizeAdNetwork(AdNetworks.Mobvista_Request_VideoAds, 5.0f));
            StartCoroutine(InitilizeAdNetwork(AdNetworks.Vungle, 6.0f));
            StartCoroutine(InitilizeAdNetwork(AdNetworks.Unity, 15.0f));
            // Without an ad unit id no reward video is loaded and adrequest stays null.
            if (!string.IsNullOrEmpty(inMobiVideoAdunityId))
            {
                adrequest = createAdRequest();
                RewardBasedVideoAd.Instance.LoadAd(adrequest, inMobiVideoAdunityId);
            }

        }

        private void OnEnable()
        {
            // Uses the same check as OnDisable, so the handlers removed there are exactly the ones
            // added here.
            if (!string.IsNullOrEmpty(inMobiVideoAdunityId))
            {
                RewardBasedVideoAd.Instance.OnAdClosed += InmobiVideoAdClosed;
                RewardBasedVideoAd.Instance.OnAdFailedToLoad += InmobiVideoAdFailedToLoad;
            }
        }

        private void OnDisable()
        {
            if (!string.IsNullOrEmpty(inMobiVideoAdunityId))
            {
                RewardBasedVideoAd.Instance.OnAdClosed -= InmobiVideoAdClosed;
                RewardBasedVideoAd.Instance.OnAdFailedToLoad -= InmobiVideoAdFailedToLoad;
            }
        }

        void InmobiVideoAdFailedToLoad(System.Object sender, AdFailedToLoadEventArgs args)
        {
            Debug.Log("Inmobi video failed to load - " + args.Message);
        }

        /// <summary>
        /// Reloads with the request and id from Awake as soon as an ad closes, so the next ShowAd
        /// can find one already loaded.
        /// </summary>
        void InmobiVideoAdClosed(System.Object sender, EventArgs args)
        {
            RewardBasedVideoAd.Instance.LoadAd(adrequest, inMobiVideoAdunityId);
        }

        // Use this for initialization
        void Start()
        {
            // The three sources report through different types, a Vungle args object and two
            // bools, and are all reduced to Finished or Skipped. The caller therefore gets true
            // only for a full view.
            Vungle.onAdFinishedEvent += (args) =>
            {
                if (args.IsCompletedView)
                {
                    HandleShowResult(ShowResult.Finished);
                }
                else
                {
                    HandleShowResult(ShowResult.Skipped);
                }
            };

            PrivadorAdMob.Instance.onInterstitialRewardVideoFinishedEvent += (aruguments) =>
            {
                if (aruguments)
                {
                    HandleShowResult(ShowResult.Finished);
                }
                else
                {
                    HandleShowResult(ShowResult.Skipped);
                }
            };

            PrivadorMobvista.Instance.onRewardVideoAdFinishedEvent += (arug) =>
            {
                if (arug)
                {
                    HandleShowResult(ShowResult.Finished);
                }
                else
                {
                    HandleShowResult(ShowResult.Skipped);
                }
            };
        }

        /// <summary>
        /// Waits the given delay, then runs the setup step for that network.
        /// </summary>
        IEnumerator InitilizeAdNetwork(AdNetworks adNetwork, float delayTime)
        {
            yield return new WaitForSeconds(delayTime);
            switch (adNetwork)
            {
                case AdNetworks.Vungle:
                    Vungle.init("YOUR_VUNGLE_ANDROID_APP_ID", "YOUR_VUNGLE_IOS_APP_ID", string.Empty);
                    Debug.Log("Vungle ADs Init called");
                    break;
                case AdNetworks.Mobvista_Init_VideoAds:
                    PrivadorMobvista.Instance.InitVideoAds ();
                    Debug.Log("Mobvista InitVideo ADs called");
                    break;
                case AdNetworks.Mobvista_Request_VideoAds:
                    PrivadorMobvista.Instance.RequestVideoAds();
                    Debug.Log("Mobvista Request video ADs called");
                    break;
            }
        }

        void Vungle_onLogEvent(string obj)
        {
            Debug.Log(obj);
        }
            

        public void RequestMobvistaInterstitial()
        {
            PrivadorMobvista.Instance.RequestInterstitial();
        }

        public void LoadMobvistaInterstitial()
        {
            PrivadorMobvista.Instance.ShowInterstitial();
        }

        public void RequestMobvistaVideo()
        {
            PrivadorMobvista.Instance.RequestVideoAds();
        }

        public void LoadMobvistaVideo()
        {
            PrivadorMobvista.Instance.ShowVideoAd();
        }

        /// <summary>
        /// Does nothing when no Vungle ad is ready. The result arrives through the
        /// onAdFinishedEvent handler from Start, which answers any callback that ShowAd left
        /// pending.
        /// </summary>
        public void LoadVungleVideo()
        {
            if (Vungle.isAdvertAvailable())
                Vungle.playAdWithOptions(new Dictionary<string, object> { ["incentivized"] = true });
        }

        /// <summary>
        /// Networks are tried in a fixed order: InMobi, then Mobvista, then Vungle.
        /// </summary>
        public void ShowAd(UnityAction<bool> onAdCompletionEvent = null)
        {
            Debug.LogError("Show Video Ads");
            if (inMobiVideoAdunityId != null && RewardBasedVideoAd.Instance.IsLoaded())
            {
                Debug.LogError("InMobi Video Ads");
                // With ??=, a callback still pending from an earlier ShowAd is kept, and this
                // call's callback is dropped.
                _onSuccessEvent ??= onAdCompletionEvent;
                RewardBasedVideoAd.Instance.Show();
            }
            else if (PrivadorMobvista.Instance.IsRewardVideoAvailable)
            {
                Debug.LogError("PrivadorMobvista Video Ads");
                _onSuccessEvent ??= onAdCompletionEvent;
                PrivadorMobvista.Instance.ShowVideoAd();
            }
            else if (Vungle.isAdvertAvailable())
            {
                Debug.LogError("Vungle Video Ads");
                Vungle.playAdWithOptions(new Dictionary<string, object> { ["incentivized"] = true });
                _onSuccessEvent ??= onAdCompletionEvent;
            }
            else
            {
                Debug.LogError("UnityAds Video Ads");
                // When no source is ready nothing is shown and the callback is neither stored nor
                // called. Both reward video sources are asked to load again for a later call.
                RewardBasedVideoAd.Instance.LoadAd(adrequest, inMobiVideoAdunityId);
                PrivadorMobvista.Instance.RequestVideoAds();
            }
        }

        void OnApplicationPause(bool pauseStatus)
        {
        }

        public bool isRewardAdAvailable()
        {
            Debug.Log("AdMob Ads : " + PrivadorAdMob.Instance.IsAdMob_InterstitialRewardVideoAd_Available());
            Debug.Log("Mobvista Ads : " + PrivadorMobvista.Instance.IsRewardVideoAvailable);
            bool UnityAds = false;

            // True when Vungle, Mobvista or the AdMob interstitial reward video has an ad ready.
            // UnityAds is a local false, so it never changes the result.
            return (Vungle.isAdvertAvailable() || PrivadorMobvista.Instance.IsRewardVideoAvailable || UnityAds || PrivadorAdMob.Instance.IsAdMob_InterstitialRewardVideoAd_Available());
        }

        public bool isAdAvailable()
        {
            // Reports Vungle only, unlike isRewardAdAvailable.
            return Vungle.isAdvertAvailable();
        }

        private void HandleShowResult(ShowResult result)
        {
            switch (result)
            {
                case ShowResult.Finished:
                    Debug.Log("Video completed. Offer a reward to the player.");
                    _onSuccessEvent?.Invoke(true);
                    break;
                case ShowResult.Skipped:
                    Debug.LogWarning("Video was skipped.");
					_onSuccessEvent?.Invoke(false);
					break;
                case ShowResult.Failed:
                    Debug.LogError("Video failed to show.");
					_onSuccessEvent?.Invoke(false);
					break;
            }
            // Clearing the callback after every result ties one callback to one showing. A later
            // finish event finds it null and invokes nothing.
            _onSuccessEvent = null;
        }

        private void RaiseEvent(bool isSuccess)
        {
            if (!isSuccess)
            {
                if (_onFailedEvent != null)
				{
					_onFailedEvent.Invoke();
					_onFailedEvent = null;
				}
            }
        }

        /// <summary>
        /// Built once in Awake, and the same request is reused for every later reload.
        /// </summary>
        private AdRequest createAdRequest()
        {
            return new AdRequest.Builder()
                .AddTestDevice("SIMULATOR")
                .AddTestDevice("0123456789ABCDEF0123456789ABCDEF")
                .AddKeyword("game")
                .SetGender(Gender.Male)
                .SetBirthday(new DateTime(1985, 1, 1))
                .TagForChildDirectedTreatment(false)
                .AddExtra("color_bg", "9B30FF")
                .Build();
        }
    }
}
