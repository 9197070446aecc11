// Stand-ins for Unity's player services: Time, Application, Screen, Debug, PlayerPrefs (saved to a file in the
// data folder), Resources (files under src/Resources and prefabs the host registers), scenes and yield instructions.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		static float s_TimeScale = 1f;
		internal static bool s_InFixed;
		internal static float s_LevelLoadTime;
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		/// <summary>
		/// Each frame lasts exactly Engine.FrameTime here, unlike Unity, which measures each
		/// frame's real duration.
		/// </summary>
		public static float deltaTime { get { return s_InFixed ? fixedDeltaTime : Engine.FrameTime * s_TimeScale; } }
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float unscaledDeltaTime { get { return Engine.FrameTime; } }
		/// <summary>
		/// Starts at one frame's length, unlike Unity's default of 0.02 seconds.
		/// </summary>
		public static float fixedDeltaTime { get; set; } = Engine.FrameTime;
		public static float timeSinceLevelLoad { get { return time - s_LevelLoadTime; } }
		public static int frameCount { get { return Engine.FrameCount; } }
		public static float timeScale { get { return s_TimeScale; } set { s_TimeScale = Math.Max(0f, value); } }
		internal static void Reset() { time = unscaledTime = realtimeSinceStartup = s_LevelLoadTime = 0f; s_TimeScale = 1f; fixedDeltaTime = Engine.FrameTime; }
		internal static void Advance()
		{
			time += Engine.FrameTime * s_TimeScale;
			unscaledTime += Engine.FrameTime;
			// Advances by frame time, not by the wall clock, unlike Unity's realtimeSinceStartup.
			realtimeSinceStartup += Engine.FrameTime;
		}
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
	public enum SystemLanguage { English = 10 }

	public static class Application
	{
		public static string persistentDataPath { get; internal set; }
		/// <summary>
		/// All three paths are one folder here, unlike Unity, where each names a different place.
		/// </summary>
		public static string dataPath { get { return persistentDataPath; } }
		public static string temporaryCachePath { get { return persistentDataPath; } }
		/// <summary>
		/// Fixed values here, unlike Unity, which reports the real platform and the build's player
		/// settings.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string version { get { return "1.0"; } }
		public static string bundleIdentifier { get { return "com.standin.game"; } }
		public static bool isEditor { get { return false; } }
		public static bool isMobilePlatform { get { return true; } }
		public static int targetFrameRate { get; set; }
		public static bool runInBackground { get; set; }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		// The device has a network; whether a host answers is WWW's business (WWW_HOSTS).
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static int loadedLevel { get { return Engine.s_LoadedLevel; } }
		public static string loadedLevelName { get { return Engine.SceneName(Engine.s_LoadedLevel); } }
		public static int levelCount { get { return Engine.SceneCount; } }
		public static readonly List<string> OpenedURLs = new List<string>();

		public static void LoadLevel(string name) { Engine.RequestLoad(Engine.SceneIndex(name)); }
		public static void LoadLevel(int index) { Engine.RequestLoad(index); }
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.RequestLoad(Engine.SceneIndex(name)); }
		public static AsyncOperation LoadLevelAsync(int index) { return Engine.RequestLoad(index); }
		/// <summary>
		/// The address is only recorded and logged, unlike Unity, which opens it in the system
		/// browser.
		/// </summary>
		public static void OpenURL(string url) { OpenedURLs.Add(url); Debug.Log("[OpenURL] " + url); }
		public static void Quit() { Engine.Quit(); }
		public static void CaptureScreenshot(string file) { }
	}

	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
		/// <summary>
		/// A fixed 160 here, unlike Unity, which reports the device's real density.
		/// </summary>
		public static float dpi { get { return 160f; } }
		public static int sleepTimeout { get; set; }
		public static bool fullScreen { get; set; } = true;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		/// <summary>
		/// The full flag is ignored here, unlike Unity, which also sets full-screen mode.
		/// </summary>
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; }
	}
	public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }
	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public static class Debug
	{
		public static bool isDebugBuild { get { return false; } }
		public static bool Quiet { get; set; }
		static void Write(string kind, object message)
		{
			string line = kind + (message == null ? "Null" : message.ToString());
			Engine.Log.Add(line);
			if (!Quiet) Console.Error.WriteLine(line);
		}
		public static void Log(object message) { Write("", message); }
		public static void Log(object message, Object context) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogWarning(object message, Object context) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogError(object message, Object context) { Write("Error: ", message); }
		public static void LogException(Exception e) { Engine.LogException(e); }
		public static void DrawLine(Vector3 a, Vector3 b) { }
		public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
		public static void DrawLine(Vector3 a, Vector3 b, Color c, float d) { }
		public static void DrawRay(Vector3 a, Vector3 b) { }
		public static void DrawRay(Vector3 a, Vector3 b, Color c) { }
		public static void DrawRay(Vector3 a, Vector3 b, Color c, float d) { }
		public static void Break() { }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> s_Prefs = new Dictionary<string, JsonElement>();
		static string FilePath { get { return Path.Combine(Application.persistentDataPath ?? ".", "playerprefs.json"); } }

		internal static void Load()
		{
			s_Prefs = new Dictionary<string, JsonElement>();
			if (File.Exists(FilePath))
				s_Prefs = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath));
		}
		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllText(FilePath, JsonSerializer.Serialize(s_Prefs, new JsonSerializerOptions { WriteIndented = true }));
		}
		/// <summary>
		/// Every Set and Delete writes the file at once, unlike Unity, which keeps changes in
		/// memory until Save or quit.
		/// </summary>
		static void Set(string key, object value) { s_Prefs[key] = JsonSerializer.SerializeToElement(value); Save(); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			JsonElement e;
			if (!s_Prefs.TryGetValue(key, out e) || e.ValueKind != JsonValueKind.Number) return defaultValue;
			int i;
			return e.TryGetInt32(out i) ? i : defaultValue;
		}
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue)
		{
			JsonElement e;
			return s_Prefs.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number ? e.GetSingle() : defaultValue;
		}
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			JsonElement e;
			return s_Prefs.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
		}
		public static bool HasKey(string key) { return s_Prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { s_Prefs.Remove(key); Save(); }
		public static void DeleteAll() { s_Prefs.Clear(); Save(); }
		// What the host's `prefs` command prints.
		public static IEnumerable<KeyValuePair<string, string>> All() { return s_Prefs.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => new KeyValuePair<string, string>(p.Key, p.Value.ToString())); }
	}

	public static class Resources
	{
		static readonly string[] s_TextExtensions = { ".txt", ".json", ".bytes", ".xml", ".csv" };

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type type)
		{
			Object asset = Engine.FindAsset(path);
			if (asset != null)
			{
				if (type.IsInstanceOfType(asset)) return asset;
				if (asset is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
			}
			string root = Engine.ResourcesRoot;
			if (root == null) return null;
			string png = Path.Combine(root, path + ".png");
			if (File.Exists(png) && (type == typeof(Object) || typeof(Texture).IsAssignableFrom(type) || type == typeof(Sprite)))
			{
				var tex = Texture2D.FromPng(File.ReadAllBytes(png), Path.GetFileName(path));
				return type == typeof(Sprite) ? Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f)) : (Object)tex;
			}
			foreach (var ext in s_TextExtensions)
			{
				string file = Path.Combine(root, path + ext);
				if (File.Exists(file) && (type == typeof(Object) || type == typeof(TextAsset)))
					return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
			}
			return null;
		}
		public static T[] LoadAll<T>(string path) where T : Object
		{
			var list = new List<T>();
			string dir = Engine.ResourcesRoot == null ? null : Path.Combine(Engine.ResourcesRoot, path);
			if (dir != null && Directory.Exists(dir))
				foreach (var f in Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal))
				{
					var o = Load(Path.Combine(path, Path.GetFileNameWithoutExtension(f)), typeof(T)) as T;
					if (o != null) list.Add(o);
				}
			return list.ToArray();
		}
		/// <summary>
		/// Done at once and frees nothing, unlike Unity, which unloads assets nothing references.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { m_Done = true }; }
		public static void UnloadAsset(Object o) { }
	}

	public class TextAsset : Object
	{
		readonly byte[] m_Bytes;
		public TextAsset(byte[] bytes) { m_Bytes = bytes; }
		public TextAsset(string text) { m_Bytes = System.Text.Encoding.UTF8.GetBytes(text); }
		public string text { get { return System.Text.Encoding.UTF8.GetString(m_Bytes); } }
		public byte[] bytes { get { return m_Bytes; } }
	}

	public partial class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		public static ScriptableObject CreateInstance(Type t)
		{
			var o = (ScriptableObject)Activator.CreateInstance(t, true);
			Serialization.ApplyDefaults(o);
			Messages.InvokeAny(o, "Awake");
			Messages.InvokeAny(o, "OnEnable");
			return o;
		}
	}

	public class YieldInstruction { }
	public abstract class CustomYieldInstruction : System.Collections.IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public class AsyncOperation : YieldInstruction
	{
		internal bool m_Done;
		public bool isDone { get { return m_Done; } }
		/// <summary>
		/// Jumps from 0 to 1, unlike Unity, which reports values in between as a load proceeds.
		/// </summary>
		public float progress { get { return m_Done ? 1f : 0f; } }
		public bool allowSceneActivation { get; set; } = true;
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0, Additive = 1 }
	public struct Scene
	{
		internal int m_Index;
		public string name { get { return Engine.SceneName(m_Index); } }
		public int buildIndex { get { return m_Index; } }
		public bool isLoaded { get { return true; } }
	}
	public static class SceneManager
	{
		public static event UnityEngine.Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;
		internal static void RaiseLoaded(int index) { sceneLoaded?.Invoke(new Scene { m_Index = index }, LoadSceneMode.Single); }
		internal static void ResetEvents() { sceneLoaded = null; }
		public static Scene GetActiveScene() { return new Scene { m_Index = Engine.s_LoadedLevel }; }
		public static void LoadScene(string name) { Engine.RequestLoad(Engine.SceneIndex(name)); }
		public static void LoadScene(int index) { Engine.RequestLoad(index); }
		/// <summary>
		/// The mode is ignored and the load is requested as a plain LoadScene, unlike Unity, where
		/// Additive keeps the current scenes loaded.
		/// </summary>
		public static void LoadScene(string name, LoadSceneMode mode) { LoadScene(name); }
		public static AsyncOperation LoadSceneAsync(string name) { return Engine.RequestLoad(Engine.SceneIndex(name)); }
		public static AsyncOperation LoadSceneAsync(int index) { return Engine.RequestLoad(index); }
		public static int sceneCountInBuildSettings { get { return Engine.SceneCount; } }
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
	public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

	[Serializable]
	public class UnityEvent
	{
		readonly List<UnityAction> m_Listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { m_Listeners.Add(call); }
		public void RemoveListener(UnityAction call) { m_Listeners.Remove(call); }
		public void RemoveAllListeners() { m_Listeners.Clear(); }
		public void Invoke() { foreach (var l in m_Listeners.ToArray()) l(); }
	}
	[Serializable]
	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> m_Listeners = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { m_Listeners.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { m_Listeners.Remove(call); }
		public void RemoveAllListeners() { m_Listeners.Clear(); }
		public void Invoke(T0 arg) { foreach (var l in m_Listeners.ToArray()) l(arg); }
	}
}
