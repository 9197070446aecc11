/*
 * Holds a single component that forwards analytics calls to the Flurry wrapper singleton. Awake
 * records the first instance for GetInstance and keeps the object across scene loads. Start opens
 * a session with both platform keys, and the logging methods then send plain events or
 * string-dictionary events.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MeldeLia
{
	public class PrivadorAnalytics : MonoBehaviour
	{
		/// <summary>
		/// Set only by the first Awake; later instances never replace it.
		/// </summary>
		private static PrivadorAnalytics _instance = null;

		public string m_android_flurryKey;
		public string m_ios_flurryKey;


		void Awake ()
		{
			if (_instance == null) {
				_instance = this;
			}
			
			DontDestroyOnLoad (gameObject);
		}
	
		public static PrivadorAnalytics GetInstance ()
		{
			return _instance;
		}
	
		void Start ()
		{
			StartFlurrySession ();
		}
	
		/*
		 * Start a new Flurry session
		 */
		public void StartFlurrySession ()
		{
			// Both keys are passed in, so the wrapper receives the iOS and Android keys together.
			Analytics.MonoSingleton < Analytics.Flurry >.Instance.StartSession (m_ios_flurryKey, m_android_flurryKey);
		}
	
	
		public void LogEvent (string logevent)
		{
			Analytics.MonoSingleton < Analytics.Flurry >.Instance.LogEvent (logevent);
		}
	
	
		public void LogDict (Dictionary<string,string> parameters)
		{
			// Sends the parameters with an empty event name.
			Analytics.MonoSingleton<Analytics.Flurry>.Instance.LogEvent(string.Empty, parameters);
		}
		
		public void LogDict(string eventName,Dictionary<string,string> parameters)
		{
			Analytics.MonoSingleton<Analytics.Flurry>.Instance.LogEvent(eventName, parameters);
		}
		
		void OnDestory ()
		{
		}
	}
	
}
