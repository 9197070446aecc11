// A level's HUD jobs, played from the host: the crosshair and arrow counts, the pause menu, the in-level armoury,
// the potion and supports, the stats, the messages and coin popups, and the tutorial.
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;
using static Game.Tests.Session;

namespace Game.Tests
{
	/// <summary>
	/// Each test plays a level from the host and checks the HUD's textures, the shown text and
	/// colliders, PlayerPrefs, time scale and the hero's state.
	/// </summary>
	public class HudTests
	{
		// A level with the hero in cover.
		static Session InCover(string scene, params (string key, int value)[] prefs)
		{
			var s = Level(scene, prefs);
			// 199 frames is the wait used for the hero to reach cover; callers count their frames
			// from there.
			s.Run("frames 199");
			return s;
		}

		/// <summary>
		/// The HUD's texture name is read on each use, so it follows the arrow in use at that
		/// moment.
		/// </summary>
		static string Crosshair { get { return GameObject.FindWithTag("HUD").GetComponent<HUD>()._guiTexture.texture.name; } }

		[Fact]
		public void CrosshairAndShootButtonFollowTheArrowAndEachShotSpendsOne()
		{
			using var s = InCover("CourtRoom_Lvl01", ("explosiveTipCount", 1), ("splitShotCount", 1), ("rapidFireCount", 1));
			Assert.Equal("CrossHair", Crosshair);
			// Swap moves from the regular arrow to the explosive tip, and the screen shows its
			// count of 1.
			Assert.Contains("explosiveTipCount: 1", s.Run("click swap\nframes 10\nscreen"));
			Assert.Equal("ExplosiveCrossHair", Crosshair);
			s.Run("click ShootExpTip\nframes 30");
			Assert.Equal(0, PlayerPrefs.GetInt("explosiveTipCount"));
			// Select is lazy, so each swap runs only when ToArray enumerates, once per expected
			// name and in order.
			var names = new[] { "SplitCrossHair", "RapidCrossHair", "CrossHair" }.Select(n => { s.Run("click swap\nframes 10"); return Crosshair; });
			Assert.Equal(new[] { "SplitCrossHair", "RapidCrossHair", "CrossHair" }, names.ToArray());
			s.Run("click zoom\nframes 5");
			Assert.Contains(Object.FindObjectsOfType<GUITexture>(), g => g.texture != null && g.texture.name == "FocusEffect");
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void InTapModeTheLastPaidArrowFliesAsPaidThenRegularComes()
		{
			using var s = InCover("CourtRoom_Lvl01", ("ShootingType", 1), ("explosiveTipCount", 1));
			var target = GameObject.FindGameObjectsWithTag("AIUnit").Select(u => u.GetComponent<Archer>()).ToArray();
			// The tap after a HUD button shoots.
			s.Run("click swap\nframes 10\nclick AI_BodyCollider\nframes 40");
			Assert.Equal(0, PlayerPrefs.GetInt("explosiveTipCount"));
			// The explosive hit leaves at least one archer with health below -5000.
			Assert.Contains(target, a => a.m_Behaviours.Health < -5000f);
			Assert.Equal(HL_Arrow.ArrowType.RegularArrow, Hero.GetComponent<KCDNController>().GetCurrArrowType());
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void PauseMenuOptionsAndEscapeThenQuitToTheMenu()
		{
			using var s = InCover("CourtRoom_Lvl01");
			// Pausing stops time and shows the resume collider.
			Assert.Contains("collider resume", s.Run("click pause\nscreen"));
			Assert.Equal(0f, Time.timeScale);
			s.Run("click sound\nclick options\nclick Muzik\nclick GameMode");
			Assert.Equal(0, PlayerPrefs.GetInt("music"));
			Assert.Equal(1, PlayerPrefs.GetInt("ShootingType"));
			Assert.Equal(0, PlayerPrefs.GetInt("sound"));
			// The first Escape still leaves resume on screen; the second, with two frames run,
			// brings pause back and time to 1.
			Assert.Contains("collider resume", s.Run("key Escape\nscreen"));
			Assert.Contains("collider pause", s.Run("key Escape\nframes 2\nscreen"));
			Assert.Equal(1f, Time.timeScale);
			// TAP applies at once: a tap on an enemy shoots at it.
			s.Run("click AI_HeadCollider\nframes 40");
			Assert.Equal(1, GameObject.FindWithTag("HUD").GetComponent<StatTracker>().GetHeadshotsCount());
			// Quitting from the pause menu loads the loading scene.
			s.Run("frames 10\nclick pause\nclick quit\nclick yes\nframes 2");
			Assert.Equal("loading", Application.loadedLevelName);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void ArmouryBuysOnTheSecondTapAndPromptsWhenCoinsAreShort()
		{
			using var s = InCover("CourtRoom_Lvl01", ("TotalCoins", 300));
			// The first tap on the item does not buy it; the count stays 0.
			s.Run("click pause\nclick weapons\nclick explosiveTipButton");
			Assert.Equal(0, PlayerPrefs.GetInt("explosiveTipCount"));
			Assert.Contains("explosiveTipCount: 1", s.Run("click explosiveTipButton\nscreen"));
			// The second tap buys it: 300 coins less 150 leaves 150.
			Assert.Equal(150, PlayerPrefs.GetInt("TotalCoins"));
			// With 150 coins left the catapult's buy asks for confirmation to go to the store.
			Assert.Contains("collider storeConfrYes", s.Run("click catapultButton\nscreen"));
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void PotionHealsAndTheSupportsSpendOneOrOpenTheArmoury()
		{
			using var s = InCover("CourtRoom_Lvl01", ("healthPotionCount", 1), ("reginofFireCount", 1));
			// Waits up to 100 rounds of 30 frames until health is 90 or below, so the potion has
			// room to heal.
			for (int i = 0; i < 100 && healthControl.health > 90; i++) s.Run("frames 30");
			float health = healthControl.health;
			Assert.Contains("healthPotionCount: +", s.Run("click healthpotionButtonHUD\nscreen"));
			// The potion adds 25, capped at 100: 70 becomes 95, and 80 becomes 100.
			Assert.Equal(Mathf.Min(100f, health + 25f), healthControl.health);
			s.Run("frames 10\nclick reginoffireButtonHUD");
			Assert.Equal(KCDNController.CharacterState.SupportRainofArrows, State);
			Assert.Equal(0, PlayerPrefs.GetInt("reginofFireCount"));
			// Waits until the hero is back to aiming before trying the next support.
			for (int i = 0; i < 100 && State != KCDNController.CharacterState.Aim; i++) s.Run("frames 30");
			// With no catapult left, its HUD button opens the armoury at the catapult.
			Assert.Contains("collider catapultButton", s.Run("frames 10\nclick catapultButtonHUD\nscreen"));
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void StatsAreSavedWhenTheLevelEndsAndAchievementsGoToPlayGames()
		{
			using var s = InCover("CourtRoom_Lvl01", ("ShootingType", 1));
			s.Run("click AI_HeadCollider\nframes 90");
			var stats = GameObject.FindWithTag("HUD").GetComponent<StatTracker>();
			Assert.Equal(1, stats.GetArcherKillCount());
			Assert.Equal(100.0, PlayGamesPlatform.Instance.Achievements["YOUR_ACHIEVEMENT_ID_FIRST_BLOOD"]);
			// Quitting the level saves the stats to PlayerPrefs, one of each here.
			s.Run("click pause\nclick quit\nclick yes\nframes 2");
			Assert.Equal(1, PlayerPrefs.GetInt("ArchersKilled"));
			Assert.Equal(1, PlayerPrefs.GetInt("Hedshots"));
			Assert.Equal(1, PlayerPrefs.GetInt("NumArrowsFired"));
		}

		[Fact]
		public void MessagesShowOneAtATimeAndACoinPopupPaysOnce()
		{
			using var s = InCover("CourtRoom_Lvl01", ("ShootingType", 1));
			Assert.Contains("gui Label \"Headshot!\"", s.Run("click AI_HeadCollider\nframes 40\nscreen"));
			Hero.GetComponent<PlayerGratification>().GratificationMessage("Destroy Catapults", 80, 25);
			string later = s.Run("frames 100\nscreen");
			Assert.Contains("gui Label \"Destroy Catapults\"", later);
			// The later message replaces the headshot one rather than queuing behind it.
			Assert.DoesNotContain("Headshot!", later);
			s.Run("frames 300");
			Assert.Equal(75, PlayerPrefs.GetInt("TotalCoins"));
			// On a wide screen the text still shows.
			Screen.width = 3200;
			Hero.GetComponent<PlayerGratification>().GratificationMessage("Wave Cleared", 80, 25);
			s.Run("frames 50");
			Assert.True(GUIRecord.LastFrame.First(d => d.Text == "Wave Cleared").Alpha > 0f);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void TutorialComicThenTheEnemiesAndThePowerupPopup()
		{
			// The tutorial's session is disposed before the second level's session starts.
			using (var s = InCover("Tutorial_Level", ("reginofFireCount", 2)))
			{
				s.Run("frames 50");
				var wall = GameObject.Find("TutorialBGWall").GetComponent<Renderer>();
				// The equality needs Run to give back no text for these commands, so the string is
				// just the wall's texture name.
				Assert.Equal("Comic2", s.Run("click NextButton\nframes 20") + wall.material.mainTexture.name);
				Assert.Equal("Comic1", s.Run("click PrevButton\nframes 20") + wall.material.mainTexture.name);
				Assert.Contains("collider pause", s.Run("click SkipButton\nframes 20\nscreen"));
				Assert.DoesNotContain("NextButton", s.Run("screen"));
				// The first wave's archer down, the next wave's first one in sight brings the catapult's popup.
				var stats = GameObject.FindWithTag("HUD").GetComponent<StatTracker>();
				// Waits up to 30 rounds for the first enemy to appear.
				for (int i = 0; i < 30 && GameObject.FindWithTag("AIUnit") == null; i++) s.Run("frames 30");
				s.Run("frames 60\nclick reginoffireButtonHUD\nframes 240");
				Assert.Equal(1, stats.TotalKills);
				// The loop body is empty: each check runs ten frames and then reads the screen,
				// stopping once the popup shows.
				for (int i = 0; i < 100 && !s.Run("frames 10\nscreen").Contains("ui button Powerup"); i++) { }
				// The popup stops time.
				Assert.Equal(0f, Time.timeScale);
				// A finger on the popup goes up while the game stands still, and the catapult is fired without a drag.
				s.Run("tap 640 360\nclick Powerup\nframes 2");
				Assert.Equal(KCDNController.CharacterState.SupportCatapult, State);
				s.Run("click ShootCatapult\nframes 150\nclick reginoffireButtonHUD\nframes 240");
				Assert.Equal(3, stats.TotalKills);
				// The last wave's popup shows once, and its rain of arrows ends the tutorial.
				for (int i = 0; i < 100 && !s.Run("frames 10\nscreen").Contains("ui button Powerup"); i++) { }
				// After one press the popup is gone from the screen.
				Assert.DoesNotContain("Powerup", s.Run("click Powerup\nframes 2\nscreen"));
				s.Run("frames 300");
				Assert.Equal(KCDNController.CharacterState.Victory, State);
				Assert.Empty(Engine.Exceptions);
			}
			using (var s = new Session("PalaceGrounds_Lvl04"))
			{
				// In this level the catapult message shows at its start, and Continue takes it
				// away.
				Assert.Contains("Destroying Catapults", s.Run("frames 150\nscreen"));
				Assert.DoesNotContain("Destroying Catapults", s.Run("click Continue\nframes 100\nscreen"));
				Assert.Empty(Engine.Exceptions);
			}
		}
	}
}
