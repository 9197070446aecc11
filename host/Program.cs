// The start: a console program that plays the Unity player's part. It resets the stand-in engine with a
// data folder, registers the build's scenes, loads the first one (or the one named) and reads commands from stdin.
using System;
using System.IO;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string data = Environment.GetEnvironmentVariable("GAME_DATA") ?? Path.Combine(Player.RepoRoot(), ".data");
			Player.Start(args.Length > 0 ? args[0] : null, data);
			// The player shows the first frame before anyone can touch it.
			UnityEngine.Engine.Step();
			Console.Write(Shell.Run("scene"));
			string line;
			while (!UnityEngine.Engine.HasQuit && (line = Console.ReadLine()) != null)
			{
				Console.Write(Shell.Run(line));
				if (line.Trim() == "quit") break;
			}
			if (UnityEngine.Engine.HasQuit) Console.WriteLine("application quit");
			return 0;
		}
	}
}
