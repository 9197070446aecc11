/*
 * Drives the board scene through host commands and checks what it shows, its static state and the
 * player's saved values. Board starts a session in that scene on its first page, and SignUp fills
 * the registration form through Typed, which turns a field's shown text into a tap and then host
 * key presses. Relaunch clears static state and restarts the player on the same data path, so what
 * the first run saved is there for the second. Most tests start the Server before the board so its
 * requests are answered; the first starts it afterwards to see the offline popup give way.
 */
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The common board (GSlogin) and the menu leaderboard, against the server stand-in. Pages that no code of the
	// game opens are opened with the board's own GoToPage, as the game's other code would.
	public class BoardTests
	{
		// The board as the menu leaderboard's LogIn opens it: its first page, in the board's scene.
		static Session Board()
		{
			var s = new Session("GSlogin");
			// The page is set right after the session starts, before any frame runs, so the first
			// frames already draw the main page.
			GCManager.GoToPage(GCManager.PageName.Main_Page);
			return s;
		}

		static void Relaunch(Session s)
		{
			// Statics are cleared as a new launch would find them; the same data path keeps the
			// user saved by the earlier run.
			Session.ResetStatics();
			Host.Player.Start("GSlogin", s.DataPath);
			// The page has to be opened again because clearing statics cleared it.
			GCManager.GoToPage(GCManager.PageName.Main_Page);
		}

		// Taps the field showing the text (its label while empty) and types into it with the host's keys.
		static string Typed(string field, string text)
		{
			// Takes the last matching draw of the last frame that is not a Button, since a button
			// can carry the same text. A password field is recorded with its mask characters, so
			// it is found as "***" once three characters are typed.
			Rect r = GUIRecord.LastFrame.Last(d => d.Text == field && d.Kind != "Button").Rect;
			// Tapping inside the field's rect gives the field the keyboard; the centre is cut down
			// to whole pixels for the command.
			var o = new StringBuilder("tap " + (int)r.center.x + " " + (int)r.center.y);
			// Each key's KeyCode value is the character GUI.Field appends, so "key Alpha1" types
			// '1' and "key Backspace" removes the last character.
			foreach (char c in text) o.Append("\nkey ").Append(char.IsDigit(c) ? "Alpha" + c : c == '@' ? "At" : c == '.' ? "Period" : c == '\b' ? "Backspace" : c.ToString());
			return o.ToString();
		}

		static void SignUp(Session s, string email, string name, string pass)
		{
			s.Run("frames 10\nclick Engage_off\nframes 2\nclick Register\nframes 2");
			// Each Typed call reads the frame drawn by the previous Run, so every field's tap has
			// to be built only after the form has been drawn again.
			foreach (var f in new[] { ("E-Mail", email), ("User Name", name), ("Password", pass), ("Confirm Password", pass) }) s.Run(Typed(f.Item1, f.Item2));
			s.Run("click Register0_N\nframes 5");
		}

		[Fact]
		public void BoardStartShowsTheOfflinePopupAndTheMainPageOnceTheServerAnswers()
		{
			using var s = Board();
			Assert.Contains("Please check your internet connection and try again", s.Run("frames 10\nscreen"));
			using var server = new Server();
			string screen = s.Run("click Register0_N\nclick Register0_N\nframes 10\nscreen");
			Assert.Contains("Engage_off", screen);
			Assert.DoesNotContain("internet connection", screen);
			Assert.Empty(Engine.Exceptions);
			s.Run("click Not now_off\nframes 10");
			Assert.True(GCUserDetails.GetInstance().skipLogin);
			Assert.Equal("MainMenu", Application.loadedLevelName);
		}

		[Fact]
		public void RegisterChecksTheFormThenTheNextLaunchSignsOnAsTheSavedUser()
		{
			using var server = new Server();
			using var s = Board();
			// "ann" has no '@', so the form's email check stops the registration.
			SignUp(s, "ann", "archer", "pw1");
			Assert.Contains("Please enter a valid email id", s.Run("screen"));
			s.Run("click Register0_N\nframes 2");
			s.Run(Typed("ann", "@mail.test"));
			Assert.Contains("Successfully Registered", s.Run("click Register0_N\nframes 5\nscreen"));
			Assert.Contains("Partner Racer", s.Run("click Register0_N\nframes 20\nscreen"));
			// The quit ends this run so that Relaunch starts the next one on the same saved data.
			Application.Quit();

			Relaunch(s);
			// The saved user shows as a button with their name, and pressing it signs them in.
			s.Run("frames 10\nclick archer\nframes 20");
			Assert.True(GCUserDetails.GetInstance().isLoggedIn);
			Assert.Contains("Partner App", s.Run("screen"));
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void LogInAsADifferentUserWithAResetRetriedAndWrongPasswordMessages()
		{
			using var server = new Server();
			using var s = Board();
			SignUp(s, "bob@mail.test", "bob", "pw1");
			s.Run("click Register0_N\nframes 20");
			Application.Quit();

			Relaunch(s);
			s.Run("frames 10\nclick loginDiff_off\nframes 2\nclick Engage_off\nframes 2\nclick resetpassword\nframes 2");
			// An address with no account gets the message below; the known address that follows
			// gets the reset mail.
			s.Run(Typed("Email ID", "rob@mail.test"));
			Assert.Contains("No account has this email", s.Run("click Register0_N\nframes 5\nscreen"));
			s.Run("click Register0_N\nframes 2");
			s.Run(Typed("Email ID", "bob@mail.test"));
			Assert.Contains("Email Sent", s.Run("click Register0_N\nframes 5\nscreen"));
			// Closing the sent message leaves the reset box and goes back to the login form.
			Assert.DoesNotContain("Reset_box", s.Run("click Register0_N\nframes 2\nscreen"));
			s.Run(Typed("Email ID", "bob@mail.test"));
			s.Run(Typed("Password", "pw2"));
			Assert.Contains("Check the credentials and try again", s.Run("click Login_on\nframes 5\nscreen"));
			s.Run("click Register0_N\nframes 2");
			// The field shows three mask characters for "pw2"; three backspaces clear it before
			// "pw1" is typed.
			s.Run(Typed("***", "\b\b\bpw1"));
			Assert.Contains("Login Success", s.Run("click Login_on\nframes 5\nscreen"));
			Assert.Contains("Partner Puzzle", s.Run("click Register0_N\nframes 20\nscreen"));
			Assert.Equal("bob", GCUserDetails.GetInstance().GetName());
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void MerchandiseSkipShowsTheCrossPromotionThenTheGameGoesOn()
		{
			using var server = new Server();
			using var s = Board();
			s.Run("frames 10");
			GCManager.GoToPage(GCManager.PageName.SuggestedItem_Page);
			Assert.Contains("New_MerchandisesLand", s.Run("frames 5\nscreen"));
			// Skipping the merchandise page brings the cross-promotion image; closing it sets the
			// shown flag and loads the menu.
			Assert.Contains("images/promo_landscape.png", s.Run("click Not now_off\nframes 10\nscreen"));
			Assert.Empty(Engine.Exceptions);
			s.Run("click cross\nframes 10");
			Assert.True(GCInfo.crossPromoShown);
			Assert.Equal("MainMenu", Application.loadedLevelName);
		}

		[Fact]
		public void LeaderboardTabsAndRewardsShowTheServersLists()
		{
			using var server = new Server();
			using var s = Board();
			SignUp(s, "cy@mail.test", "cy", "pw1");
			s.Run("click Register0_N\nframes 20");
			// With no scores yet the page still shows.
			GCManager.GoToPage(GCManager.PageName.LeaderBoard_Page);
			Assert.Contains("Button \"ALL TIME\"", s.Run("frames 20\nscreen"));
			// A level's upload counts for every period; the rival's score for all time only.
			new WWW("http://203.0.113.10/GSCommonBoardDev/scoreManager.php?action=update&uid=" + GCManager.gc_token + "&value=40&daily=true&weekly=true&monthly=true");
			new WWW("http://203.0.113.10/GSCommonBoardDev/scoreManager.php?action=update&uid=rival&value=900");
			// Weekly lists the player's 40 but not the rival, Today leaves the rival out, and All
			// Time includes the rival.
			string screen = s.Run("frames 2\nclick WEEKLY\nframes 20\nscreen");
			Assert.Contains("Button \"cy\"", screen);
			Assert.Contains("Label \"40\"", screen);
			Assert.DoesNotContain("rival", screen);
			Assert.DoesNotContain("rival", s.Run("click TODAY\nframes 20\nscreen"));
			Assert.Contains("Button \"rival\"", s.Run("click ALL TIME\nframes 20\nscreen"));
			// The rewards tab is found by its texture name, then tapped at its centre.
			Rect rewards = GUIRecord.LastFrame.First(d => d.Texture == "Reward_off").Rect;
			screen = s.Run("tap " + (int)rewards.center.x + " " + (int)rewards.center.y + "\nframes 20\nscreen");
			Assert.Contains("Button \"Bow Pouch\"", screen);
			Assert.Contains("Label \"1500\"", screen);
			Assert.Empty(Engine.Exceptions);
			s.Run("click ok_off\nframes 10");
			Assert.Equal("MainMenu", Application.loadedLevelName);
		}

		[Fact]
		public void ContestTermsOpenTheContestLeaderboardAndPayThroughTheStore()
		{
			using var server = new Server();
			using var s = Board();
			s.Run("frames 10");
			GCManager.GoToPage(GCManager.PageName.GSContestTC_Page);
			Assert.Contains("Terms and condition apply", s.Run("frames 5\nscreen"));
			Assert.Contains("No Data", s.Run("click leaderboard_N\nframes 10\nscreen"));
			// Pay-to-play closes the board, leaving no current page, and clears the contest time
			// flag.
			s.Run("click ok_off\nframes 5\nclick pay-to-play_N\nframes 5");
			Assert.Equal(GCManager.PageName.None, GCManager.currentPage);
			Assert.False(GCInfo._isContestTimeLeft);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void TestPageTalliesPointsMovesCurrencySyncsPowersAndTheProfileShowsThePoints()
		{
			using var server = new Server();
			using var s = Board();
			SignUp(s, "di@mail.test", "di", "pw1");
			s.Run("click Register0_N\nframes 20");
			GCManager.GoToPage(GCManager.PageName.TestSample_Page);
			s.Run("frames 5");
			// Fields are found by their shown labels, one of which is a single space; each is
			// typed in the order given.
			foreach (var f in new[] { ("Tally Score", "25"), ("minutes", "3"), ("$ spent", "1"), ("Currency", "40"), (" ", "5"), ("key", "health"), ("value", "90") }) s.Run(Typed(f.Item1, f.Item2));
			Assert.Contains("GC PTS :25", s.Run("click tally\nframes 5\nscreen"));
			Assert.Contains("{\"total\":\"40\"}", s.Run("click add\nframes 5\nscreen"));
			Assert.Contains("{\"total\":\"5\"}", s.Run("click spend\nframes 5\nscreen"));
			s.Run("click Add power\nframes 5\nclick show power\nframes 5");
			// The key typed as "health" is stored under "alsalinHealth" with the typed value.
			Assert.Equal("90", GCUserDetails.GetInstance().inAppDetails["alsalinHealth"]);
			GCManager.GoToPage(GCManager.PageName.GSProfile);
			// The profile shows the 25 points tallied above.
			Assert.Contains("GC Points:  25", s.Run("frames 5\nscreen"));
			Assert.Empty(Engine.Exceptions);
		}
	
		[Fact]
		public void MenuLeaderboardShowsDashesUntilSignedInSharesGoesBackAndItsLogInOpensTheBoardEachVisit()
		{
			using var server = new Server();
			using var s = new Session("MainMenu");
			Directory.CreateDirectory(Path.Combine(s.DataPath, "JSONData"));	// as the start path's version check leaves it
			// With no one signed in, the menu leaderboard asks for a login.
			Assert.Contains("LogIn To Get Your Leaderboard Details", s.Run("frames 60\nclick LEADERBOARDS\nframes 90\nscreen"));
			// These taps go by screen position; the checks that follow show the dashes label drawn
			// and one share made.
			s.Run("click Continue\nframes 60\ntap 150 300\nframes 10\ntap 150 490\nframes 10");
			Assert.Contains("gui Label \"--\" at (845", s.Run("screen"));
			Assert.Single(Facebook.Unity.FB.Shares);
			s.Run("tap 150 648\nframes 90");
			// After the last tap the leaderboard object is gone and the main menu is the active
			// screen.
			Assert.Null(Object.FindObjectOfType<KochaDiyaanLeaderBoard>());
			Assert.Equal(CurrentScreen.eCS_MainMenu, mainMenuNew.m_ActiveScreen);
			Assert.Empty(Engine.Exceptions);
			s.Run("click LEADERBOARDS\nframes 90\nclick LogIn\nframes 60");
			Assert.Equal("GSlogin", Application.loadedLevelName);
			// The board's one manager, kept from the first scene, opens the board again on a second visit.
			s.Run("click Not now_off\nframes 120\nclick LEADERBOARDS\nframes 90\nclick LogIn\nframes 60");
			Assert.Contains("Engage_off", s.Run("screen"));
			// Two loads of the board scene leave a single manager.
			Assert.Single(Object.FindObjectsOfType<GCManager>());
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void ALevelsScoreReachesTheMenuLeaderboardWithThePlayersRank()
		{
			using var server = new Server();
			using var s = Board();
			Directory.CreateDirectory(Path.Combine(s.DataPath, "JSONData"));	// as the start path's version check leaves it
			SignUp(s, "eve@mail.test", "eve", "pw1");
			s.Run("click Register0_N\nframes 20");
			// ShootingType 1 is the tap mode, in which a click on an enemy's collider shoots at
			// it.
			PlayerPrefs.SetInt("ShootingType", 1);
			Application.LoadLevel("CourtRoom_Lvl01");
			s.Run("frames 200\nclick AI_HeadCollider\nframes 60");
			// Forcing the victory ends the level, which sends its score.
			GameObject.FindWithTag("Player").GetComponent<KCDNController>().ChangePlayerState(KCDNController.CharacterState.Victory);
			s.Run("frames 30");
			// A rival leads the all-time board only: the board opens on the Daily list, with the daily rank.
			new WWW("http://203.0.113.10/GSCommonBoardDev/scoreManager.php?action=update&uid=rival&value=900");
			Application.LoadLevel("MainMenu");
			string board = s.Run("frames 60\nclick LEADERBOARDS\nframes 120\nscreen");
			// Only the start of each x coordinate is matched, so a label just has to begin in that
			// column: the name at 518 and 1011, and the rank 1 at 845.
			Assert.Contains("gui Label \"eve\" at (518", board);
			Assert.Contains("gui Label \"1\" at (845", board);
			Assert.Contains("gui Label \"eve\" at (1011", board);
			Assert.Empty(Engine.Exceptions);
		}
	}
}
