// Stand-in for UnityEngine.Input, fed by the host: taps (a touch and the left mouse button), drags and keys.
// Host coordinates are GUI coordinates (origin top left); Input reports Unity screen coordinates (origin bottom left).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Replays queued host input one frame at a time: the Queue methods push frames, BeginFrame
	/// pops one per frame and records pointer movement, and every getter reads only that frame.
	/// </summary>
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		// One queued frame of input: where the pointer is, whether it is down, keys pressed.
		class Frame { public Vector2? pointer; public bool down, up, held; public List<KeyCode> keys = new List<KeyCode>(), keysUp = new List<KeyCode>(); }
		static readonly Queue<Frame> s_Queue = new Queue<Frame>();
		static Frame s_Current = new Frame();
		static Vector2 s_Pointer, s_PrevPointer;

		internal static void Reset() { s_Queue.Clear(); s_Current = new Frame(); s_Pointer = s_PrevPointer = Vector2.zero; }
		public static bool Pending { get { return s_Queue.Count > 0; } }

		static Vector2 ToScreen(float x, float y) { return new Vector2(x, Screen.height - y); }

		// A tap: touch Began and mouse down on one frame, Ended and mouse up on the next.
		public static void QueueTap(float x, float y)
		{
			var p = ToScreen(x, y);
			s_Queue.Enqueue(new Frame { pointer = p, down = true, held = true });
			s_Queue.Enqueue(new Frame { pointer = p, up = true });
		}
		// A press held over several frames, moving from one point to another.
		public static void QueueDrag(float x1, float y1, float x2, float y2, int steps = 6)
		{
			s_Queue.Enqueue(new Frame { pointer = ToScreen(x1, y1), down = true, held = true });
			for (int i = 1; i <= steps; i++)
				s_Queue.Enqueue(new Frame { pointer = ToScreen(x1 + (x2 - x1) * i / steps, y1 + (y2 - y1) * i / steps), held = true });
			s_Queue.Enqueue(new Frame { pointer = ToScreen(x2, y2), up = true });
		}
		public static void QueueKey(KeyCode key)
		{
			var f = new Frame();
			f.keys.Add(key);
			s_Queue.Enqueue(f);
			f = new Frame();
			f.keysUp.Add(key);
			s_Queue.Enqueue(f);
		}

		internal static void BeginFrame()
		{
			s_Current = s_Queue.Count > 0 ? s_Queue.Dequeue() : new Frame();
			s_PrevPointer = s_Pointer;
			if (s_Current.pointer.HasValue) s_Pointer = s_Current.pointer.Value;
		}
		internal static bool MouseDownThisFrame { get { return s_Current.down; } }
		internal static bool MouseUpThisFrame { get { return s_Current.up; } }
		internal static bool MouseHeldThisFrame { get { return s_Current.held; } }
		internal static bool PointerMoved { get { return s_Current.pointer.HasValue && s_Pointer != s_PrevPointer; } }

		public static Vector3 mousePosition { get { return s_Pointer; } }
		public static bool GetMouseButtonDown(int b) { return b == 0 && s_Current.down; }
		public static bool GetMouseButtonUp(int b) { return b == 0 && s_Current.up; }
		public static bool GetMouseButton(int b) { return b == 0 && (s_Current.held || s_Current.up); }
		public static bool GetButtonDown(string name) { return name == "Fire1" && s_Current.down; }
		public static bool GetButtonUp(string name) { return name == "Fire1" && s_Current.up; }
		public static bool GetButton(string name) { return name == "Fire1" && (s_Current.held || s_Current.up); }
		public static float GetAxis(string name)
		{
			if (!s_Current.held && !s_Current.up) return 0f;
			Vector2 d = s_Pointer - s_PrevPointer;
			// Mouse X and Mouse Y move only while the pointer is pressed or released this frame,
			// and any other axis name gives 0; Unity reads mouse movement with no button held and
			// throws for an axis it does not know.
			return name == "Mouse X" ? d.x * 0.1f : name == "Mouse Y" ? d.y * 0.1f : 0f;
		}

		public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Mouse0 ? s_Current.down : s_Current.keys.Contains(key); }
		/// <summary>
		/// For keyboard keys this is true only on the queued press frame, like GetKeyDown, where
		/// Unity's stays true while the key is held.
		/// </summary>
		public static bool GetKey(KeyCode key) { return key == KeyCode.Mouse0 ? s_Current.held || s_Current.up : s_Current.keys.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return key == KeyCode.Mouse0 ? s_Current.up : s_Current.keysUp.Contains(key); }
		public static bool GetKeyDown(string name) { return GetKeyDown(KeyFromName(name)); }
		public static bool GetKey(string name) { return GetKey(KeyFromName(name)); }
		public static bool GetKeyUp(string name) { return GetKeyUp(KeyFromName(name)); }
		public static KeyCode KeyFromName(string name)
		{
			KeyCode k;
			if (name.Length == 1 && char.IsLetter(name[0])) return (KeyCode)char.ToLowerInvariant(name[0]);
			// An unknown name gives KeyCode.None, so the string overloads return false where Unity
			// throws.
			return Enum.TryParse(name, true, out k) ? k : KeyCode.None;
		}

		public static bool touchSupported { get { return true; } }
		public static bool multiTouchEnabled { get; set; }
		public static int touchCount { get { return s_Current.down || s_Current.held || s_Current.up ? 1 : 0; } }
		public static Touch GetTouch(int index)
		{
			if (touchCount == 0) throw new ArgumentException("Index out of bounds.");
			TouchPhase phase = s_Current.down ? TouchPhase.Began : s_Current.up ? TouchPhase.Ended : PointerMoved ? TouchPhase.Moved : TouchPhase.Stationary;
			return new Touch { fingerId = 0, position = s_Pointer, deltaPosition = s_Current.down ? Vector2.zero : s_Pointer - s_PrevPointer, deltaTime = Time.deltaTime, tapCount = 1, phase = phase };
		}
		public static Touch[] touches { get { return touchCount == 0 ? new Touch[0] : new[] { GetTouch(0) }; } }
		public static Vector3 acceleration { get { return Vector3.zero; } }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Period = 46, At = 64,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Home = 278, Menu = 319,
		Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
	}
}
