// The scenes on the start path: the first scene (permissions), Splash (logos and the version check), introAnim
// (tap to start) and loading.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>
		/// A call to a partial method with no body anywhere in Scenes compiles to nothing.
		/// </summary>
		static partial void BuildPersistent();
		static partial void BuildVersionCheckerUI(GameObject canvas);

		/// <summary>
		/// The keys are the scene names the builders are looked up by.
		/// </summary>
		static partial void RegisterStart()
		{
			s_Builders["EmptyScene"] = BuildEmptyScene;
			s_Builders["Splash"] = BuildSplash;
			s_Builders["introAnim"] = BuildIntroAnim;
			s_Builders["loading"] = BuildLoading;
		}

		// Builds the wrappers the first scene keeps across loads; a start at a later scene needs them too.
		public static void StartPersistent() { BuildPersistent(); }

		/// <summary>
		/// A button whose caption sits on a child object named "Text".
		/// </summary>
		public static GameObject UIButton(string name, string caption, Transform parent)
		{
			var go = Make(name, parent, typeof(RectTransform), typeof(Image), typeof(Button));
			Make("Text", go.transform, typeof(RectTransform), typeof(Text)).GetComponent<Text>().text = caption;
			return go;
		}

		public static GameObject UIText(string name, string text, Transform parent)
		{
			var go = Make(name, parent, typeof(RectTransform), typeof(Text));
			go.GetComponent<Text>().text = text;
			return go;
		}

		static void BuildEmptyScene()
		{
			// The wrappers come first, before the scene's own objects.
			BuildPersistent();
			var root = new GameObject("EmptyScene");
			var note = Make("noteScreen", root.transform, typeof(RectTransform));
			UIText("Note_Txt", "The game asks for storage, location and phone permissions.", note.transform);
			UIButton("okBtn", "OK", note.transform);
			// The note starts hidden and the loading text starts shown.
			note.SetActive(false);
			var loading = Make("loading", root.transform, typeof(RectTransform));
			UIText("Loading_Txt", "Loading...", loading.transform);
			var scene = root.AddComponent<EmptyScene>();
			Set(scene, "noteScreen", note);
			Set(scene, "loadingGo", loading);
		}

		static void BuildSplash()
		{
			var root = new GameObject("SplashScreen");
			var logos = new GameObject[3];
			// Named Logo1 to Logo3, counting from 1.
			for (int i = 0; i < logos.Length; i++) logos[i] = Make("Logo" + (i + 1), root.transform, typeof(RectTransform), typeof(Image));
			var loading = Make("LoadingScreen", root.transform, typeof(RectTransform));
			UIText("Loading_Txt", "Loading...", loading.transform);
			loading.SetActive(false);
			var splash = root.AddComponent<SplashScreen>();
			splash.logos = logos;
			splash.timeperlogo = 2f;
			// Left at the scene root, outside SplashScreen.
			new GameObject("BundleVersionChecker", typeof(BundleVersionChecker));
		}

		// The version check's popups, shown over the main menu once the check is done.
		static partial void BuildVersionCheckerUI(GameObject canvas)
		{
			var ui = Make("VersionCheckerUI", canvas.transform, typeof(RectTransform));
			var checker = Make("VersionChecker", ui.transform, typeof(RectTransform));
			var update = Make("UpdatePopup", checker.transform, typeof(RectTransform));
			Make("BG", update.transform, typeof(RectTransform), typeof(Image));
			UIText("Message_Txt", "", update.transform);
			UIButton("ForceUpdate", "UPDATE", update.transform);
			UIButton("Skip", "SKIP", update.transform);
			var soon = Make("ComingSoonPopup", checker.transform, typeof(RectTransform));
			Make("BG", soon.transform, typeof(RectTransform), typeof(Image));
			UIText("Message_Txt", "", soon.transform);
			UIButton("ComingSoonOk", "OK", soon.transform);
			// The popups and their parent start hidden; VersionCheckerUI sits on the parent above
			// them, which stays active.
			update.SetActive(false);
			soon.SetActive(false);
			checker.SetActive(false);
			ui.AddComponent<VersionCheckerUI>();
		}

		static void BuildIntroAnim()
		{
			// The TextMesh needs the MeshRenderer to be drawn.
			var touch = new GameObject("TouchToStart", typeof(MeshRenderer), typeof(TextMesh));
			touch.GetComponent<TextMesh>().text = "TOUCH TO START";
			new GameObject("touchTostart").AddComponent<touchTostart>().touchObj = touch;
		}

		static void BuildLoading()
		{
			new GameObject("customApplication", typeof(customApplication));
			var root = new GameObject("loadingControl");
			var tips = Make("Tips", root.transform, typeof(TextMesh));
			var text = Make("LoadingText", root.transform, typeof(TextMesh));
			var control = root.AddComponent<loadingControl>();
			control.tipsMesh = tips.GetComponent<TextMesh>();
			control.loadingText = text.GetComponent<TextMesh>();
		}
	}
}
