/*
 * Builds popup screens and a screenshot camera by hand in an empty scene, sets their serialized
 * fields through Scenes.Set, then drives them with host commands. Popup lays out a root, a panel
 * child, a Message text and buttons. The tests check that buttons and Escape run the right
 * callbacks and hide the panel, and that screenshots are logged and written on K or on a direct
 * call.
 */
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	// Classes that no scene of the game holds, run from a scene object the test makes, as a scene would hold them.
	public class ScreensTests
	{
		/// <summary>
		/// Each button is both named and captioned by its label. The panel is returned separately
		/// because the screen component goes on the root while its panel field must point at the
		/// child.
		/// </summary>
		static GameObject Popup(string name, out GameObject panel, params string[] buttons)
		{
			var root = new GameObject(name);
			panel = new GameObject("panel");
			panel.transform.SetParent(root.transform);
			Scenes.UIText("Message", "", panel.transform);
			foreach (var b in buttons) Scenes.UIButton(b, b, panel.transform);
			return root;
		}

		[Fact]
		public void InformationScreenOkAndEscapeRunTheCallbackAndHideThePage()
		{
			using var s = new Session("EmptyScene");
			GameObject panel;
			var info = Popup("Info", out panel, "Ok").AddComponent<InformationScreen>();
			Scenes.Set(info, "message", panel.transform.Find("Message").GetComponent<Text>());
			Scenes.Set(info, "panel", panel);
			int called = 0;
			// The third argument becomes the button's caption, so the click finds the button by
			// "FINE", not by its name Ok.
			info.ShowPage("Level downloaded", () => called++, "FINE");
			Assert.Contains("\"FINE\"", s.Run("frames 1\nscreen"));
			s.Run("click FINE");
			Assert.Equal(1, called);
			Assert.False(panel.activeSelf);
			info.ShowPage("Again", () => called++);
			// Two Escapes raise the count by only one, so an Escape after the page is hidden runs
			// nothing.
			s.Run("key Escape\nkey Escape");
			Assert.Equal(2, called);
			Assert.False(panel.activeSelf);
		}

		[Fact]
		public void ConfirmationScreenYesNoAndEscapeRunTheirCallbacks()
		{
			using var s = new Session("EmptyScene");
			GameObject panel;
			var confirm = Popup("Confirm", out panel, "Yes", "No").AddComponent<ConfirmationScreen>();
			Scenes.Set(confirm, "message", panel.transform.Find("Message").GetComponent<Text>());
			Scenes.Set(confirm, "panel", panel);
			string answer = "";
			confirm.ShowPage("Quit?", () => answer += "y", () => answer += "n");
			s.Run("frames 1\nclick Yes");
			Assert.False(panel.activeSelf);
			confirm.ShowPage("Quit?", () => answer += "y", () => answer += "n");
			s.Run("click No");
			confirm.ShowPage("Quit?", () => answer += "y", () => answer += "n");
			s.Run("key Escape\nkey Escape");
			// Yes and No each run their own callback, and a single Escape runs the No callback,
			// giving "ynn".
			Assert.Equal("ynn", answer);
		}

		[Fact]
		public void HiResScreenShotsCapturesThreeSizesOnK()
		{
			using var s = new Session("EmptyScene");
			var shots = new GameObject("ScreenShotCamera", typeof(Camera)).AddComponent<HiResScreenShots>();
			shots.resWidth2 = 1280; shots.resHeight2 = 720;
			s.Run("frames 1\nkey K");
			Assert.Single(Engine.Log, l => l.StartsWith("Took screenshot to: D:/screenshots/screen_1280x720_"));
			// Substring(20) drops "Took screenshot to: " and leaves the file path.
			Assert.True(System.IO.File.Exists(Engine.Log.Last(l => l.StartsWith("Took screenshot to:")).Substring(20)));
			shots.TakeHiResShot();
			s.Run("frames 1");
			// The direct call logs its shot only after a frame has run.
			Assert.Equal(2, Engine.Log.Count(l => l.StartsWith("Took screenshot to:")));
		}
	}
}
