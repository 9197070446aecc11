// The wrappers the first scene holds and keeps across loads: interstitials, rewarded video, banner, analytics,
// Facebook, Play Games, the first ad requests, and the common board's manager (it answers the network checks that the
// menu, the shops and the board make, and draws the board's pages; after the board the game goes on to the main
// menu). Each keeps itself (DontDestroyOnLoad) in its own Awake; the Mobvista bridges (rewardwallBridge,
// interstitialBridge) are made by the code when Mobvista starts.
using MeldeLia;
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		static partial void BuildPersistent()
		{
			new GameObject("PrivadorIntertitial", typeof(PrivadorIntertitial));
			new GameObject("PrivadorVideoAds", typeof(PrivadorVideoAds));
			new GameObject("PrivadorBannerAds", typeof(PrivadorBannerAds));
			new GameObject("PrivadorAnalytics", typeof(PrivadorAnalytics));
			new GameObject("PrivadorFb", typeof(PrivadorFb));
			new GameObject("PrivadorInit", typeof(PrivadorInit));
			new GameObject("PrivadorGPGS", typeof(Privador.PrivadorGPGS));
			new GameObject("GCManager", typeof(GCManager)).GetComponent<GCManager>().nextScene = "MainMenu";
		}
	}
}
