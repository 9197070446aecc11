// Stand-in for the Mobvista SDK's Unity bridge. Its answers arrive as the native plug-in sends them: by SendMessage,
// on the next frame, to the objects named "rewardwallBridge" (rewarded video) and "interstitialBridge". A load
// succeeds; a shown ad is shown and then closed on the frames after, and a rewarded video closes watched to the end.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum MVAdCategory { MVNATIVE_APP, MVINTERSTITIAL_NORMAL }
public enum MVAdTemplateType { MVTemplateType29 }

public class MVTemplate
{
	public MVAdTemplateType templateType;
	public int adsNum;
}

[Serializable]
public class MVRewardAdInfo
{
	public string rewardName;
	public bool converted;
}

public static class MVUnity
{
	public static void InitMVSDKInUnity(string appId, string apiKey, string appStoreUrl) { Debug.Log("Mobvista: started for app " + appId); }
	public static void PreloadNativeAdsInUnity(string placementId, string fanId, bool canFilt, MVAdCategory category, MVTemplate[] templates) { }
	public static void PreloadAppWallAdsInUnity(string unitId) { }

	// The native side's UnitySendMessage: a message to an object that does not exist is lost.
	internal static void Send(string bridge, string method, string message)
	{
		GameObject go = GameObject.Find(bridge);
		if (go != null) go.SendMessage(method, message);
		else Debug.Log("Mobvista: no object named " + bridge + " for " + method);
	}
}

public static class MVRewardAdsUnity
{
	const string Bridge = "rewardwallBridge";
	static readonly HashSet<string> s_Loaded = new HashSet<string>();
	static MVRewardAdsUnity() { Engine.OnReset += s_Loaded.Clear; }

	public static void sharedInstanceForAndroid(string unitId) { }
	public static void LoadVideoInUnity(string unitId)
	{
		Engine.NextFrame(() => { s_Loaded.Add(unitId); MVUnity.Send(Bridge, "onVideoLoadSuccess", unitId); });
	}
	public static void ShowVideoInUnity(string unitId, string userId)
	{
		if (!s_Loaded.Remove(unitId))
		{
			Engine.NextFrame(() => MVUnity.Send(Bridge, "onShowFail", "no video loaded for " + unitId));
			return;
		}
		Engine.NextFrame(() =>
		{
			MVUnity.Send(Bridge, "onAdShow", unitId);
			Engine.NextFrame(() => MVUnity.Send(Bridge, "onAdClose", "{\"converted\":true,\"rewardName\":\"\"}"));
		});
	}
}

public class MVInterstitialUnity
{
	const string Bridge = "interstitialBridge";
	string m_UnitId;
	bool m_Loaded;

	public void InitInterstitialInUnity(string unitId, MVAdCategory category) { m_UnitId = unitId; }
	public void LoadInterstitialInUnity()
	{
		Engine.NextFrame(() => { m_Loaded = true; MVUnity.Send(Bridge, "onInterstitialLoadSuccess", m_UnitId); });
	}
	public void ShowInterstitialInUnity()
	{
		if (!m_Loaded)
		{
			Engine.NextFrame(() => MVUnity.Send(Bridge, "onInterstitialShowFail", "no ad loaded for " + m_UnitId));
			return;
		}
		m_Loaded = false;
		Engine.NextFrame(() =>
		{
			MVUnity.Send(Bridge, "onInterstitialShowSuccess", m_UnitId);
			Engine.NextFrame(() => MVUnity.Send(Bridge, "onInterstitialClosed", m_UnitId));
		});
	}
}
