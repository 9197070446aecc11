using System.Collections.Generic;
using System.Linq;
using Facebook.Unity;
using GooglePlayGames;
using MeldeLia;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class AdsTests
	{
		static int Logged(string text) { return Engine.Log.Count(l => l.Contains(text)); }

		[Fact]
		public void EachInterstitialCallShowsAtMostOneAdInOrderAndAsksAgainWhenNoneIsReady()
		{
			using var s = new Session("MainMenu");
			s.Run("frames 10");
			int inMobi = Logged("InMobi - InterstitalAdDisplayed"), mobvista = Logged("Mobvista onInterstitialShowSuccess");
			for (int round = 0; round < 6; round++)
			{
				PrivadorIntertitial.GetInstance().ShowInterstitial(false);
				PrivadorIntertitial.GetInstance().ShowInterstitial(false);
				s.Run("frames 200");
			}
			// Each round: InMobi's ad, then Mobvista's until it has closed four, then none ready and a new request.
			Assert.Equal(6, Logged("InMobi - InterstitalAdDisplayed") - inMobi);
			Assert.Equal(4, Logged("Mobvista onInterstitialShowSuccess") - mobvista);
			Assert.Equal(2, Logged("None of the Interstitials"));
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void TheBannerShowsHidesAndIsDestroyed()
		{
			using var s = new Session("MainMenu");
			s.Run("frames 2");
			Assert.True(PrivadorInMobi.Instance.IsBannerAdDisplayed);
			PrivadorBannerAds.Instance.HideBanner();
			Assert.False(PrivadorInMobi.Instance.IsBannerAdDisplayed);
			PrivadorBannerAds.Instance.ShowBanner();
			s.Run("frames 1");
			Assert.True(PrivadorInMobi.Instance.IsBannerAdDisplayed);
			PrivadorBannerAds.Instance.DestoryBanner();
			s.Run("frames 1");
			Assert.False(PrivadorInMobi.Instance.IsBannerAdLoaded);
		}

		[Fact]
		public void AnalyticsEventsReachFlurryWithTheirParameters()
		{
			using var s = new Session("MainMenu");
			s.Run("frames 2");
			PrivadorAnalytics.GetInstance().LogDict(new Dictionary<string, string> { ["CourtRoom_Lvl01_Collected_coins"] = "30" });
			var events = Analytics.Flurry.Instance.Events;
			Assert.Contains(events, e => e.name == "" && e.parameters["CourtRoom_Lvl01_Collected_coins"] == "30");
		}

		[Fact]
		public void FacebookLoginShareInvitePhotoPostCallBack()
		{
			using var s = new Session("MainMenu");
			var fb = PrivadorFb.GetInstance();
			var answers = new List<bool>();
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
	}
}
