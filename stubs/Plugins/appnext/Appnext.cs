// Stand-in for the appnext SDK's interstitial and full-screen video. A load succeeds on the next frame; a shown ad
// closes on the next frame and is used up until loaded again.
using System;
using UnityEngine;

namespace appnext
{
	public class Ad
	{
		public event Action<Ad> onAdLoadedDelegate, onAdClosedDelegate;
		public event Action<Ad, string> onAdErrorDelegate;
		bool m_Loaded;

		public Ad(string placementID) { }
		public void loadAd() { Engine.NextFrame(() => { m_Loaded = true; onAdLoadedDelegate?.Invoke(this); }); }
		public bool isAdLoaded() { return m_Loaded; }
		public void showAd()
		{
			if (!m_Loaded) return;
			m_Loaded = false;
			Engine.NextFrame(() => onAdClosedDelegate?.Invoke(this));
		}
	}

	public class Interstitial : Ad
	{
		public Interstitial(string placementID) : base(placementID) { }
	}

	public class FullscreenVideo : Ad
	{
		public FullscreenVideo(string placementID) : base(placementID) { }
	}
}
