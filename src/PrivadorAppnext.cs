/*
 * Wraps an appnext interstitial and fullscreen video behind a lazily created singleton. Each
 * Request method builds a new ad object for placementID, hooks the loaded, closed and error
 * delegates and starts a load. The Is and Show methods read that object, so they need the matching
 * Request call first. A closed ad is loaded again straight away, and a closed interstitial is also
 * reported through PrivadorIntertitial.OnInterstitialClosed.
 */
using UnityEngine;

public class PrivadorAppnext {

	private static PrivadorAppnext instance;

	private appnext.Interstitial interstitial;
	private appnext.FullscreenVideo fullScreenVideo;

	/// <summary>
	/// Read when RequestInterstitial or RequestVideoAd builds its ad, so it must be set before
	/// those calls; both ad types share it.
	/// </summary>
	public string placementID = "YOUR_APPNEXT_PLACEMENT_ID";

	public static PrivadorAppnext Instance
	{
		get {
			if (instance == null) {
				instance = new PrivadorAppnext();
			}
			return instance;
		}

	}

	/// <summary>
	/// Requests the interstitial.
	/// </summary>
	public void RequestInterstitial(){
		// Each call replaces the previous interstitial object; handlers hooked on the old one are
		// not removed.
		this.interstitial = new appnext.Interstitial(this.placementID);
		this.interstitial.onAdLoadedDelegate += this.InterstitalLoaded;
		this.interstitial.onAdClosedDelegate += this.InterstitalClosed;
		this.interstitial.onAdErrorDelegate += this.InterstitalError;
		this.LoadInterstital();
	}

	private void OnDisable() {
		this.interstitial.onAdLoadedDelegate -= this.InterstitalLoaded;
		this.interstitial.onAdClosedDelegate -= this.InterstitalClosed;
		this.interstitial.onAdErrorDelegate -= this.InterstitalError;

		this.fullScreenVideo.onAdLoadedDelegate -= this.VideoLoaded;
		this.fullScreenVideo.onAdClosedDelegate -= this.VideoClosed;
		this.fullScreenVideo.onAdErrorDelegate -= this.VideoError;

	}

	private void LoadInterstital(){
		this.interstitial.loadAd();
	}

	public bool IsInterstitialAvailable(){
		return this.interstitial.isAdLoaded();
	}

	/// <summary>
	/// Shows the interstitial.
	/// </summary>
	public void ShowInterstitial(){
		if(this.interstitial.isAdLoaded()){
			this.interstitial.showAd();
		}
	}

	private void InterstitalLoaded(appnext.Ad ad){
		Debug.Log("App next interstitial loaded");
	}

	private void InterstitalClosed(appnext.Ad ad){
		Debug.Log("App next interstitial Closed");
		// Reloading before notifying keeps the next interstitial on its way; GetInstance must
		// return a live PrivadorIntertitial here.
		this.LoadInterstital();
		if (PrivadorIntertitial.GetInstance ().OnInterstitialClosed != null) {
			PrivadorIntertitial.GetInstance ().OnInterstitialClosed ();
		}
	}

	private void InterstitalError(appnext.Ad ad,string error){
		Debug.Log("App next interstitial Failed with error  "+error);
	}


	/// <summary>
	/// Requests the video.
	/// </summary>
	public void RequestVideoAd(){
		this.fullScreenVideo = new appnext.FullscreenVideo(this.placementID);
		this.fullScreenVideo.onAdLoadedDelegate += this.VideoLoaded;
		this.fullScreenVideo.onAdClosedDelegate += this.VideoClosed;
		this.fullScreenVideo.onAdErrorDelegate += this.VideoError;
		this.LoadVideoAd();
	}

	public bool IsVideoAdAvailable(){
		return this.fullScreenVideo.isAdLoaded ();
	}

	private void LoadVideoAd(){
		this.fullScreenVideo.loadAd();
	}

	public void ShowVideoAd(){
		if(this.fullScreenVideo.isAdLoaded()){
			this.fullScreenVideo.showAd();
		}
	}

	private void VideoLoaded(appnext.Ad ad){
		Debug.Log("App next Video loaded");
	}

	private void VideoClosed(appnext.Ad ad){
		Debug.Log("App next Video Closed");
		// Reloads at once so IsVideoAdAvailable can turn true again; no outside listener hears of
		// the close.
		this.LoadVideoAd();
	}

	private void VideoError(appnext.Ad ad,string error){
		Debug.Log("App next Video Failed with error  "+error);
	}

}
