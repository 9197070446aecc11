// Stand-in for Unity's uGUI (UnityEngine.UI Button, Text, Image, Slider) and RectTransform. Nothing is laid out or drawn;
// UIRecord lists the active texts and buttons for the host and clicks a button by name or caption.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
	public class RectTransform : Transform
	{
		Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f), m_AnchorMax = new Vector2(0.5f, 0.5f), m_Pivot = new Vector2(0.5f, 0.5f), m_SizeDelta = new Vector2(100f, 100f);
		public Vector2 anchorMin { get { return m_AnchorMin; } set { m_AnchorMin = value; } }
		public Vector2 anchorMax { get { return m_AnchorMax; } set { m_AnchorMax = value; } }
		public Vector2 pivot { get { return m_Pivot; } set { m_Pivot = value; } }
		public Vector2 sizeDelta { get { return m_SizeDelta; } set { m_SizeDelta = value; } }

		// AddComponent<RectTransform> on an object with a plain Transform puts a RectTransform in its place, keeping
		// its parent, children and local values.
		internal static RectTransform Replace(GameObject go)
		{
			Transform old = go.transform;
			var rt = new RectTransform { m_GameObject = go, m_Parent = old.m_Parent, localPosition = old.localPosition, localRotation = old.localRotation, localScale = old.localScale };
			rt.m_Children.AddRange(old.m_Children);
			foreach (var c in old.m_Children) c.m_Parent = rt;
			if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rt;
			go.m_Components[0] = rt;
			return rt;
		}
		internal void CopyFrom(RectTransform src)
		{
			m_AnchorMin = src.m_AnchorMin; m_AnchorMax = src.m_AnchorMax; m_Pivot = src.m_Pivot; m_SizeDelta = src.m_SizeDelta;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		[SerializeField] string m_Text = "";
		public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
	}

	public class Image : MonoBehaviour
	{
		[SerializeField] Sprite m_Sprite;
		[SerializeField] float m_FillAmount = 1f;
		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
	}

	public class Button : MonoBehaviour
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		[SerializeField] bool m_Interactable = true;
		[SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
		public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }
	}

	public class Slider : MonoBehaviour
	{
		[SerializeField] float m_MinValue, m_MaxValue = 1f, m_Value;
		public float value { get { return m_Value; } set { m_Value = Mathf.Clamp(value, m_MinValue, m_MaxValue); } }
	}

	// The host's view of uGUI: what is showing, and a click on a button.
	public static class UIRecord
	{
		static IEnumerable<T> Showing<T>() where T : MonoBehaviour
		{
			return Engine.SceneObjects().Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<T>()).Where(c => c.enabled);
		}
		static string Caption(Button b)
		{
			var t = b.GetComponentInChildren<Text>();
			return t != null && t.enabled ? t.text : null;
		}

		// Active buttons (name, caption, whether they take clicks) and active texts not inside a button.
		public static IEnumerable<string> Describe()
		{
			foreach (var b in Showing<Button>())
				yield return "button " + b.name + (Caption(b) == null ? "" : " \"" + Caption(b) + "\"") + (b.interactable ? "" : " (not interactable)");
			foreach (var t in Showing<Text>())
				if (t.GetComponentInParent<Button>() == null) yield return "text \"" + t.text + "\"";
		}

		// An active, interactable button named so, or captioned so by a child Text: its onClick runs at the start of
		// the next frame, where the event system would run it.
		public static bool Click(string nameOrCaption)
		{
			foreach (var b in Showing<Button>())
			{
				if (!string.Equals(b.name, nameOrCaption, StringComparison.OrdinalIgnoreCase) && !string.Equals(Caption(b), nameOrCaption, StringComparison.OrdinalIgnoreCase)) continue;
				if (!b.interactable) continue;
				Engine.NextFrame(() =>
				{
					try { b.onClick.Invoke(); }
					catch (Exception e) { Engine.LogException(e); }
				});
				return true;
			}
			return false;
		}
	}
}
