/*
 * Drives the main menu through a Session and the host's text commands, with "3d:" clicks aimed at
 * the 3D menu's colliders and "ui:" clicks at the uGUI screens, then checks screen dumps,
 * mainMenuNew.m_ActiveScreen, the camera's position, PlayerPrefs and counts of engine log lines.
 * Player progress is staged by writing PlayerPrefs and then reloading MainMenu, so the menu reads
 * the new values as it starts. Interstitial and analytics lines are counted against a baseline
 * taken just before the steps under test, so only the lines those steps cause are compared.
 */
using System.Linq;
using Host;
using Privador.UI;
using Privador.UI.UIEnums;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class MenuTests
	{
		/// <summary>
		/// GameObject.Find returns null when no active object has the name, so a missing object
		/// fails the test here with a NullReferenceException rather than at an assert.
		/// </summary>
		static Transform Find(string name) { return GameObject.Find(name).transform; }

		// ---- the 3D menu (mainMenuNew) ----

		[Fact]
		public void FreshInstallShowsFiftyCoinsAndTheMenusScreensStepBackWithAnInterstitialEverySecondBack()
		{
			using var s = new Session("MainMenu");
			// A fresh data folder means no saved coins, so the first screen dump must show the
			// starting 50.
			Assert.Contains("text CoinsText: 50", s.Run("frames 40\nscreen"));
			// First back of the run: Settings is left with Escape, and no interstitial is expected
			// from it yet.
			s.Run("click 3d:SETTINGS\nframes 40\nkey Escape\nframes 40");
			Assert.Equal(CurrentScreen.eCS_MainMenu, mainMenuNew.m_ActiveScreen);
			int shown = Engine.Log.Count(l => l.Contains("interstitial show called"));
			// On a first visit no strip is open, so the map's back returns to the menu.
			s.Run("click 3d:CAMPAIGN\nframes 60\nclick 3d:backButton\nframes 40");
			// The map's back is the second back of the run, after the Settings one, so exactly one
			// interstitial is added to the baseline.
			Assert.Equal(shown + 1, Engine.Log.Count(l => l.Contains("interstitial show called")));
			// A z of -100 is the camera position this file checks each time the main screen is
			// back.
			Assert.Equal(-100f, Camera.main.transform.position.z);
			s.Run("click 3d:ACHIEVMENTS\nframes 40\nkey Escape\nframes 40");
			Assert.Equal(CurrentScreen.eCS_MainMenu, mainMenuNew.m_ActiveScreen);
			// The achievements screen's own back collider must be gone once Escape has left it.
			Assert.DoesNotContain("achievementbackButton", s.Run("screen"));
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void BackFromALevelTheMenuShowsOneInterstitialAndLogsGameOpenedOnce()
		{
			// Session.Level starts the courtroom level, so MainMenu is reached from a level rather
			// than from a launch.
			using var s = Session.Level("CourtRoom_Lvl01");
			s.Run("frames 100");
			// Both baselines are taken after the level has run, so only the return to the menu is
			// counted.
			int shown = Engine.Log.Count(l => l.Contains("interstitial show called")), opened = Engine.Log.Count(l => l.Contains("\"Game Opened\""));
			Application.LoadLevel("MainMenu");
			s.Run("frames 60");
			Assert.Equal(shown + 1, Engine.Log.Count(l => l.Contains("interstitial show called")));
			// "Game Opened" must be logged once for the return, not once per scene load.
			Assert.Equal(opened + 1, Engine.Log.Count(l => l.Contains("\"Game Opened\"")));
		}

		[Fact]
		public void AreaTwoWaitsBehindItsLockUntilTheCourtroomAndTheMapShowsStatsAndATileLoadsOnItsSecondTap()
		{
			using var s = new Session("Splash");
			// A new player: the area 2 button stays under its lock, beside the first strip too.
			string map = s.Run("frames 200\ntap 640 360\nframes 60\nclick 3d:CAMPAIGN\nframes 60\nclick 3d:level1Button\nframes 30\nscreen");
			Assert.Contains("collider lock", map);
			Assert.DoesNotContain("collider level2Button", map);
			s.Run("click 3d:lock\nframes 20");
			// Clicking the lock fades its message fully in, so alpha 1 means the message is
			// showing.
			Assert.Equal(1f, Find("LockMessage").GetComponent<TextMesh>().color.a);
			PlayerPrefs.SetInt("UnlockedPalaceGround", 1);
			PlayerPrefs.SetInt("CourtRoom_Lvl05_unLock", 1);
			PlayerPrefs.SetInt("CourtRoom_Lvl05MedalRating", 3);
			PlayerPrefs.SetInt("CourtRoom_Lvl05Time", 125);
			// Reloading MainMenu makes the menu read the prefs just written, as it would after a
			// real return from the courtroom.
			Application.LoadLevel("MainMenu");
			// Back from the Courtroom the menu opens on area 2, whose pack's download (offline, its message) shows; the lock is gone.
			Assert.Contains("text downloading: Connection to the internet", s.Run("frames 60\nscreen"));
			// With no Server running the pack cannot download, so the offline message is the one
			// shown.
			Assert.Equal(CurrentScreen.eCS_LevelSelect, mainMenuNew.m_ActiveScreen);
			// Back to the main screen, then the map again, to see the buttons redrawn with area 2
			// unlocked.
			map = s.Run("click 3d:backButton\nframes 40\nclick 3d:CAMPAIGN\nframes 60\nscreen");
			Assert.Contains("collider level2Button", map);
			Assert.DoesNotContain("collider lock", map);
			Assert.Contains("text Time: 02:05", s.Run("click 3d:level1Button\nframes 30\nscreen"));
			// An 800-pixel horizontal drag on the map must leave mapMover at (0, 0, 11).
			s.Run("drag 900 600 100 600\nframes 5");
			Assert.Equal(new Vector3(0f, 0f, 11f), Find("mapMover").position);
			// The first tap on a tile leaves MainMenu loaded.
			s.Run("click 3d:LevelSelection_Courtroom_Level2\nframes 10");
			Assert.Equal("MainMenu", Application.loadedLevelName);
			// A second tap on the same tile goes to the loading scene within two frames.
			s.Run("click 3d:LevelSelection_Courtroom_Level2\nframes 2");
			Assert.Equal("loading", Application.loadedLevelName);
			s.Run("frames 20");
			// The loading scene then hands over to the tile's level.
			Assert.Equal("CourtRoom_Lvl01", Application.loadedLevelName);
		}

		[Fact]
		public void AfterTheCourtroomUnlockTheMenuOpensOnAreaTwosTilesWhenThePackDownloads()
		{
			// With the server running the area 2 pack can download, so the tiles appear instead of
			// the offline message.
			using var server = new Server();
			using var s = new Session("Splash");
			s.Run("frames 200\ntap 640 360\nframes 60");
			PlayerPrefs.SetInt("UnlockedPalaceGround", 1);
			PlayerPrefs.SetInt("CourtRoom_Lvl05_unLock", 1);
			Application.LoadLevel("MainMenu");
			Assert.Contains("collider LevelSelection_PalaceGrounds_Level1", s.Run("frames 90\nscreen"));
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void LeavingTheMapFromAnAreaWithNoStripReturnsToTheMainScreenWithStoreAndTheQuitDialog()
		{
			using var s = new Session("Splash");
			s.Run("frames 200");
			// These prefs mark the first run and the controls popup as already done, so neither
			// shows over the map.
			PlayerPrefs.SetInt("IsThisRunForTheFirstTime", 1);
			PlayerPrefs.SetInt("IsControlPopupShown", 1);
			PlayerPrefs.SetInt("CourtRoom_Lvl05_unLock", 1);
			// Offline the pack is missing: area 2 shows its download only, and STORE hides.
			foreach (string back in new[] { "key Escape", "click 3d:backButton" })
			{
				Application.LoadLevel("MainMenu");
				// While area 2 shows only its download, the STORE collider is hidden.
				Assert.DoesNotContain("collider STORE", s.Run("frames 40\nclick 3d:CAMPAIGN\nframes 60\nclick 3d:level2Button\nframes 30\nscreen"));
				s.Run(back + "\nframes 40");
				Assert.Equal(CurrentScreen.eCS_MainMenu, mainMenuNew.m_ActiveScreen);
				Assert.Contains("collider STORE", s.Run("screen"));
				Assert.Contains("ui text \"Quit Game\"", s.Run("key Escape\nframes 2\nscreen"));
				// NO closes the quit popup so the next pass starts without it.
				s.Run("click ui:NO");
			}
		}

		[Fact]
		public void SettingsTogglesMuteTheAudioCreditsScrollAndEscapeThereStepsBackWithoutTheQuitPopup()
		{
			using var s = new Session("MainMenu");
			// ui:Yes dismisses the controls popup first, then each toggle is clicked once to turn
			// it off.
			s.Run("frames 40\nclick ui:Yes\nclick 3d:SETTINGS\nframes 40\nclick 3d:MusicButton\nclick 3d:SoundButton\nframes 2");
			// A sum of 0 holds only when both prefs were written as 0.
			Assert.Equal(0, PlayerPrefs.GetInt("music") + PlayerPrefs.GetInt("sound"));
			// The camera's source and AudioObject's source must both be silenced by the toggles.
			Assert.Equal(0f, Camera.main.GetComponent<AudioSource>().volume);
			Assert.Equal(0f, Find("AudioObject").GetComponent<AudioSource>().volume);
			s.Run("click 3d:CreditsButton\nframes 30");
			float y = Find("CreditsText").localPosition.y;
			s.Run("frames 30");
			// The credits text must keep rising from one sample to the next.
			Assert.True(Find("CreditsText").localPosition.y > y);
			// From Controls, Escape must step back to Settings, not to the main screen.
			s.Run("click 3d:Back_Credits\nframes 40\nclick 3d:ControlsButton\nframes 40\nkey Escape\nframes 40");
			Assert.Equal(CurrentScreen.eCS_Settings, mainMenuNew.m_ActiveScreen);
			// Pins the coin icon's world position on the Settings screen after the step back.
			Assert.Equal(new Vector3(-14.82935f, 8.87138f, 0f), Find("TotalCoinsIcon").position);
			Assert.DoesNotContain("Quit Game", s.Run("screen"));
			// The second back shows an interstitial; its close quits only from an open quit popup.
			s.Run("click 3d:Back_Settings\nframes 40");
			Assert.False(Engine.HasQuit);
			Assert.Equal(CurrentScreen.eCS_MainMenu, mainMenuNew.m_ActiveScreen);
			Assert.Contains("collider CAMPAIGN", s.Run("screen"));
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void TheQuitOverlayOnceOnOpensOnEscapeNoClosesItAndYesQuits()
		{
			using var s = new Session("MainMenu");
			// The test enables the QuitApplication component itself before driving it.
			GameObject.Find("QuitApplication").GetComponent<QuitApplication>().enabled = true;
			s.Run("frames 40\nkey Escape\nframes 150");
			Assert.Contains("gui Button \"No\"", s.Run("screen"));
			s.Run("click gui:No\nframes 150");
			// After No, the static CanShowQuitScreen flag is false.
			Assert.False(QuitApplication.CanShowQuitScreen);
			// A later Escape still brings up the overlay, and its Yes quits the game.
			s.Run("key Escape\nframes 150\nclick gui:Yes\nframes 150");
			Assert.True(Engine.HasQuit);
		}

		[Fact]
		public void TheDebugLevelListLoadsTheLevelOfEachButton()
		{
			using var s = new Session("MainMenu");
			var list = new GameObject("Intro_Temp").AddComponent<Intro_Temp>();
			list.m_Background = new Texture2D(400, 300);
			// Level names come from the player's build scenes: every scene from index 14 on, then
			// the five at indices 9 to 13. The background and load objects are set too, as fields
			// the list reads.
			list.m_LevelNames = Player.BuildScenes.Skip(14).Concat(Player.BuildScenes.Skip(9).Take(5)).ToArray();
			list.m_LoadObjects = new GameObject[0];
			// The list's button is clicked by its label, and must load that level.
			s.Run("frames 2\nclick Palace 3\nframes 20");
			Assert.Equal("PalaceGrounds_Lvl03", Application.loadedLevelName);
		}

		// ---- the uGUI screens ----

		[Fact]
		public void MenuUIShowsTheControlsOnceThenTheWatchVideoButtonAndEscapeOpensTheQuitPopup()
		{
			using var s = new Session("MainMenu");
			string first = s.Run("frames 2\nscreen");
			// The first frame shows the controls popup with its OK button in place of WatchVideo.
			Assert.Contains("button Yes \"OK\"", first);
			Assert.DoesNotContain("button WatchVideo", first);
			// After 30 frames WatchVideo appears.
			Assert.Contains("button WatchVideo", s.Run("frames 30\nscreen"));
			s.Run("click ui:WatchVideo\nframes 5");
			// The video reward brings the dump's "100" text.
			Assert.Contains("ui text \"100\"", s.Run("screen"));
			s.Run("key Escape\nframes 2");
			// The first Escape hides the controls popup.
			Assert.False(Find("Canvas").Find("MenuUI/ControlsPopup").gameObject.activeSelf);
			// The second Escape opens the quit popup.
			Assert.Contains("ui text \"Quit Game\"", s.Run("key Escape\nframes 2\nscreen"));
			// The menu records that the controls popup has been shown.
			Assert.Equal(1, PlayerPrefs.GetInt("IsControlPopupShown"));
		}

		[Fact]
		public void SettingsUITogglesWriteThePrefsAndEveryThirdBackToTheMenuShowsAnInterstitial()
		{
			using var s = new Session("MainMenu");
			s.Run("frames 2");
			// Jumps straight to the uGUI Settings screen, skipping the 3D menu.
			UIScreenManager.Instance.GoToScreen(UIScreenID.Settings, true);
			s.Run("click ui:Sound\nclick ui:Music\nclick ui:ShootMech");
			// Sound and music switch off to 0, and the shooting mechanic switches to 1, shown as
			// "TAP".
			Assert.Equal(new[] { 0, 0, 1 }, new[] { PlayerPrefs.GetInt("sound"), PlayerPrefs.GetInt("music"), PlayerPrefs.GetInt("ShootingType") });
			Assert.Contains("button ShootMech \"TAP\"", s.Run("screen"));
			// Controls replaces the settings buttons, and its Back brings them back.
			Assert.DoesNotContain("button Sound", s.Run("click ui:Controls\nscreen"));
			Assert.Contains("button Sound", s.Run("click ui:Back\nscreen"));
			// This Back returns to the menu, whose coin text reads 50, and counts as the first
			// back.
			Assert.Contains("ui text \"50\"", s.Run("click ui:Back\nscreen"));
			int shown = Engine.Log.Count(l => l.Contains("interstitial show called"));
			// Two more backs make the second and third, so one interstitial over the baseline
			// means only the third showed one.
			for (int i = 0; i < 2; i++)
			{
				UIScreenManager.Instance.GoToScreen(UIScreenID.Settings, true);
				s.Run("click ui:Back\nframes 2");
			}
			Assert.Equal(shown + 1, Engine.Log.Count(l => l.Contains("interstitial show called")));
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void RewardsLoginShowsShareAndInviteOnceFacebookAnswers()
		{
			using var s = new Session("MainMenu");
			Assert.Contains("button FBLogin", s.Run("frames 2\nclick ui:Yes\nclick 3d:REWARDS\nframes 2\nscreen"));
			// A login answered by Facebook swaps the login button for share and invite.
			string screen = s.Run("click ui:FBLogin\nframes 2\nscreen");
			Assert.Contains("button FBShare", screen);
			Assert.Contains("button FBInvite", screen);
			Assert.DoesNotContain("button FBLogin", screen);
		}

		[Fact]
		public void CampaignMapUIBackCollapsesTheStripThenReturnsAndATileLoadsItsLevel()
		{
			using var s = new Session("MainMenu");
			s.Run("frames 2\nclick ui:Yes");
			// SendMessage calls showLevelSelection on MenuUI's components by name, opening the map
			// without the 3D CAMPAIGN click.
			MenuUI.Instance.SendMessage("showLevelSelection");
			s.Run("frames 2\nclick 3d:level1Button\nframes 30");
			// The first strip is open, showing its tiles.
			Assert.Contains("collider LevelSelection_Courtroom_Level6_A", s.Run("screen"));
			// The first Back collapses the strip, and the second leaves the map, reactivating
			// MenuUI and returning the camera to z -100.
			s.Run("click ui:Back\nclick ui:Back\nframes 2");
			Assert.True(MenuUI.Instance.gameObject.activeSelf);
			Assert.Equal(-100f, Camera.main.transform.position.z);
			// A tap on a collider the map doesn't name repeats nothing: the 3D back after a collapse goes back.
			MenuUI.Instance.SendMessage("showLevelSelection");
			// After the strip collapses through the uGUI Back, the 3D back button must still leave
			// the map, leaving CAMPAIGN on screen.
			Assert.Contains("collider CAMPAIGN", s.Run("frames 2\nclick 3d:level1Button\nframes 30\nclick ui:Back\nframes 30\nclick 3d:backButton\nframes 30\nscreen"));
			s.Run("click 3d:CAMPAIGN\nframes 60\nclick 3d:level1Button\nframes 30\nclick 3d:LevelSelection_Courtroom_Level6_A\nframes 20");
			// The tile named Level6_A loads CourtRoom_Lvl05.
			Assert.Equal("CourtRoom_Lvl05", Application.loadedLevelName);
		}

		[Fact]
		public void TheCoinIconOpensTheCoinShopAndPlayGamesItsPanelAndEscapeReturnsWithoutTheQuitPopup()
		{
			using var s = new Session("MainMenu");
			s.Run("frames 40\nclick ui:Yes\nclick 3d:TotalCoinsIcon\nframes 40");
			// The coin shop is recognised by the camera's x of 20000.
			Assert.Equal(20000f, Camera.main.transform.position.x);
			// Escape from the coin shop leaves it without raising the quit popup.
			Assert.DoesNotContain("Quit Game", s.Run("key Escape\nframes 40\nscreen"));
			s.Run("click 3d:GPGSBtn\nframes 40");
			// The Play Games panel is recognised by its leaderboard collider.
			Assert.Contains("collider GPGS_Leaderboards", s.Run("screen"));
			// Escape from the Play Games panel also returns without the quit popup, ending on the
			// main screen.
			Assert.DoesNotContain("Quit Game", s.Run("key Escape\nframes 40\nscreen"));
			Assert.Equal(CurrentScreen.eCS_MainMenu, mainMenuNew.m_ActiveScreen);
			Assert.Equal(-100f, Camera.main.transform.position.z);
		}

		[Fact]
		public void TheQuitPopupClosesOnNoAndEscapeAndYesShowsOneInterstitialThenQuits()
		{
			using var s = new Session("MainMenu");
			string quit = s.Run("frames 40\nclick ui:Yes\nkey Escape\nframes 30\nscreen");
			Assert.Contains("ui text \"Quit Game\"", quit);
			// The quit popup shows without quitBg.
			Assert.DoesNotContain("quitBg", quit);
			s.Run("click ui:No");
			Assert.DoesNotContain("Quit Game", s.Run("screen"));
			int shown = Engine.Log.Count(l => l.Contains("interstitial show called"));
			// Escape opens, Escape closes, Escape reopens, then YES; only this quit adds one
			// interstitial.
			s.Run("key Escape\nframes 2\nkey Escape\nframes 2\nkey Escape\nframes 2\nclick ui:YES\nframes 30");
			Assert.Equal(shown + 1, Engine.Log.Count(l => l.Contains("interstitial show called")));
			Assert.True(Engine.HasQuit);
		}

		[Fact]
		public void UnderTheQuitPopupNeitherMenuTakesAPressAndNoBackCountQuitsTheGame()
		{
			using var s = new Session("MainMenu");
			// With the quit popup open, the 3D SETTINGS click must leave the menu on its main
			// screen.
			s.Run("frames 40\nclick ui:Yes\nkey Escape\nframes 2\nclick 3d:SETTINGS\nframes 40");
			Assert.Equal(CurrentScreen.eCS_MainMenu, mainMenuNew.m_ActiveScreen);
			// The 3D back count's interstitial, whose close the popup would take for YES's, never shows.
			s.Run("click 3d:Back_Settings\nframes 40\nclick 3d:SETTINGS\nframes 40\nclick 3d:Back_Settings\nframes 200");
			Assert.False(Engine.HasQuit);
			// The shell reports no WatchVideo button while the popup covers the uGUI menu.
			Assert.Contains("nothing named WatchVideo", s.Run("click ui:WatchVideo"));
			// Once NO closes the popup, both menus take presses again.
			s.Run("click ui:NO\nframes 40\nclick 3d:SETTINGS\nframes 2");
			Assert.Equal(CurrentScreen.eCS_Settings, mainMenuNew.m_ActiveScreen);
			Assert.Contains("button WatchVideo", s.Run("screen"));
		}

		[Fact]
		public void PopupsShowAndCloseAndACoolDownButtonLocksAndCountsDown()
		{
			using var s = new Session("MainMenu");
			var popups = new GameObject("PopUpManager", typeof(RectTransform)).AddComponent<UIPopUpManager>();
			// The first callback adds 1 and the second adds 10, so the total shows which ones ran.
			int closed = 0;
			popups.ShowPopup("Rewards", "Come back tomorrow", () => closed++);
			Assert.Contains("button Close", s.Run("frames 1\nscreen"));
			// One asked for while another is open takes its place.
			popups.ShowPopup("Rewards", "Come back in an hour", () => closed += 10);
			string next = s.Run("frames 1\nscreen");
			Assert.Contains("Come back in an hour", next);
			Assert.DoesNotContain("Come back tomorrow", next);
			s.Run("click Close");
			// A total of 10 means Close ran only the replacing popup's callback, never the
			// replaced one's.
			Assert.Equal(10, closed);
			// This overload takes a duration, and the popup closes by itself within the next 95
			// frames.
			popups.ShowPopup("Video Not Loaded !!", 3f);
			Assert.Contains("Video Not Loaded !!", s.Run("frames 1\nscreen"));
			Assert.DoesNotContain("Video Not Loaded !!", s.Run("frames 95\nscreen"));
			var button = Scenes.UIButton("Reward", "REWARD", null);
			var coolDown = button.AddComponent<CoolDownButton>();
			// Scenes.Set writes the private _coolDownTime, giving a 3-second cool down.
			Scenes.Set(coolDown, "_coolDownTime", 3f);
			// The cool down starts from the button's own click.
			button.GetComponent<Button>().onClick.AddListener(coolDown.StartCoolDown);
			s.Run("frames 1\nclick REWARD\nframes 2");
			Assert.Contains("button Reward \"REWARD\" (not interactable)", s.Run("screen"));
			// The timer shows the 3 seconds as two digits.
			Assert.Equal("03", button.transform.Find("CoolDownFiller(Clone)/Timer").GetComponent<Text>().text);
			// After 95 frames the button is interactable again.
			Assert.DoesNotContain("not interactable", s.Run("frames 95\nscreen"));
		}
	}
}
