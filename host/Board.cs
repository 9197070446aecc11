// The common board's scene (GSlogin): the board manager, kept across loads, that draws the board's pages; after the
// board the game goes on to the main menu.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		static partial void RegisterBoard()
		{
			s_Builders["GSlogin"] = BuildBoard;
		}

		static void BuildBoard()
		{
			Set(Make("GCManager", null, typeof(GCManager)).GetComponent<GCManager>(), "nextScene", "MainMenu");
		}
	}
}
