/*
 * Gathers static helpers for analytics, banner placement and social sharing. Start keeps the
 * object alive across scene loads and places the banner at the top. The share and invite helpers
 * check connectivity through GCManager and, when offline, set its error message and popup flag
 * instead of acting.
 */
using UnityEngine;
using System.Collections.Generic;

public class externalIntergrations : MonoBehaviour
{

	private bool isInit;
	private Dictionary<string,string[]>FeedProperties = new Dictionary<string, string[]>();
	private static bool isInMobiAvailable_Interstitital = true;
	private static bool isAdMobAvailable_Interstitital = true;



	void noInterstitial_INMOBi (string obj)
	{

	}

	void noInterstitial_Admob (string obj)
	{
	}
	
	// Use this for initialization
	void Start ()
	{
		
		// Keeps this object and its static banner setup across scene changes.
		DontDestroyOnLoad( gameObject);

		bannerAtTop ();
	}

	public static void flurryLogDict (Dictionary<string, string> dict)
	{
	}
	public static void flurryLogEvent (string eventString)
	{
	}
	public static void flurryTimedEvent (string eventString)
	{
	}

	public static void flurryEndTimedEvent (string eventString)
	{
	}

	public static void destoryBanner ()
	{
	}
	/// <summary>
	/// Banners are 320 by 50 and centred horizontally: an 800-wide screen gives x = 240.
	/// </summary>
	public static void bannerAtTop ()
	{
		destoryBanner ();
		
		rec = new Rect (Screen.width / 2 - 160, 0, 320, 50);
	}
	public static void bannerAtBottom ()
	{
		destoryBanner ();
		
		// Bottom placement puts the banner's lower edge on the screen's bottom edge.
		rec = new Rect (Screen.width / 2 - 160, Screen.height - 50, 320, 50);
	}
	public static void noMoreBanners ()
	{
	}

	public static void showFullScreenAd()
	{
	}

	/// <summary>
	/// One static rect shared by both banner placement methods; each call replaces it.
	/// </summary>
	private static Rect rec = new Rect (0, 0, 0, 0);
	// Update is called once per frame
	void Updates ()
	{
	
	}

	void OnGUIs ()
	{
		if (GUI.Button (new Rect (0, 0, 200, 800), "share")) {
			facebookShareDialog("http://google.com","Scored something value", "can you guys beat this"
			                    , "this is a awsome game description here " ,string.Empty);
		}
		
		if (GUI.Button (new Rect (0, 120, 200, 500), "invite friends")) {
			CallAppRequestAsFriendSelector("Try this awsome game");
		}
	}

	public static void CallAppRequestAsFriendSelector(string FriendSelectorMessage){
		GCManager.CheckInternet();
		// The request dictionary is built only when a connection is reported.
		if(GCInfo._internetAvailable)
		{
			Dictionary<string, string> dict = new Dictionary<string, string>();
			dict.Add("message", FriendSelectorMessage);
		}
		else
		{
			GCManager.errorMsg = "Network is needed for the activity";
			GCManager.errorPopup = true;
		}
	}
	
	/// <summary>
	/// Every argument is optional; the share request runs as a coroutine on the MeldeLia.PrivadorFb
	/// singleton, which must exist.
	/// </summary>
	public static void facebookShareDialog(string link="",string linkName ="",string linkcaption = "",string linkDescription = "",string picUrl ="")
	{
		GCManager.CheckInternet();
		if (GCInfo._internetAvailable) {
			// Caption is not among the values handed to FBShare.
			MeldeLia.PrivadorFb.Instance.StartCoroutine(MeldeLia.PrivadorFb.Instance.FBShare(link, linkName, linkDescription, picUrl));
		} else {
			GCManager.errorMsg = "Network is needed for the activity";
			GCManager.errorPopup = true;
		}
	}
}
