// The host's view of the screen: what the last frame drew, and clicks on it by name.
using System.Text;
using UnityEngine;

namespace Host
{
	public static partial class Shell
	{
		static string Describe()
		{
			var o = new StringBuilder();
			o.AppendLine("scene: " + Application.loadedLevelName);
			return o.ToString();
		}

		static string Click(string name)
		{
			return "nothing named " + name + " on screen\n";
		}
	}
}
