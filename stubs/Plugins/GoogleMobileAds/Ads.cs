// Stand-in for Google Mobile Ads' interstitial, banner and rewarded video. A load succeeds on the next frame; a
// show raises opening and then closed on the frames after; a rewarded video is watched to the end, so it
// reports its reward before it closes. A shown ad is used up until loaded again.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdFailedToLoadEventArgs : EventArgs { public string Message { get; set; } }
	public class Reward : EventArgs { }

	public class InterstitialAd
	{
		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		bool m_Loaded;

		public InterstitialAd(string adUnitId) { }
		public void LoadAd(AdRequest request) { Engine.NextFrame(() => { m_Loaded = true; OnAdLoaded?.Invoke(this, EventArgs.Empty); }); }
		public bool IsLoaded() { return m_Loaded; }
		public void Show()
		{
			if (!m_Loaded) return;
			m_Loaded = false;
			Engine.NextFrame(() => { OnAdOpening?.Invoke(this, EventArgs.Empty); Engine.NextFrame(() => OnAdClosed?.Invoke(this, EventArgs.Empty)); });
		}
	}

	// A loaded banner is on screen until hidden or destroyed.
	public class BannerView
	{
		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		bool m_Destroyed;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }
		public void LoadAd(AdRequest request)
		{
			Engine.NextFrame(() => { if (!m_Destroyed) { Debug.Log("AdMob banner shown"); OnAdLoaded?.Invoke(this, EventArgs.Empty); } });
		}
		public void Show() { if (!m_Destroyed) Debug.Log("AdMob banner shown"); }
		public void Hide() { if (!m_Destroyed) Debug.Log("AdMob banner hidden"); }
		public void Destroy() { m_Destroyed = true; Debug.Log("AdMob banner destroyed"); }
	}

	public class RewardBasedVideoAd
	{
		static RewardBasedVideoAd s_Instance;
		static RewardBasedVideoAd() { Engine.OnReset += () => s_Instance = null; }
		public static RewardBasedVideoAd Instance { get { return s_Instance ?? (s_Instance = new RewardBasedVideoAd()); } }

		public event EventHandler<Reward> OnAdRewarded;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		bool m_Loaded;

		public void LoadAd(AdRequest request, string adUnitId) { Engine.NextFrame(() => m_Loaded = true); }
		public bool IsLoaded() { return m_Loaded; }
		public void Show()
		{
			if (!m_Loaded) return;
			m_Loaded = false;
			Engine.NextFrame(() => { OnAdRewarded?.Invoke(this, new Reward()); Engine.NextFrame(() => OnAdClosed?.Invoke(this, EventArgs.Empty)); });
		}
	}
}
