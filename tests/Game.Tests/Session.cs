// Test helper: each test starts the game from a reset engine with its own data folder and drives it with the
// host's commands.
using System;
using System.IO;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	public sealed class Session : IDisposable
	{
		public readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

		public Session(string scene = null)
		{
			Debug.Quiet = true;
			Player.Start(scene, DataPath);
		}

		public string Run(string commands)
		{
			var o = new System.Text.StringBuilder();
			foreach (var line in commands.Split('\n')) o.Append(Shell.Run(line));
			return o.ToString();
		}

		public void Dispose()
		{
			try { Directory.Delete(DataPath, true); } catch (IOException) { }
		}
	}
}
