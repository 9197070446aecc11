// The host's view of the screen: what the last frame drew, and clicks on it by name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static partial class Shell
	{
		static string Describe()
		{
			var o = new StringBuilder();
			o.AppendLine("scene: " + Application.loadedLevelName);
			foreach (var d in GUIRecord.LastFrame) o.AppendLine("gui " + d);
			foreach (var line in UIRecord.Describe()) o.AppendLine("ui " + line);
			foreach (var line in TextMesh.Showing()) o.AppendLine("text " + line);
			foreach (var t in UnityEngine.Object.FindObjectsOfType<GUITexture>())
				if (t.texture != null && t.color.a > 0f) o.AppendLine("texture " + t.name + ": " + t.texture.name);
			foreach (var c in Clickable()) o.AppendLine("collider " + c.Key);
			return o.ToString();
		}

		// A collider is clickable where a camera sees its centre on screen and a ray there meets it first.
		static IEnumerable<KeyValuePair<string, Vector2>> Clickable()
		{
			// The main camera is tried first, then the others by depth, highest first.
			var cameras = UnityEngine.Object.FindObjectsOfType<Camera>().OrderBy(c => c == Camera.main ? 0 : 1).ThenByDescending(c => c.depth).ToArray();
			var seen = new HashSet<string>();
			foreach (var col in UnityEngine.Object.FindObjectsOfType<Collider>())
			{
				// Names are the click keys, so only the first collider found under a name is
				// listed.
				if (!col.enabled || seen.Contains(col.name)) continue;
				foreach (var cam in cameras)
				{
					Vector3 p = cam.WorldToScreenPoint(col.bounds.center);
					// A z of zero or less means the centre lies behind the camera.
					if (p.z <= 0 || p.x < 0 || p.y < 0 || p.x >= Screen.width || p.y >= Screen.height) continue;
					RaycastHit hit;
					// Layer 2, Unity's Ignore Raycast layer, is left out of the ray, and a
					// collider hidden behind another is not clickable.
					if (!Physics.Raycast(cam.ScreenPointToRay(p), out hit, Mathf.Infinity, cam.cullingMask & ~(1 << 2)) || hit.collider != col) continue;
					seen.Add(col.name);
					// The y is flipped to count from the top, as tap takes it: with height 480, y
					// 100 becomes 380.
					yield return new KeyValuePair<string, Vector2>(col.name, new Vector2(p.x, Screen.height - p.y));
					break;
				}
			}
		}

		static string Click(string name)
		{
			string kind = null;
			int colon = name.IndexOf(':');
			// A colon prefix counts only for the three kinds, so other names with a colon are kept
			// whole.
			if (colon > 0 && (name.StartsWith("gui:") || name.StartsWith("ui:") || name.StartsWith("3d:"))) { kind = name.Substring(0, colon); name = name.Substring(colon + 1); }
			// A recorded GUI or UI click gets two frames; a 3D one instead runs until its tap is
			// used up.
			if ((kind == null || kind == "gui") && GUIRecord.Click(name)) { Engine.Step(2); return ""; }
			if ((kind == null || kind == "ui") && UIRecord.Click(name)) { Engine.Step(2); return ""; }
			if (kind == null || kind == "3d")
				foreach (var c in Clickable())
					if (string.Equals(c.Key, name, StringComparison.OrdinalIgnoreCase))
					{
						Input.QueueTap(c.Value.x, c.Value.y);
						Drain();
						return "";
					}
			return "nothing named " + name + " on screen\n";
		}
	}
}
