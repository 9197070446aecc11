// The stand-in's player loop: what Unity's native side does for the game's objects. Scene table, frame
// stepping, lifecycle calls, Invoke, coroutines, deferred destroys, scene loads and instantiation.
// The host registers scenes and prefabs and steps frames; tests reset it between runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static partial class Engine
	{
		public const float FrameTime = 1f / 30f;

		internal static readonly List<GameObject> s_Objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> s_PendingStart = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<(MonoBehaviour mb, string name, float time, float rate)> s_Invokes = new List<(MonoBehaviour, string, float, float)>();
		static readonly List<(Object obj, float time)> s_Destroys = new List<(Object, float)>();
		static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();
		static readonly List<(string name, Action build)> s_Scenes = new List<(string, Action)>();
		static int s_PendingLoad = -1;
		static AsyncOperation s_PendingOp;
		internal static bool BuildingAsset;
		internal static int s_LoadedLevel = -1;

		public static int FrameCount { get; private set; }
		public static bool HasQuit { get; internal set; }
		public static string ResourcesRoot { get; set; }
		public static readonly List<string> Log = new List<string>();
		public static readonly List<string> Exceptions = new List<string>();

		// ---- host API ----
		public static void Reset(string dataPath, string resourcesRoot)
		{
			foreach (var go in s_Objects.ToArray()) { go.m_Destroyed = true; foreach (var c in go.m_Components) c.m_Destroyed = true; }
			s_Objects.Clear(); s_Behaviours.Clear(); s_PendingStart.Clear(); s_Coroutines.Clear();
			s_Invokes.Clear(); s_Destroys.Clear(); s_Assets.Clear(); s_Scenes.Clear();
			s_PendingLoad = -1; s_PendingOp = null; s_LoadedLevel = -1; FrameCount = 0; HasQuit = false;
			Log.Clear(); Exceptions.Clear(); s_NextFrame.Clear(); Application.OpenedURLs.Clear(); SceneManagement.SceneManager.ResetEvents();
			// Every reset reseeds with the same fixed value, so each run repeats its random
			// sequence. Unity starts from a seed that changes between runs.
			Random.s_Rng = new System.Random(1);
			Time.Reset();
			Application.persistentDataPath = dataPath;
			ResourcesRoot = resourcesRoot;
			PlayerPrefs.Load();
			Device.Load();
			Input.Reset();
			// Every reset sets the screen to 1280 by 720 pixels. Unity reports the real display
			// size.
			Screen.width = 1280; Screen.height = 720;
			if (OnReset != null) OnReset();
		}
		// Parts of the stand-in that hold static state subscribe from their static constructors.
		internal static event Action OnReset;
		static partial void StepPhysics(float dt);
		static partial void BeginGUIFrame();
		static partial void EndGUIFrame();

		static readonly List<Action> s_NextFrame = new List<Action>();
		// Runs an action at the start of the next frame, as a plug-in's answer arrives.
		public static void NextFrame(Action a) { s_NextFrame.Add(a); }

		public static void AddScene(string name, Action build) { s_Scenes.Add((name, build)); }
		public static int SceneCount { get { return s_Scenes.Count; } }
		public static string SceneName(int index) { return index >= 0 && index < s_Scenes.Count ? s_Scenes[index].name : null; }
		public static int SceneIndex(string name) { return s_Scenes.FindIndex(s => s.name == name); }
		public static void StartAt(string sceneName) { PerformLoad(sceneName == null ? 0 : SceneIndex(sceneName)); }

		// Registers an asset (a prefab) under a Resources path; objects the builder makes are kept out of the scene.
		public static GameObject Prefab(string path, Func<GameObject> build)
		{
			bool was = BuildingAsset;
			BuildingAsset = true;
			try
			{
				var go = build();
				s_Assets[path] = go;
				return go;
			}
			finally { BuildingAsset = was; }
		}
		public static void AddAsset(string path, Object asset) { s_Assets[path] = asset; }
		internal static Object FindAsset(string path) { Object o; return s_Assets.TryGetValue(path, out o) ? o : null; }

		public static void Step(int frames) { for (int i = 0; i < frames && !HasQuit; i++) Step(); }
		public static void Step()
		{
			FrameCount++;
			Time.Advance();
			WWW.Settle();
			Input.BeginFrame();
			foreach (var a in s_NextFrame.ToArray()) { s_NextFrame.Remove(a); a(); }
			RunStarts();
			RunInvokes();
			// Coroutines waiting on null, WaitForSeconds, another coroutine or an operation resume
			// here, before Update. Unity resumes them after all Update calls of the frame.
			RunCoroutines(false);
			// Unity runs these after Update: a destroy due with them is done before the next Update.
			RunDestroys();
			ForEachBehaviour("Update");
			RunStarts();
			ForEachBehaviour("LateUpdate");
			// FixedUpdate runs exactly once per frame, after LateUpdate, and physics steps by the
			// frame's deltaTime. Unity calls FixedUpdate before Update, zero or more times per
			// frame, on a fixed timestep.
			Time.s_InFixed = true;
			ForEachBehaviour("FixedUpdate");
			StepPhysics(Time.deltaTime);
			Time.s_InFixed = false;
			foreach (var cam in Object.FindObjectsOfType<Camera>())
				foreach (var mb in cam.m_GameObject.m_Components.OfType<MonoBehaviour>().ToArray())
					if (mb.m_Started && Runnable(mb)) Call(mb, "OnPostRender");
			BeginGUIFrame();
			// Each behaviour gets one OnGUI call per frame, carrying the single event
			// GUI.BeginFrame built. Unity calls OnGUI at least for layout and repaint, and again
			// for each input event.
			ForEachBehaviour("OnGUI");
			EndGUIFrame();
			RunCoroutines(true);
			RunDestroys();
			if (s_PendingLoad >= 0)
			{
				int index = s_PendingLoad;
				s_PendingLoad = -1;
				PerformLoad(index);
			}
		}

		// ---- lifecycle ----
		internal static IEnumerable<GameObject> SceneObjects() { return s_Objects.Where(g => !g.m_Destroyed).ToArray(); }
		internal static void Register(GameObject go) { if (!go.m_IsAsset) s_Objects.Add(go); }

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (type == typeof(RectTransform) && !(go.transform is RectTransform)) return RectTransform.Replace(go);
			var c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = go;
			go.m_Components.Add(c);
			var mb = c as MonoBehaviour;
			if (mb != null)
			{
				Serialization.ApplyDefaults(mb);
				if (!go.m_IsAsset)
				{
					s_Behaviours.Add(mb);
					if (go.activeInHierarchy) Awaken(mb);
				}
			}
			return c;
		}

		static void Awaken(MonoBehaviour mb)
		{
			if (mb.m_Awoken || mb.m_Destroyed) return;
			mb.m_Awoken = true;
			Call(mb, "Awake");
			if (mb.m_Enabled && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy) Call(mb, "OnEnable");
			s_PendingStart.Add(mb);
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			if (go.m_IsAsset) return;
			foreach (var t in go.transform.Walk(true).ToArray())
			{
				if (t.m_GameObject.ActiveChain != nowActive) continue;
				foreach (var mb in t.m_GameObject.m_Components.OfType<MonoBehaviour>().ToArray())
				{
					if (nowActive)
					{
						if (!mb.m_Awoken) Awaken(mb);
						else if (mb.m_Enabled) Call(mb, "OnEnable");
					}
					else if (mb.m_Awoken)
					{
						foreach (var co in mb.m_Coroutines) co.m_Done = true;
						if (mb.m_Enabled) Call(mb, "OnDisable");
					}
				}
			}
		}

		static bool Runnable(MonoBehaviour mb) { return !mb.m_Destroyed && mb.m_Enabled && mb.m_GameObject.activeInHierarchy; }

		static void RunStarts()
		{
			for (bool any = true; any;)
			{
				any = false;
				foreach (var mb in s_PendingStart.ToArray())
				{
					if (mb.m_Destroyed || mb.m_Started) { s_PendingStart.Remove(mb); continue; }
					if (!Runnable(mb)) continue;
					s_PendingStart.Remove(mb);
					mb.m_Started = true;
					any = true;
					Call(mb, "Start");
				}
			}
		}

		static void ForEachBehaviour(string method)
		{
			// As in Unity, a behaviour enabled during the pass is first called on the next frame.
			foreach (var mb in s_Behaviours.Where(b => b.m_Started && Runnable(b)).ToArray())
				if (Runnable(mb)) Call(mb, method);
			s_Behaviours.RemoveAll(b => b.m_Destroyed);
		}

		public static void SendToAll(string method, object arg = null)
		{
			foreach (var mb in s_Behaviours.ToArray())
				if (!mb.m_Destroyed && mb.m_GameObject.activeInHierarchy) Messages.Invoke(mb, method, arg, arg != null);
		}

		// A Start or OnPostRender that returns IEnumerator runs as a coroutine, as in Unity.
		internal static void Call(MonoBehaviour mb, string method)
		{
			var routine = Messages.Invoke(mb, method, null, false) as IEnumerator;
			if (routine != null && (method == "Start" || method == "OnPostRender")) StartCoroutine(mb, routine, null);
		}

		internal static void LogException(Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Exceptions.Add(e.ToString());
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		// ---- Invoke ----
		internal static void AddInvoke(MonoBehaviour mb, string name, float time, float rate) { s_Invokes.Add((mb, name, Time.time + time, rate)); }
		internal static void CancelInvoke(MonoBehaviour mb, string name) { s_Invokes.RemoveAll(i => i.mb == (object)mb && (name == null || i.name == name)); }
		internal static bool IsInvoking(MonoBehaviour mb, string name) { return s_Invokes.Any(i => i.mb == (object)mb && (name == null || i.name == name)); }
		static void RunInvokes()
		{
			foreach (var inv in s_Invokes.ToArray())
			{
				if (inv.mb.m_Destroyed) { s_Invokes.Remove(inv); continue; }
				if (inv.time > Time.time + 1e-5f) continue;
				int i = s_Invokes.IndexOf(inv);
				if (i < 0) continue;
				if (inv.rate > 0f) s_Invokes[i] = (inv.mb, inv.name, inv.time + inv.rate, inv.rate);
				else s_Invokes.RemoveAt(i);
				Call(inv.mb, inv.name);
			}
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string name)
		{
			if (routine == null) return null;
			if (!mb.m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine '" + name + "' couldn't be started because the game object '" + mb.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { m_Owner = mb, m_Name = name };
			co.m_Stack.Push(routine);
			mb.m_Coroutines.Add(co);
			s_Coroutines.Add(co);
			Advance(co);
			co.m_Frame = FrameCount;
			return co;
		}

		static void Advance(Coroutine co)
		{
			while (!co.m_Done)
			{
				var top = co.m_Stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { LogException(e); co.m_Done = true; return; }
				if (!moved)
				{
					co.m_Stack.Pop();
					if (co.m_Stack.Count == 0) { co.m_Done = true; return; }
					continue;
				}
				object cur = top.Current;
				if (cur is IEnumerator nested) { co.m_Stack.Push(nested); continue; }
				co.m_Wait = cur;
				if (cur is WaitForSeconds w) co.m_WaitUntil = Time.time + w.m_Seconds;
				return;
			}
		}

		static bool Ready(Coroutine co, bool endOfFrame)
		{
			object w = co.m_Wait;
			if (w is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (w is WaitForSeconds) return Time.time + 1e-5f >= co.m_WaitUntil;
			if (w is Coroutine other) return other.m_Done;
			if (w is CustomYieldInstruction cy) return !cy.keepWaiting;
			if (w is AsyncOperation op) return op.isDone;
			if (w is WWW www) return www.isDone;
			return true;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (var co in s_Coroutines.ToArray())
			{
				if (co.m_Owner.m_Destroyed || !co.m_Owner.m_GameObject.activeInHierarchy) co.m_Done = true;
				if (co.m_Done) continue;
				if (co.m_Frame == FrameCount && !endOfFrame && !(co.m_Wait is WaitForEndOfFrame)) continue;
				if (!Ready(co, endOfFrame)) continue;
				co.m_Frame = FrameCount;
				Advance(co);
			}
			foreach (var co in s_Coroutines.Where(c => c.m_Done).ToArray())
			{
				s_Coroutines.Remove(co);
				co.m_Owner.m_Coroutines.Remove(co);
			}
		}

		// ---- destroy ----
		internal static void ScheduleDestroy(Object obj, float t) { s_Destroys.Add((obj, Time.time + t)); }
		static void RunDestroys()
		{
			foreach (var d in s_Destroys.ToArray())
			{
				if (d.time > Time.time + 1e-5f) continue;
				s_Destroys.Remove(d);
				if (!d.obj.m_Destroyed) DestroyNow(d.obj);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj is GameObject go)
			{
				bool active = go.activeInHierarchy;
				foreach (var t in go.transform.Walk(true).Reverse().ToArray())
					foreach (var c in t.m_GameObject.m_Components.ToArray()) DestroyComponent(c, active && t.m_GameObject.activeInHierarchy);
				foreach (var t in go.transform.Walk(true).ToArray()) { t.m_GameObject.m_Destroyed = true; s_Objects.Remove(t.m_GameObject); }
				if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
			}
			else if (obj is Transform tr) DestroyNow(tr.m_GameObject);
			else if (obj is Component comp)
			{
				DestroyComponent(comp, comp.m_GameObject.activeInHierarchy);
				comp.m_GameObject.m_Components.Remove(comp);
			}
			else obj.m_Destroyed = true;
		}

		static void DestroyComponent(Component c, bool active)
		{
			if (c.m_Destroyed) return;
			var mb = c as MonoBehaviour;
			if (mb != null && mb.m_Awoken)
			{
				if (active && mb.m_Enabled) Call(mb, "OnDisable");
				Call(mb, "OnDestroy");
			}
			c.m_Destroyed = true;
			if (mb != null) { CancelInvoke(mb, null); foreach (var co in mb.m_Coroutines) co.m_Done = true; }
		}

		// ---- scenes ----
		internal static AsyncOperation RequestLoad(int index)
		{
			if (index < 0 || index >= s_Scenes.Count) { Debug.LogError("Scene " + index + " couldn't be loaded: it is not in the build"); return new AsyncOperation { m_Done = true }; }
			s_PendingLoad = index;
			s_PendingOp = new AsyncOperation();
			return s_PendingOp;
		}

		static void PerformLoad(int index)
		{
			foreach (var go in s_Objects.ToArray())
				if (!go.m_Destroyed && go.transform.m_Parent == null && !go.m_DontDestroy) DestroyNow(go);
			s_Destroys.RemoveAll(d => d.obj.m_Destroyed);
			s_LoadedLevel = index;
			Time.s_LevelLoadTime = Time.time;
			Log.Add("[scene] " + s_Scenes[index].name);
			s_Scenes[index].build();
			SendToAll("OnLevelWasLoaded", index);
			SceneManagement.SceneManager.RaiseLoaded(index);
			if (s_PendingOp != null) { s_PendingOp.m_Done = true; s_PendingOp = null; }
		}

		// ---- instantiate ----
		internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject ?? (original as Component)?.m_GameObject;
			if (srcGo == null) return original.CloneAsset();
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			bool was = BuildingAsset;
			BuildingAsset = true;
			GameObject root;
			try { root = CopyGameObject(srcGo, map); }
			finally { BuildingAsset = was; }
			foreach (var pair in map.ToArray())
				if (pair.Value is MonoBehaviour mb) Serialization.Remap(mb, map);
			root.name = srcGo.name + "(Clone)";
			var all = root.transform.Walk(true).Select(t => t.m_GameObject).ToArray();
			foreach (var g in all) { g.m_IsAsset = was; Register(g); }
			if (parent != null) root.transform.SetParent(parent, position.HasValue);
			if (position.HasValue) root.transform.position = position.Value;
			if (rotation.HasValue) root.transform.rotation = rotation.Value;
			if (!was)
			{
				foreach (var g in all)
					foreach (var mb in g.m_Components.OfType<MonoBehaviour>()) s_Behaviours.Add(mb);
				foreach (var g in all)
					if (g.activeInHierarchy)
						foreach (var mb in g.m_Components.OfType<MonoBehaviour>().ToArray()) Awaken(mb);
			}
			return original is GameObject ? root : (Object)map[original];
		}

		static GameObject CopyGameObject(GameObject src, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name);
			if (src.transform is RectTransform srcRect) RectTransform.Replace(go).CopyFrom(srcRect);
			go.tag = src.tag; go.layer = src.layer; go.isStatic = src.isStatic; go.m_ActiveSelf = src.m_ActiveSelf;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (var c in src.m_Components)
			{
				if (c is Transform) continue;
				Component copy = c is MonoBehaviour mb ? Serialization.CopyBehaviour(mb) : c.CloneComponent();
				copy.m_GameObject = go;
				copy.m_InstanceID = NextId();
				go.m_Components.Add(copy);
				map[c] = copy;
			}
			foreach (var child in src.transform.m_Children)
			{
				var cg = CopyGameObject(child.m_GameObject, map);
				cg.transform.m_Parent = go.transform;
				go.transform.m_Children.Add(cg.transform);
			}
			return go;
		}
		static int s_CloneIds = 1 << 24;
		internal static int NextId() { return ++s_CloneIds; }

		public static void Quit()
		{
			SendToAll("OnApplicationQuit");
			PlayerPrefs.Save();
			HasQuit = true;
		}
	}

	public partial class Object
	{
		internal virtual Object CloneAsset()
		{
			var o = (Object)MemberwiseClone();
			o.m_InstanceID = Engine.NextId();
			o.name = name + "(Clone)";
			return o;
		}
	}

	public partial class Coroutine { internal int m_Frame; }
}
