// Test helper: each test starts the game from a reset engine with its own data folder and drives it with the
// host's commands.
using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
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
			ResetStatics();
			Player.Start(scene, DataPath);
		}

		// Each test is a fresh launch: the game's static fields go back to their initial values.
		internal static void ResetStatics()
		{
			foreach (var type in typeof(EmptyScene).Assembly.GetTypes())
			{
				if (type.IsGenericTypeDefinition) continue;
				foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
				if (type.TypeInitializer == null) continue;
				// ConstructorInfo.Invoke does not run a type initializer again; a call from IL does.
				var init = new DynamicMethod("Init", null, Type.EmptyTypes, type, true);
				init.GetILGenerator().Emit(OpCodes.Call, type.TypeInitializer);
				init.GetILGenerator().Emit(OpCodes.Ret);
				init.Invoke(null, null);
			}
		}

		// The level jobs' hero, and a level loaded again after setting the prefs it reads when it starts.
		public static GameObject Hero { get { return GameObject.FindWithTag("Player"); } }
		public static KCDNController.CharacterState State { get { return Hero.GetComponent<KCDNController>().GetState(); } }
		public static Session Level(string scene, params (string key, int value)[] prefs)
		{
			var s = new Session(scene);
			foreach (var p in prefs) PlayerPrefs.SetInt(p.key, p.value);
			Application.LoadLevel(scene);
			s.Run("frames 1");
			return s;
		}

		// Swipes the view from where it looks until the crosshair (the camera's centre ray, 0.4 right of the hero) meets the target.
		public static void Aim(Session s, Vector3 target)
		{
			Vector3 d = target - Hero.transform.position, now = Camera.main.transform.eulerAngles;
			float flat = new Vector2(d.x, d.z).magnitude;
			float yaw = (Mathf.Atan2(d.x, d.z) - Mathf.Asin(0.4f / flat)) * Mathf.Rad2Deg - (now.y > 180f ? now.y - 360f : now.y);
			float pitch = Mathf.Atan2(d.y - 1.5f, flat + 1.5f) * Mathf.Rad2Deg + (now.x > 180f ? now.x - 360f : now.x);
			s.Run("drag 640 400 " + (640f + yaw / 0.3f) + " " + (400f - pitch / 0.3f) + "\nframes 20");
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
