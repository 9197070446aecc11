// Stand-in for Unity's IMGUI text fields (GUI.TextField, GUI.PasswordField) and ScriptableObject.CreateInstance by class
// name. A press inside a field gives it the keyboard; keys the host presses (`key A`, `key Alpha1`, `key At`,
// `key Period`, `key Backspace`) then type into it. Fields are told apart by their order in the frame's GUI passes.
using System;
using System.Linq;

namespace UnityEngine
{
	public static partial class GUI
	{
		static int s_Field;
		static object s_FieldFrame;

		public static string TextField(Rect position, string text, GUIStyle style) { return Field(position, text, style, '\0'); }
		public static string PasswordField(Rect position, string password, char maskChar, GUIStyle style) { return Field(position, password, style, maskChar); }

		static string Field(Rect position, string text, GUIStyle style, char mask)
		{
			if (s_FieldFrame != GUIRecord.s_Frame) { s_FieldFrame = GUIRecord.s_Frame; s_Field = 0; }
			int id = s_Field++;
			text = text ?? "";
			Rect screen = Place(position);
			Event e = Event.current;
			if (e != null && e.type == EventType.MouseDown && enabled) KeyboardFocus.Id = screen.Contains(s_Mouse) ? id : KeyboardFocus.Id == id ? -1 : KeyboardFocus.Id;
			if (KeyboardFocus.Id == id)
				foreach (KeyCode k in Enum.GetValues(typeof(KeyCode)).Cast<KeyCode>().Where(Input.GetKeyDown))
					if (k == KeyCode.Backspace) { if (text.Length > 0) text = text.Substring(0, text.Length - 1); }
					else if ((int)k >= 32 && (int)k < 127) text += (char)k;
			Record(mask == '\0' ? "TextField" : "PasswordField", position, mask == '\0' ? text : new string(mask, text.Length), Background(style));
			return text;
		}
	}

	static class KeyboardFocus
	{
		internal static int Id = -1;
		static KeyboardFocus() { Engine.OnReset += () => Id = -1; }
	}

	public partial class ScriptableObject
	{
		public static ScriptableObject CreateInstance(string className)
		{
			Type t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(x => x != null && typeof(ScriptableObject).IsAssignableFrom(x));
			return t == null ? null : CreateInstance(t);
		}
	}
}
