// What the Unity player does around the game's code: the build's scene list, the first scene, the data folder.
using System;
using System.IO;
using UnityEngine;

namespace Host
{
	public static class Player
	{
		public static readonly string[] BuildScenes =
		{
			"EmptyScene", "Splash", "introAnim", "loading", "MainMenu", "store", "inAppScene", "GSlogin", "Tutorial_Level",
			"CourtRoom_Lvl01", "CourtRoom_Lvl02", "CourtRoom_Lvl03", "CourtRoom_Lvl04", "CourtRoom_Lvl05",
			"PalaceGrounds_Lvl01", "PalaceGrounds_Lvl02", "PalaceGrounds_Lvl03", "PalaceGrounds_Lvl04", "PalaceGrounds_Lvl05",
		};

		public static string RepoRoot()
		{
			for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
				if (File.Exists(Path.Combine(dir.FullName, "Game.sln"))) return dir.FullName;
			return Directory.GetCurrentDirectory();
		}

		// Resets the engine, registers the scenes and prefabs, and loads the first scene (or the one named).
		public static void Start(string scene, string dataPath)
		{
			Directory.CreateDirectory(dataPath);
			Engine.Reset(dataPath, Path.Combine(RepoRoot(), "src", "Resources"));
			foreach (var name in BuildScenes) Engine.AddScene(name, Scenes.Builder(name));
			// A start at a later scene comes as a player would: with the first scene's persistent wrappers, after the
			// seconds the start scenes take (the wrappers stagger their first ad requests over six).
			if (scene != null && scene != BuildScenes[0]) { Scenes.StartPersistent(); Engine.Step(7 * 30); }
			Engine.StartAt(scene);
		}
	}
}
