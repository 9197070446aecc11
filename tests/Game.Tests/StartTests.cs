/*
 * Covers launch and splash: the first-launch note and permission requests, a relaunch on the same
 * data folder, the version check against the in-process Server (or with none), a forced update,
 * the area 2 pack download with its success, offline, failed and cancelled outcomes, and the
 * intro-to-menu step. Each scenario gets its own Session and, where one is needed, its own Server,
 * so prefs and downloaded files start empty.
 */
using System.IO;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class StartTests
	{
		[Fact]
		public void FirstLaunchShowsTheNoteThenAsksEachPermissionInTurnAndLoadsSplash()
		{
			// No scene is given, so the game starts from its first scene.
			using var s = new Session();
			Assert.Contains("okBtn", s.Run("frames 2\nscreen"));
			// No permission is asked before the note's OK.
			Assert.Empty(Device.Requests);
			s.Run("click okBtn\nframes 150");
			// The three permissions are asked one after another, in this order.
			Assert.Equal(new[] { "android_permission_READ_EXTERNAL_STORAGE", "android_permission_ACCESS_COARSE_LOCATION", "android_permission_READ_PHONE_STATE" }, Device.Requests);
			Assert.Equal("Splash", Application.loadedLevelName);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void ASecondLaunchWithTheSameDataKeepsTheGrantsAndGoesOnToSplash()
		{
			using var s = new Session();
			s.Run("frames 2\nclick okBtn\nframes 150");
			// Resetting the statics and starting again on the same DataPath acts as a second
			// launch that keeps the saved data.
			Session.ResetStatics();
			Player.Start(null, s.DataPath);
			Assert.DoesNotContain("okBtn", s.Run("frames 2\nscreen"));
			Assert.Empty(Device.Requests);
			Assert.Equal("Splash", Application.loadedLevelName);
		}

		[Fact]
		public void VersionCheckDownloadsTheListedFileThenIntroLoads()
		{
			using var server = new Server();
			using var s = new Session("Splash");
			s.Run("frames 200");
			Assert.Equal("introAnim", Application.loadedLevelName);
			// The file listed by the version check is written under the session's JSONData folder.
			Assert.Contains("Target_1_Reward", File.ReadAllText(Path.Combine(s.DataPath, "JSONData", "RewardsData.json")));
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void AForcedUpdateShowsOverTheMenuWithoutSkipAndEscapeDoesNotCloseIt()
		{
			// The server reports a forced-update version, so the menu must show the update screen.
			using var server = new Server("--VersionFile:ForceUpdateVersion=2", "--VersionFile:CurVersion=2");
			using var s = new Session("Splash");
			s.Run("frames 200\ntap 640 360\nframes 30");
			Assert.Equal("MainMenu", Application.loadedLevelName);
			string screen = s.Run("key Escape\nscreen");
			Assert.Contains("NEW VERSION IS AVAILABLE", screen);
			Assert.Contains("ForceUpdate", screen);
			Assert.DoesNotContain("Skip", screen);
			// The menus under it take no press.
			Assert.DoesNotContain("button WatchVideo", screen);
			s.Run("click 3d:CAMPAIGN\nframes 60");
			// The CAMPAIGN click under it leaves the camera on the main screen.
			Assert.Equal(-100f, Camera.main.transform.position.z);
			s.Run("click ForceUpdate");
			// ForceUpdate opens the store page.
			Assert.Contains("https://play.google.com/store/apps/details?id=com.example.archer", Application.OpenedURLs);
		}

		[Fact]
		public void AfterTheCourtroomTheAreaTwoPackDownloadsFromTheVersionFilesLinkOrSaysItIsOffline()
		{
			// Four scenarios follow: the pack downloads, no server at all, the server stopped
			// before the tap, and the download cancelled.
			using (var server = new Server())
			using (var s = new Session("Splash"))
			{
				CourtroomFinished();
				s.Run("frames 200\ntap 640 360\nframes 60\nclick 3d:CAMPAIGN\nframes 60\nclick 3d:level2Button");
				string pack = s.Run("frames 5\nscreen");
				Assert.DoesNotContain("text downloading", pack);
				Assert.Contains("collider LevelSelection_PalaceGrounds_Level1", pack);
				// A finished download records itself in this pref.
				Assert.Equal(1, PlayerPrefs.GetInt("IsDownloadedVersion10"));
				// Reopened, the map no longer shows the download.
				Assert.DoesNotContain("text downloading", s.Run("click 3d:backButton\nframes 40\nclick 3d:backButton\nframes 40\nclick 3d:CAMPAIGN\nframes 60\nscreen"));
			}
			// Without a server, the Splash is given 400 frames, the same count as in the no-server
			// splash test.
			using (var s = new Session("Splash"))
			{
				CourtroomFinished();
				s.Run("frames 400\ntap 640 360\nframes 60\nclick 3d:CAMPAIGN\nframes 60\nclick 3d:level2Button");
				string offline = s.Run("frames 5\nscreen");
				Assert.Contains("Connection to the internet could not be established", offline);
				Assert.DoesNotContain("collider LevelSelection_PalaceGrounds", offline);
				Assert.Equal(0, PlayerPrefs.GetInt("IsDownloadedVersion10"));
				Assert.Empty(Engine.Exceptions);
			}
			// A download that fails, or that is cancelled, does not count as done.
			using (var server = new Server())
			using (var s = new Session("Splash"))
			{
				CourtroomFinished();
				s.Run("frames 200\ntap 640 360\nframes 60\nclick 3d:CAMPAIGN\nframes 60");
				// Disposing the server stops it and clears WWW_HOSTS before the area 2 button is
				// tapped.
				server.Dispose();
				Assert.DoesNotContain("collider LevelSelection_PalaceGrounds", s.Run("click 3d:level2Button\nframes 5\nscreen"));
				Assert.Equal(0, PlayerPrefs.GetInt("IsDownloadedVersion10"));
			}
			using (var server = new Server())
			using (var s = new Session("Splash"))
			{
				CourtroomFinished();
				s.Run("frames 200\ntap 640 360\nframes 60\nclick 3d:CAMPAIGN\nframes 60\nclick 3d:level2Button");
				// The cancel comes right after the tap, before any frame lets the download finish.
				DownloadAssetBundles.Get().CancelDownload();
				Assert.DoesNotContain("collider LevelSelection_PalaceGrounds", s.Run("frames 5\nscreen"));
				Assert.Equal(0, PlayerPrefs.GetInt("IsDownloadedVersion10"));
			}
		}

		/// <summary>
		/// These two prefs stand for a finished courtroom in every scenario.
		/// </summary>
		static void CourtroomFinished()
		{
			PlayerPrefs.SetInt("IsThisRunForTheFirstTime", 1);
			PlayerPrefs.SetInt("CourtRoom_Lvl05_unLock", 1);
		}

		[Fact]
		public void WithNoServerTheSplashStillEndsOnceTheCheckFails()
		{
			using var s = new Session("Splash");
			s.Run("frames 400");
			Assert.Equal("introAnim", Application.loadedLevelName);
		}

		[Fact]
		public void ATapOnTheIntroGoesThroughLoadingToTheMainMenu()
		{
			using var s = new Session("introAnim");
			s.Run("frames 5\ntap 640 360\nframes 1");
			Assert.Equal("loading", Application.loadedLevelName);
			s.Run("frames 10");
			Assert.Equal("MainMenu", Application.loadedLevelName);
			// The loading scene's control object is gone once MainMenu is up.
			Assert.Null(GameObject.Find("loadingControl"));
		}
	}
}
