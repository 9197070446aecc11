// Stand-in for Unity's immediate-mode GUI (GUI, GUIUtility, GUIStyle, GUISkin, GUIContent, Event, GUI.matrix) and the
// legacy GUITexture/GUIText/GUILayer. Nothing is drawn: each OnGUI pass records what it would draw (GUIRecord), and
// GUI.Button/Toggle answer the host's taps as Unity's controls answer a press and release.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum EventType { MouseDown = 0, MouseUp = 1, MouseDrag = 3, Repaint = 7, Used = 12 }
	public enum TextAnchor { UpperLeft = 0, UpperCenter = 1, MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5, LowerLeft = 6 }
	public enum FontStyle { Normal = 0, Bold = 1 }
	public enum ScaleMode { StretchToFill = 0, ScaleToFit = 2 }

	public class Font : Object { }

	public sealed class Event
	{
		public EventType type { get; internal set; }
		// Set only while OnGUI runs, as in Unity.
		public static Event current { get; internal set; }
	}

	// GUI.matrix as the GUI uses it: a 2D affine map of GUI coordinates, x' = m00 x + m01 y + m03, y' = m10 x + m11 y + m13.
	public partial struct Matrix4x4
	{
		internal float m00, m01, m03, m10, m11, m13;
		internal static Matrix4x4 identity { get { return new Matrix4x4 { m00 = 1f, m11 = 1f }; } }
		internal Vector2 Apply(float x, float y) { return new Vector2(m00 * x + m01 * y + m03, m10 * x + m11 * y + m13); }
		// a * b: b first, then a.
		internal static Matrix4x4 Mul(Matrix4x4 a, Matrix4x4 b)
		{
			return new Matrix4x4
			{
				m00 = a.m00 * b.m00 + a.m01 * b.m10, m01 = a.m00 * b.m01 + a.m01 * b.m11, m03 = a.m00 * b.m03 + a.m01 * b.m13 + a.m03,
				m10 = a.m10 * b.m00 + a.m11 * b.m10, m11 = a.m10 * b.m01 + a.m11 * b.m11, m13 = a.m10 * b.m03 + a.m11 * b.m13 + a.m13
			};
		}
	}

	[Serializable]
	public class RectOffset { public int left, right, top, bottom; }

	[Serializable]
	public class GUIStyleState
	{
		public Color textColor = Color.black;
		public Texture2D background;
	}

	[Serializable]
	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState(), onNormal = new GUIStyleState();
		public RectOffset padding = new RectOffset();
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public bool wordWrap;
		public float fixedWidth;

		// A plain estimate: half the font size per character, 1.2 times it per line.
		public Vector2 CalcSize(GUIContent content)
		{
			float size = fontSize > 0 ? fontSize : 14f, width = 0f;
			string[] lines = (content.text ?? "").Split('\n');
			foreach (var line in lines) width = Math.Max(width, line.Length * size * 0.5f);
			return new Vector2(fixedWidth > 0f ? fixedWidth : Mathf.Ceil(width) + padding.left + padding.right, Mathf.Ceil(lines.Length * size * 1.2f) + padding.top + padding.bottom);
		}
	}

	public class GUISkin : ScriptableObject, IEnumerable
	{
		public GUIStyle box = new GUIStyle(), label = new GUIStyle(), button = new GUIStyle(), toggle = new GUIStyle(), textField = new GUIStyle();
		public IEnumerator GetEnumerator() { return new[] { box, label, button, toggle, textField }.GetEnumerator(); }
	}

	public class GUIContent
	{
		public string text { get; set; }
		public GUIContent(string text) { this.text = text; }
	}

	// One thing an OnGUI pass drew: Rect is in screen pixels (origin top left) after GUI.matrix, scroll views and clipping.
	public sealed class GUIDrawn
	{
		public string Kind, Text, Texture;
		public Rect Rect;
		public float Alpha;
		public override string ToString()
		{
			return string.Format("{0} \"{1}\"{2} at ({3:F0}, {4:F0}, {5:F0}x{6:F0}){7}", Kind, Text, Texture == null ? "" : " [" + Texture + "]",
				Rect.x, Rect.y, Rect.width, Rect.height, Alpha < 1f ? string.Format(" alpha {0:F2}", Alpha) : "");
		}
	}

	public static class GUIRecord
	{
		internal static List<GUIDrawn> s_Frame;
		// What the last frame's OnGUI passes drew, in drawing order.
		public static IReadOnlyList<GUIDrawn> LastFrame { get; internal set; } = new GUIDrawn[0];

		// Queues a tap on the centre of the last frame's button or toggle whose caption or texture name is the given one.
		public static bool Click(string caption)
		{
			foreach (var d in LastFrame)
			{
				if (d.Kind != "Button" && d.Kind != "Toggle") continue;
				if (!string.Equals(d.Text, caption, StringComparison.OrdinalIgnoreCase) && !string.Equals(d.Texture, caption, StringComparison.OrdinalIgnoreCase)) continue;
				Input.QueueTap(d.Rect.center.x, d.Rect.center.y);
				return true;
			}
			return false;
		}
	}

	public static partial class GUI
	{
		static GUISkin s_Skin, s_DefaultSkin;
		static Vector2 s_Mouse, s_PrevMouse, s_Press, s_Offset;
		static Rect? s_Clip;
		static bool s_PressTaken;
		static readonly Stack<(Vector2 offset, Rect? clip)> s_Views = new Stack<(Vector2, Rect?)>();

		static GUI() { Engine.OnReset += () => { s_Skin = null; s_Press = s_Mouse = s_PrevMouse = Vector2.zero; GUIRecord.LastFrame = new GUIDrawn[0]; }; }

		public static Color color { get; set; } = Color.white;
		public static Color contentColor { get; set; } = Color.white;
		public static bool enabled { get; set; } = true;
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		// Null gives back the default skin, as in Unity.
		public static GUISkin skin
		{
			get
			{
				if (s_Skin != null) return s_Skin;
				if (s_DefaultSkin == null) s_DefaultSkin = new GUISkin();
				return s_DefaultSkin;
			}
			set { s_Skin = value; }
		}

		// The frame's one GUI event, from the host's pointer: down, up, drag, or else a repaint.
		internal static void BeginFrame()
		{
			s_PrevMouse = s_Mouse;
			s_Mouse = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			var e = new Event { type = EventType.Repaint };
			if (Input.MouseDownThisFrame) { e.type = EventType.MouseDown; s_Press = s_Mouse; s_PressTaken = false; }
			else if (Input.MouseUpThisFrame) e.type = EventType.MouseUp;
			else if (Input.MouseHeldThisFrame && Input.PointerMoved) e.type = EventType.MouseDrag;
			Event.current = e;
			color = contentColor = Color.white;
			enabled = true;
			matrix = Matrix4x4.identity;
			s_Skin = null;
			s_Offset = Vector2.zero;
			s_Clip = null;
			s_Views.Clear();
			GUIRecord.s_Frame = new List<GUIDrawn>();
		}
		internal static void EndFrame()
		{
			GUIRecord.LastFrame = GUIRecord.s_Frame;
			GUIRecord.s_Frame = null;
			Event.current = null;
		}

		// A GUI rect in screen pixels: scroll offsets, then the matrix (bounding box of the corners), then the scroll clip.
		static Rect Place(Rect r)
		{
			Matrix4x4 m = matrix;
			float x = r.x + s_Offset.x, y = r.y + s_Offset.y;
			Vector2 a = m.Apply(x, y), b = m.Apply(x + r.width, y), c = m.Apply(x, y + r.height), d = m.Apply(x + r.width, y + r.height);
			float x0 = Math.Min(Math.Min(a.x, b.x), Math.Min(c.x, d.x)), x1 = Math.Max(Math.Max(a.x, b.x), Math.Max(c.x, d.x));
			float y0 = Math.Min(Math.Min(a.y, b.y), Math.Min(c.y, d.y)), y1 = Math.Max(Math.Max(a.y, b.y), Math.Max(c.y, d.y));
			if (s_Clip.HasValue)
			{
				Rect k = s_Clip.Value;
				x0 = Math.Max(x0, k.xMin); y0 = Math.Max(y0, k.yMin); x1 = Math.Min(x1, k.xMax); y1 = Math.Min(y1, k.yMax);
			}
			return new Rect(x0, y0, x1 - x0, y1 - y0);
		}

		static Rect Record(string kind, Rect r, string text, Texture texture)
		{
			Rect screen = Place(r);
			if (screen.width > 0f && screen.height > 0f)
				GUIRecord.s_Frame?.Add(new GUIDrawn { Kind = kind, Rect = screen, Text = text ?? "", Texture = texture != null ? texture.name : null, Alpha = color.a });
			return screen;
		}
		// A press on an enabled control takes the event; its release inside the control is the click (a control that
		// shows only after the press is not clicked by its release).
		static bool Clicked(Rect screen)
		{
			Event e = Event.current;
			if (!enabled || e == null || !screen.Contains(s_Mouse)) return false;
			if (e.type == EventType.MouseDown) { e.type = EventType.Used; s_PressTaken = true; }
			if (e.type != EventType.MouseUp || !s_PressTaken || !screen.Contains(s_Press)) return false;
			e.type = EventType.Used;
			return true;
		}
		static Texture Background(GUIStyle style) { return style == null ? null : style.normal.background; }

		public static void Label(Rect position, string text) { Label(position, text, skin.label); }
		public static void Label(Rect position, string text, GUIStyle style) { Record("Label", position, text, Background(style)); }
		public static void Box(Rect position, string text) { Box(position, text, skin.box); }
		public static void Box(Rect position, string text, GUIStyle style) { Record("Box", position, text, Background(style)); }
		public static bool Button(Rect position, string text) { return Button(position, text, skin.button); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Clicked(Record("Button", position, text, Background(style))); }
		public static bool Toggle(Rect position, bool value, string text)
		{
			GUIStyle style = skin.toggle;
			return Clicked(Record("Toggle", position, text, (value ? style.onNormal : style.normal).background)) ? !value : value;
		}

		public static void DrawTexture(Rect position, Texture image) { DrawTexture(position, image, ScaleMode.StretchToFill); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode)
		{
			if (image == null) return;
			if (scaleMode == ScaleMode.ScaleToFit && image.width > 0 && image.height > 0)
			{
				float aspect = (float)image.width / image.height;
				if (position.width > position.height * aspect) { float w = position.height * aspect; position = new Rect(position.x + (position.width - w) / 2f, position.y, w, position.height); }
				else { float h = position.width / aspect; position = new Rect(position.x, position.y + (position.height - h) / 2f, position.width, h); }
			}
			Record("Texture", position, "", image);
		}
		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords) { if (image != null) Record("Texture", position, "", image); }

		// Content at viewRect's origin shows at position's origin, moved by the scroll; a drag inside the view scrolls it.
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			Rect screen = Place(position);
			Event e = Event.current;
			if (e != null && e.type == EventType.MouseDrag && screen.Contains(s_Press)) scrollPosition -= s_Mouse - s_PrevMouse;
			scrollPosition.x = Mathf.Clamp(scrollPosition.x, 0f, Math.Max(0f, viewRect.width - position.width));
			scrollPosition.y = Mathf.Clamp(scrollPosition.y, 0f, Math.Max(0f, viewRect.height - position.height));
			s_Views.Push((s_Offset, s_Clip));
			s_Offset += position.position - scrollPosition - viewRect.position;
			s_Clip = screen;
			return scrollPosition;
		}
		public static void EndScrollView()
		{
			if (s_Views.Count == 0) return;
			var top = s_Views.Pop();
			s_Offset = top.offset;
			s_Clip = top.clip;
		}

		// Rotation about a point of the current GUI space, applied after the matrix already set.
		internal static void Rotate(float angle, Vector2 pivot)
		{
			pivot += s_Offset;
			float rad = angle * Mathf.Deg2Rad, cos = (float)Math.Cos(rad), sin = (float)Math.Sin(rad);
			var r = new Matrix4x4 { m00 = cos, m01 = -sin, m10 = sin, m11 = cos };
			r.m03 = pivot.x - (cos * pivot.x - sin * pivot.y);
			r.m13 = pivot.y - (sin * pivot.x + cos * pivot.y);
			matrix = Matrix4x4.Mul(r, matrix);
		}
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { GUI.Rotate(angle, pivotPoint); }
	}

	public static partial class Engine
	{
		static partial void BeginGUIFrame() { GUI.BeginFrame(); }
		static partial void EndGUIFrame() { GUI.EndFrame(); }
	}

	// Legacy screen-space elements (shown through a camera's GUILayer): a texture, or a text, placed by pixelInset.
	public class GUITexture : Behaviour
	{
		public Texture texture { get; set; }
		public Rect pixelInset { get; set; }
		public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}
	public class GUIText : Behaviour { }
	public class GUILayer : Behaviour { }
}
