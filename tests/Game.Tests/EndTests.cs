// The end of a level, played from the host: the scorecard after a victory, the defeated screen, the in-game
// achievement banner, and the rewards screen where a task done in a level is claimed.
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Each test drives the game through host commands in a Session and checks the screen text,
	/// PlayerPrefs and the game's static fields.
	/// </summary>
	public class EndTests
	{
		/// <summary>
		/// Looked up again on each use, so it reads the hero of whatever level is loaded at that
		/// moment.
		/// </summary>
		static KCDNController Hero { get { return Session.Hero.GetComponent<KCDNController>(); } }

		[Fact]
		public void VictoryShowsTheScorecardAndNextLevelGoesOnAfterTheShareOffer()
		{
			using var s = new Session("CourtRoom_Lvl01");
			// The pref is set after the Session has loaded the level, so the level is loaded again
			// for its start to read ShootingType.
			PlayerPrefs.SetInt("ShootingType", 1);
			Application.LoadLevel("CourtRoom_Lvl01");
			// 200 frames bring the hero into place, then the unit's head collider is clicked by
			// name and 60 frames let the result play out.
			s.Run("frames 200\nclick AI_HeadCollider\nframes 60");
			// The count is still 0 here; it becomes 1 only once the scorecard has run.
			Assert.Equal(0, PlayerPrefs.GetInt("LevelsWithoutHealth"));
			// Victory is forced by setting the hero's state, not by clearing the waves.
			Hero.ChangePlayerState(KCDNController.CharacterState.Victory);
			Assert.Contains("gui Label \"VICTORY!\"", s.Run("frames 200\nscreen"));
			// The tap at the screen centre moves on from the victory label, and 300 frames let the
			// scorecard fill in its time and rating.
			string card = s.Run("tap 640 360\nframes 300\nscreen");
			Assert.Contains("gui Label \"Time  03:00\"", card);
			Assert.Contains("gui Label \"Level Rating\"", card);
			Assert.Contains("gui Label \"75\"", card);
			Assert.Equal(1, PlayerPrefs.GetInt("LevelsWithoutHealth"));
			Assert.True(PlayerPrefs.GetInt("CourtRoom_Lvl01MedalRating") > 0);
			Assert.True(PlayerPrefs.HasKey("CourtRoom_Lvl01Time"));
			// Next level shows a share offer first, and the next level's unlock key is already
			// written before the offer is answered.
			Assert.Contains("share your score", s.Run("click NextLevel\nframes 120\nscreen"));
			Assert.Equal(1, PlayerPrefs.GetInt("CourtRoom_Lvl02"));
			s.Run("click Skip\nframes 100");
			Assert.Equal("CourtRoom_Lvl02", Application.loadedLevelName);
			// Every test ends by checking that no exception was logged during the run.
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void DefeatShowsTheDefeatedScreenThenQuitsToTheMenu()
		{
			using var s = new Session("CourtRoom_Lvl01");
			// The loop body is empty and the condition does the work: up to 100 rounds of 30
			// frames, 3000 frames at most, until the screen lists a Retry collider. The hero gets
			// no help, so the enemies wear him down.
			for (int i = 0; i < 100 && !s.Run("frames 30\nscreen").Contains("collider Retry"); i++) { }
			Assert.Equal(KCDNController.CharacterState.Defeated, Hero.GetState());
			// Escape on the defeated screen must not open the pause menu, whose resume collider
			// would show.
			Assert.DoesNotContain("collider resume", s.Run("key Escape\nscreen"));
			s.Run("click quitToMM\nframes 2");
			// The menu is checked through the name queued for loading, since 2 frames are not
			// enough for the load to finish.
			Assert.Equal("MainMenu", loadingControl.levelToLoadName);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void AnAchievementShowsOnceAndPaysOnce()
		{
			using var s = new Session("CourtRoom_Lvl01");
			// Set after the level has started, with no reload, so the running level reads it
			// later.
			PlayerPrefs.SetInt("IsThisRunForTheFirstTime", 1);
			Assert.Contains("text Title: First blood", s.Run("frames 10\nkey J\nframes 2\nscreen"));
			Assert.Equal(200, PlayerPrefs.GetInt("TotalCoins"));
			Assert.Equal(1, PlayerPrefs.GetInt("First blood"));
			// A second J after the banner has gone shows no banner and pays nothing more; the coin
			// total stays at 200.
			Assert.DoesNotContain("Title: First blood", s.Run("frames 130\nkey J\nframes 2\nscreen"));
			Assert.Equal(200, PlayerPrefs.GetInt("TotalCoins"));
			// Pause, quit, confirm, then 200 frames to reach the menu, where the 3d: prefix clicks
			// a scene object, not a uGUI button.
			string list = s.Run("click pause\nclick quit\nclick yes\nframes 200\nclick 3d:ACHIEVMENTS\nframes 10\nscreen");
			// The screen lists one entry per line, so these joined pairs check that each coin
			// value sits directly above its entry.
			Assert.Contains("text coins: 200\ntext heading: Bloodlust", list);
			Assert.Contains("text coins: 3000\ntext locked: LOCKED", list);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void ATaskDoneInALevelIsClaimedInTheRewardsScreenForItsCoins()
		{
			// Started before the Session so that WWW_HOSTS already points at it when the game runs
			// its version check. The usings dispose the Session first and the server last.
			using var server = new Server();
			using var s = new Session("Splash");
			s.Run("frames 200");
			PlayerPrefs.SetInt("ShootingType", 1);
			// Set to 9 so that one kill in the level brings the count to 10, which the rewards
			// screen later shows as "10/50".
			PlayerPrefs.SetInt("ArchersKilled", 9);
			PlayerPrefs.SetInt("IsThisRunForTheFirstTime", 1);
			Application.LoadLevel("CourtRoom_Lvl01");
			s.Run("frames 200\nclick AI_HeadCollider\nframes 60\nclick pause\nclick quit\nclick yes\nframes 200");
			// Read after the level so that the claim's payout is measured as the difference.
			int coins = PlayerPrefs.GetInt("TotalCoins");
			Assert.Contains("ui button ClaimBtn", s.Run("click REWARDS\nframes 5\nscreen"));
			// The list is the server's, as the version check downloaded it.
			Assert.Contains(Engine.Log, l => l.Contains("proceeding with local data"));
			// Claiming adds 100 coins, keeps the task listed with its progress, and removes its
			// claim button.
			string claimed = s.Run("click ClaimBtn\nframes 2\nscreen");
			Assert.Equal(coins + 100, PlayerPrefs.GetInt("TotalCoins"));
			Assert.Contains("ui text \"Kill 50 archers\"", claimed);
			Assert.Contains("ui text \"10/50\"", claimed);
			Assert.DoesNotContain("ClaimBtn", claimed);
			// Only the start of the stored status string is checked.
			Assert.StartsWith("1_2_0_0,", PlayerPrefs.GetString("RewarrdsStatus"));
			// Its Back returns the 3D menu that opened it, too.
			Assert.DoesNotContain("ClaimBtn", s.Run("click Back\nframes 2\nscreen"));
			// Back leaves the static screen field at the main menu.
			Assert.Equal(CurrentScreen.eCS_MainMenu, mainMenuNew.m_ActiveScreen);
			Assert.Empty(Engine.Exceptions);
		}
	}
}
