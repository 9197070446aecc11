// Stand-in for the InMobi SDK's plug-in, banner and interstitial. Compiled with src (src/Game.csproj includes this
// folder), beside the SDK's own src/InMobiAds/Api/AdEventArgs.cs whose types its events carry. A load succeeds on
// the next frame, and a loaded banner is on screen; a shown interstitial is displayed and then dismissed on the
// frames after, and is used up until loaded again.
using System;
using UnityEngine;

namespace InMobiAds.Api
{
	public enum InMobiAdPosition { TopCenter }

	public class InMobiPlugin
	{
		public InMobiPlugin(string accountId) { Debug.Log("InMobi: started for account " + accountId); }
		public void SetLogLevel(string logLevel) { }
	}

	public class BannerAd
	{
		public event EventHandler<EventArgs> OnAdLoadSucceeded, OnAdDisplayed, OnAdDismissed, OnUserLeftApplication;
		public event EventHandler<AdLoadFailedEventArgs> OnAdLoadFailed;
		public event EventHandler<AdInteractionEventArgs> OnAdInteraction;
		bool m_Destroyed;

		public BannerAd(string placementId, int width, int height, int position) { }
		public void LoadAd()
		{
			Engine.NextFrame(() =>
			{
				if (m_Destroyed) return;
				OnAdLoadSucceeded?.Invoke(this, EventArgs.Empty);
				OnAdDisplayed?.Invoke(this, EventArgs.Empty);
			});
		}
		public void DestroyAd() { m_Destroyed = true; }
	}

	public class InterstitialAd
	{
		public event EventHandler<EventArgs> OnAdLoadSucceeded, OnAdReceived, OnAdDisplayed, OnAdDisplayFailed, OnAdDismissed, OnUserLeftApplication;
		public event EventHandler<AdLoadFailedEventArgs> OnAdLoadFailed;
		bool m_Ready;

		public InterstitialAd(string placementId) { }
		public void LoadAd()
		{
			Engine.NextFrame(() =>
			{
				OnAdReceived?.Invoke(this, EventArgs.Empty);
				m_Ready = true;
				OnAdLoadSucceeded?.Invoke(this, EventArgs.Empty);
			});
		}
		public bool isReady() { return m_Ready; }
		public void Show()
		{
			if (!m_Ready) return;
			m_Ready = false;
			Engine.NextFrame(() => { OnAdDisplayed?.Invoke(this, EventArgs.Empty); Engine.NextFrame(() => OnAdDismissed?.Invoke(this, EventArgs.Empty)); });
		}
	}
}
