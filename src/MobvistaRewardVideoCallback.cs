/*
 * Receives the SDK's reward video reports on a persistent GameObject and copies them into the
 * PrivadorMobvista singleton: a load success marks a video available, a show, click, close or show
 * failure clears that, and a close or show failure passes an outcome to the game.
 */
using UnityEngine;
using MeldeLia;

public class MobvistaRewardVideoCallback : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		// The private handlers below are never called in this code, so they are reached by name
		// through this object; DontDestroyOnLoad keeps the object across scene loads.
		gameObject.name = "rewardwallBridge";
		DontDestroyOnLoad (this);
	}

	#region RewardVideo

	void onVideoLoadSuccess (string message)
	{
		Debug.Log ("RewardWallLoadSuccess:" + message);
		PrivadorMobvista.Instance.IsRewardVideoAvailable = true;
	}

	void onShowFail (string errorMessage)
	{
		Debug.Log ("RewardWallShowFail:" + errorMessage);
		// A failed show reaches the game as a reward that was not earned.
		PrivadorMobvista.Instance.VideoFinishedCallback (false);
		PrivadorMobvista.Instance.IsRewardVideoAvailable = false;
	}

	void onVideoLoadFail (string message)
	{
		// A load failure leaves the availability flag unchanged and does not request another
		// video.
		Debug.Log ("RewardWallVideoLoadFail:" + message);
	}

	void onAdShow (string message)
	{
		Debug.Log ("RewardWallAdShow:" + message);
		PrivadorMobvista.Instance.IsRewardVideoAvailable = false;
	}

	void onAdClose (string message)
	{
		MVRewardAdInfo mvAdInfo = new MVRewardAdInfo ();
		mvAdInfo = JsonUtility.FromJson<MVRewardAdInfo> (message);
		if (null != mvAdInfo) {
			Debug.Log ("RewardWallOnVideoAdClosed:" + mvAdInfo.rewardName);
		}
		// The next video is requested before the game is told whether the video was watched
		// to the end.
		PrivadorMobvista.Instance.IsRewardVideoAvailable = false;
		PrivadorMobvista.Instance.RequestVideoAds ();
		// A message that parses to null counts as not converted, so the game gets false.
		PrivadorMobvista.Instance.VideoFinishedCallback (null != mvAdInfo && mvAdInfo.converted);
	}

	void onVideoAdClicked (string unitId)
	{
		Debug.Log ("RewardWallAdDidClick,unitId:" + unitId);
		PrivadorMobvista.Instance.IsRewardVideoAvailable = false;
	}

	#endregion
}
