// Stand-in for the Vungle SDK. After init an ad is cached on the next frame; a played ad finishes on the next frame
// as a completed view, and the next ad is cached on the frame after.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AdFinishedEventArgs : EventArgs
{
	public bool IsCompletedView { get; set; }
}

public static class Vungle
{
	static bool s_Available;
	static Vungle() { Engine.OnReset += () => { s_Available = false; onAdFinishedEvent = null; }; }

	public static event Action<AdFinishedEventArgs> onAdFinishedEvent;

	public static void init(string androidAppId, string iosAppId, string windowsAppId) { Engine.NextFrame(() => s_Available = true); }
	public static bool isAdvertAvailable() { return s_Available; }
	public static void playAdWithOptions(Dictionary<string, object> options)
	{
		if (!s_Available) return;
		s_Available = false;
		Engine.NextFrame(() =>
		{
			onAdFinishedEvent?.Invoke(new AdFinishedEventArgs { IsCompletedView = true });
			Engine.NextFrame(() => s_Available = true);
		});
	}
}
