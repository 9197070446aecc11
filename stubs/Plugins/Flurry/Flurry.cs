// Stand-in for the Flurry analytics plug-in (namespace Analytics) and its MonoSingleton base. Events are kept in
// memory on the Flurry object, with their parameters, and written to the log.
using System.Collections.Generic;
using UnityEngine;

namespace Analytics
{
	// The one component of type T: found in the scene, or made on a new object kept across scene loads.
	public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		static T s_Instance;
		public static T Instance
		{
			get
			{
				if (s_Instance == null) s_Instance = FindObjectOfType<T>();
				if (s_Instance == null)
				{
					GameObject go = new GameObject(typeof(T).Name);
					DontDestroyOnLoad(go);
					s_Instance = go.AddComponent<T>();
				}
				return s_Instance;
			}
		}
	}

	public class Flurry : MonoSingleton<Flurry>
	{
		public readonly List<(string name, Dictionary<string, string> parameters)> Events = new List<(string, Dictionary<string, string>)>();

		public void StartSession(string iOSApiKey, string androidApiKey)
		{
			Debug.Log("Flurry: session started with key " + (Application.platform == RuntimePlatform.IPhonePlayer ? iOSApiKey : androidApiKey));
		}

		public void LogEvent(string eventName) { LogEvent(eventName, null); }
		public void LogEvent(string eventName, Dictionary<string, string> parameters)
		{
			Events.Add((eventName, parameters));
			string text = "Flurry: event \"" + eventName + "\"";
			if (parameters != null)
				foreach (var p in parameters) text += " " + p.Key + "=" + p.Value;
			Debug.Log(text);
		}
	}
}
