// The ad, analytics, Facebook and Play Games wrappers kept from the first scene, reached as the game calls them.
using System.Collections.Generic;
using System.Linq;
using Facebook.Unity;
using GooglePlayGames;
using MeldeLia;
using Privador;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Each test starts a session on the main menu, or a level for the analytics one, runs host
	/// commands through it, and checks the log, PlayerPrefs and the SDK wrappers' recorded state.
	/// </summary>
	public class AdsTests
	{
		/// <summary>
		/// Counts log lines that contain the text, so a line holding it twice counts once. Callers
		/// take a count before acting and subtract it, so lines logged during setup are left out.
		/// </summary>
		static int Logged(string text) { return Engine.Log.Count(l => l.Contains(text)); }

		[Fact]
		public void EachInterstitialCallShowsAtMostOneAdInOrderAndTheQuitPopupShowsOneBeforeQuitting()
		{
			using var s = new Session("MainMenu");
			s.Run("frames 40\nclick ui:Yes");
			// Baselines are taken after the Yes press, so only ads shown from here on are counted;
			// closed counts close events from here on too.
			int inMobi = Logged("InMobi - InterstitalAdDisplayed"), mobvista = Logged("Mobvista onInterstitialShowSuccess"), closed = 0;
			PrivadorIntertitial.GetInstance().OnInterstitialClosed += () => closed++;
			// Twelve calls in all, two per round, with 200 frames between rounds so each shown ad
			// can close and the next can load.
			for (int round = 0; round < 6; round++)
			{
				PrivadorIntertitial.GetInstance().ShowInterstitial(false);
				PrivadorIntertitial.GetInstance().ShowInterstitial(false);
				s.Run("frames 200");
			}
			// Each round: InMobi's ad, then Mobvista's until it has closed four, then none ready and a new request.
			Assert.Equal(6, Logged("InMobi - InterstitalAdDisplayed") - inMobi);
			Assert.Equal(4, Logged("Mobvista onInterstitialShowSuccess") - mobvista);
			// This count is not subtracted from a baseline, so it also asserts that no line before
			// the loop held the text.
			Assert.Equal(2, Logged("None of the Interstitials"));
			// Worked: 6 InMobi ads plus 4 Mobvista ads make 10 shown and 10 closed; the other 2 of
			// the 12 calls find nothing ready.
			Assert.Equal(10, closed);
			// Escape opens the quit popup; its YES shows one more InMobi ad, the seventh, and then
			// quits.
			s.Run("key Escape\nclick ui:YES\nframes 5");
			Assert.Equal(7, Logged("InMobi - InterstitalAdDisplayed") - inMobi);
			Assert.True(Engine.HasQuit);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void TheQuitPopupsYesQuitsAtOnceWhenOnlyAdMobHoldsAnInterstitial()
		{
			using var s = new Session("MainMenu");
			s.Run("frames 40\nclick ui:Yes\nkey Escape\nframes 2");
			// After the popup opens, AdMob is holding a loaded interstitial.
			Assert.True(PrivadorAdMob.Instance.IsInterstitialLoaded);
			// InMobi's next ad is still loading and Mobvista has none: YES, pressed now, has nothing to show.
			PrivadorInMobi.Instance.RequestInterstitial("");
			PrivadorMobvista.Instance.IsInterstitialAdAvailable = false;
			// The handler is invoked directly rather than through a host click, which would run it
			// only at the start of the next frame, so HasQuit is checked with no frame run.
			GameObject.Find("Canvas/QuitPopup/Yes").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
			Assert.True(Engine.HasQuit);
		}

		[Fact]
		public void WatchVideoCreditsFiftyCoinsOncePerFinishedVideo()
		{
			using var s = new Session("MainMenu");
			s.Run("frames 40\nclick ui:Yes");
			Assert.Equal(50, PlayerPrefs.GetInt("TotalCoins"));
			// Both menus show the coins.
			string menu = s.Run("click ui:WatchVideo\nframes 30\nscreen");
			Assert.Contains("ui text \"100\"", menu);
			Assert.Contains("text CoinsText: 100", menu);
			Assert.Equal(100, PlayerPrefs.GetInt("TotalCoins"));
			// Ninety frames pass before the second video; it adds another 50, making 150.
			s.Run("frames 90\nclick ui:WatchVideo\nframes 30");
			Assert.Equal(150, PlayerPrefs.GetInt("TotalCoins"));
			// With no InMobi video, Mobvista's plays: closed before its end, as its SDK reports it, it pays nothing.
			PrivadorVideoAds.GetInstance().inMobiVideoAdunityId = null;
			s.Run("click ui:WatchVideo");
			// The close message goes by name to the bridge object, and converted false in its JSON
			// marks the video as not finished.
			GameObject.Find("rewardwallBridge").SendMessage("onAdClose", "{\"converted\":false,\"rewardName\":\"\"}");
			s.Run("frames 30");
			Assert.Equal(150, PlayerPrefs.GetInt("TotalCoins"));
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void TheBannerShowsHidesAndIsDestroyed()
		{
			using var s = new Session("MainMenu");
			s.Run("frames 2");
			Assert.True(PrivadorInMobi.Instance.IsBannerAdDisplayed);
			// Hiding takes effect at once, with no frame run; showing again needs one frame before
			// the banner counts as loaded.
			Ads.Instance.HideBanner();
			Assert.False(PrivadorInMobi.Instance.IsBannerAdDisplayed);
			Ads.Instance.ShowBanner();
			s.Run("frames 1");
			Assert.True(Ads.Instance.IsBannerLoaded());
			PrivadorBannerAds.Instance.DestoryBanner();
			Assert.False(Ads.Instance.IsBannerLoaded());
		}

		[Fact]
		public void AVictorysAnalyticsReachFlurryWithTheirParameters()
		{
			using var s = new Session("CourtRoom_Lvl01");
			s.Run("frames 100");
			// The level's end is forced by setting the player's state, not by playing to it.
			GameObject.FindWithTag("Player").GetComponent<KCDNController>().ChangePlayerState(KCDNController.CharacterState.Victory);
			s.Run("frames 2");
			var events = Analytics.Flurry.Instance.Events;
			Assert.Contains(events, e => e.name == "Total_Victory_Count" && e.parameters == null);
			// Alongside the named counter event, an event with an empty name carries the level's
			// collected coins as the parameter value "0".
			Assert.Contains(events, e => e.name == "" && e.parameters.GetValueOrDefault("CourtRoom_Lvl01_Collected_coins") == "0");
		}

		[Fact]
		public void FacebookLoginShareInviteAndPhotoPostCallBack()
		{
			using var s = new Session("MainMenu");
			var fb = PrivadorFb.GetInstance();
			var answers = new List<bool>();
			// Login and the photo post each answer through answers.Add, so two true answers are
			// expected in the order they come in.
			fb.CallFBLogin(answers.Add);
			s.Run("frames 2");
			fb.StartCoroutine(fb.FBShare());
			fb.StartCoroutine(fb.FBInvite());
			fb.PostImageData(new Texture2D(4, 4), answers.Add);
			s.Run("frames 3");
			Assert.Equal(new[] { true, true }, answers);
			Assert.Single(FB.Shares);
			Assert.Single(FB.Requests);
			Assert.Equal(new[] { "POST me/photos" }, FB.Posts);
		}

		[Fact]
		public void PlayGamesSignsInReportsAndShowsItsScreens()
		{
			using var s = new Session("MainMenu");
			var gpgs = PrivadorGPGS.Instance;
			// Signing out first makes the GPGS button's press start a sign-in.
			gpgs.SignOut();
			// Signed out, the screen asked for opens once the sign-in it starts succeeds.
			s.Run("frames 40\nclick ui:Yes\nclick 3d:GPGSBtn\nframes 40\nclick 3d:GPGS_Achievements\nframes 5\nclick 3d:GPGS_Leaderboards\nframes 5");
			Assert.True(gpgs.isLoggedIn());
			Assert.Equal(1, Logged("Social: achievements UI shown"));
			Assert.Equal(1, Logged("Social: leaderboards UI shown"));
			gpgs.IncrementAchievement("BloodLust", "YOUR_ACHIEVEMENT_ID_BLOOD_LUST", 1);
			gpgs.IncrementAchievement("BloodLust", "YOUR_ACHIEVEMENT_ID_BLOOD_LUST", 1);
			gpgs.PostToLeaderBoards("Headshots", "YOUR_LEADERBOARD_ID_HEADSHOTS", 3);
			s.Run("frames 2");
			// Two increments of one step each sum to 2 steps; the leaderboard keeps the posted
			// score of 3.
			Assert.Equal(2, PlayGamesPlatform.Instance.Steps["YOUR_ACHIEVEMENT_ID_BLOOD_LUST"]);
			Assert.Equal(3, PlayGamesPlatform.Instance.Scores["YOUR_LEADERBOARD_ID_HEADSHOTS"]);
			Assert.Empty(Engine.Exceptions);
		}
	}
}
