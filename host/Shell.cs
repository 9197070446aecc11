// The host's typed commands: frames, tap, click, drag, key, screen, prefs, scene, quit.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Host
{
	public static partial class Shell
	{
		public static string Run(string line)
		{
			string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) return "";
			var o = new StringBuilder();
			switch (w[0])
			{
				case "frames": Engine.Step(int.Parse(w[1])); break;
				case "tap": Input.QueueTap(F(w[1]), F(w[2])); Drain(); break;
				case "drag": Input.QueueDrag(F(w[1]), F(w[2]), F(w[3]), F(w[4])); Drain(); break;
				case "key": Input.QueueKey(Input.KeyFromName(w[1])); Drain(); break;
				// Substring(5) drops the word "click" so a name with inner spaces stays whole.
				case "click": o.Append(Click(line.Trim().Substring(5).Trim())); break;
				case "screen": o.Append(Describe()); break;
				case "prefs": foreach (var p in PlayerPrefs.All()) o.AppendLine(p.Key + " = " + p.Value); break;
				case "scene": o.AppendLine("scene: " + Application.loadedLevelName); break;
				case "quit": Engine.Quit(); break;
				default: o.AppendLine("unknown command: " + w[0]); break;
			}
			return o.ToString();
		}

		/// <summary>
		/// Invariant culture, so "1.5" reads the same whatever the machine's locale.
		/// </summary>
		static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		/// <summary>
		/// Steps frames until queued input is used up, and stops once the engine has quit so no
		/// step runs after that.
		/// </summary>
		static void Drain()
		{
			while (Input.Pending && !Engine.HasQuit) Engine.Step();
		}
	}
}
