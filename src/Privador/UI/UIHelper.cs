using System.Collections.Generic;
using UnityEngine;

namespace Privador.UI
{
	/// <summary>
	/// Cooldown timers keyed by their owner. A timer keeps an end time rather than counting in an Update, so it runs
	/// on while its owner is disabled.
	/// </summary>
	public class UIHelper
	{
		static UIHelper _instance;
		Dictionary<MonoBehaviour, float> _endTimes = new Dictionary<MonoBehaviour, float>();

		public static UIHelper Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new UIHelper();
				}
				return _instance;
			}
		}

		public void StartTimer(float time, MonoBehaviour owner)
		{
			_endTimes[owner] = Time.realtimeSinceStartup + time;
		}

		/// <summary>
		/// Seconds left on the owner's timer, 0 once it has run out or when none was started.
		/// </summary>
		public float GetTimeLeft(MonoBehaviour owner)
		{
			float endTime;
			if (!_endTimes.TryGetValue(owner, out endTime))
			{
				return 0;
			}
			return Mathf.Max(0, endTime - Time.realtimeSinceStartup);
		}
	}
}
