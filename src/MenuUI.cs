using UnityEngine;
using UnityEngine.UI;
using Privador.UI;
using Privador;
using MeldeLia;
using UnityEngine.SceneManagement;

/// <summary>
/// Main menu screen; registers itself as the static Instance on Awake, so the most recently
/// awakened menu wins.
/// </summary>
public class MenuUI : UIScreen {

	public static int backBtnPressCount = 0;
	public static bool isComingBackto_MainMenu = false;

	public Sprite[] gpgs_controllerTex;
	private Text coinText;
	private GameObject	gpgs_controllerObj;

	private GameObject quitPopup;
	private Transform controlsPopup;
    /// <summary>
    /// Watch video button
    /// </summary>
    private GameObject watchVideo;

    private static MenuUI _instance;
    public static MenuUI Instance { get { return _instance; } }

    /// <summary>
    /// Awake this instance.
    /// </summary>
    public override void Awake () 
    {
        base.Awake();
		_instance = this;
		isComingBackto_MainMenu = false;

        gpgs_controllerObj = GlobalHelper.FindChildGameObject(transform, "controller_Image", true);

        // First run is detected by a missing flag; every stored pref is wiped before seeding 50
        // starting coins, so this must stay ahead of any other pref write on first launch.
        if (PlayerPrefs.GetInt("IsThisRunForTheFirstTime", 0) == 0)
        {
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetInt("TotalCoins", 50);
            PlayerPrefs.SetInt("IsThisRunForTheFirstTime", 1);
        }

    }


	void Start () {

		// The quit popup lives under the screen manager, not this screen, so it is looked up from
		// the manager's transform.
		quitPopup = GlobalHelper.FindChildGameObject(UIScreenManager.Instance.transform, "QuitPopup", true);
		controlsPopup = transform.Find("ControlsPopup");
		backBtnPressCount = 0;

		CheckGPGSButtons ();

		onEscape += OnEscape;

		// The controls popup is shown once per install; the flag is set immediately, so closing
		// the app mid-popup still counts as shown.
		int isControlPopupShown = PlayerPrefs.GetInt ("IsControlPopupShown", 0);
		if (isControlPopupShown == 0) {
			controlsPopup.gameObject.SetActive (true);
			PlayerPrefs.SetInt ("IsControlPopupShown", 1);
		}

        PrivadorBannerAds.Instance.ShowBanner ();
	}

	void OnEnable()
	{	
		// A return here is a back from a screen this menu opened; Start clears the first enable's count.
		backBtnPressCount += 1;
		CheckGPGSButtons ();

		if (coinText == null)
			coinText	= GlobalHelper.FindChildGameObject (transform, "CoinsText", true).GetComponent<Text> ();

        // Hidden on enable and revealed a second later, giving the reward ad availability check
        // time before the button becomes interactable.
        watchVideo = GlobalHelper.FindChildGameObject(transform, "WatchVideo", true);

        coinText.text	= "" + PlayerPrefs.GetInt ("TotalCoins");
        watchVideo.SetActive(false);

        Invoke("EnableWatchVideoBtn", 1.0f);
    }


	/// <summary>
	/// Back closes the controls popup first; a second back opens the quit popup, and further
	/// presses do nothing while it is open. The quit popup opens on the 3D menu's main screen only,
	/// a second after it is shown, so the back press that returns there opens nothing.
	/// </summary>
	void OnEscape()
	{
		if(controlsPopup.gameObject.activeInHierarchy==true){
			controlsPopup.gameObject.SetActive(false);
			return;
		}
		if(quitPopup.activeInHierarchy==true || mainMenuNew.m_ActiveScreen!=CurrentScreen.eCS_MainMenu || mainMenuNew.time<1.0f){
			return;
		}
		quitPopup.SetActive(true);
	}

    void EnableWatchVideoBtn()
    {
        UIUtil.SetInteractability(watchVideo.GetComponent<Button>(), PrivadorVideoAds.GetInstance().isRewardAdAvailable());
        watchVideo.SetActive(true);
    }

	public override void Update()
	{
		base.Update ();

		// Every third counted back press shows an interstitial, then the count restarts at zero.
		if (backBtnPressCount == 3) {
			backBtnPressCount = 0;
			PrivadorIntertitial.GetInstance ().ShowInterstitial (false);
		}
	}

	public override void OnClick(Button b)
	{
		base.OnClick(b);

		switch(b.name)
		{
		case "CAMPAIGN":  
			// Escape is unhooked during the fade so back cannot fire mid-transition;
			// showLevelSelection re-hooks it.
			DisableDeviceEscapeBtn(true);
			iTween.CameraFadeAdd();
			iTween.CameraFadeTo(1.0f, 1.0f);
			// Fades to black over one second, then back out after 0.8 s; the 1.1 s invoke below
			// switches screens while the view is dark.
			iTween.CameraFadeTo(iTween.Hash("amount", 0,  "delay",0.8f, "time", 1.0f));
			Invoke("showLevelSelection", 1.1f);
            if(DownloadAssetBundles.Get() && DownloadAssetBundles.isStarted)
            {
                DownloadAssetBundles.Get().EnableView();
            }
            break;
		case "SETTINGS":  
			UIScreenManager.Instance.GoToScreen(UIEnums.UIScreenID.Settings, true);
			break;
        case "REWARDS":
            UIScreenManager.Instance.GoToScreen(UIEnums.UIScreenID.Rewards, true);
            break;
		case "STORE":  
			customApplication.LoadLevel("store");
			break;
		case "TotalCoinsIcon":  
			UIScreenManager.Instance.GoToScreen(UIEnums.UIScreenID.InApps, true);
			break;
		case "GPGSBtn":  
			if(!PrivadorGPGS.Instance.isLoggedIn())
			{
				PrivadorGPGS.Instance.Activate();
			}

			UIScreenManager.Instance.GoToScreen(UIEnums.UIScreenID.GPGSPanel, true);
			break;
        case "WatchVideo":
            PrivadorVideoAds.GetInstance().ShowAd(WatchVideoAdCallback);
            break;
        case "Yes":
			controlsPopup.gameObject.SetActive(false);
			break;
        }
	}

	public void CheckGPGSButtons()
	{
			
		// Index 1 is the logged-in sprite, index 0 the logged-out one, so gpgs_controllerTex needs
		// at least two entries.
		if(PrivadorGPGS.Instance && PrivadorGPGS.Instance.isLoggedIn())
			gpgs_controllerObj.GetComponent<Image>().sprite = gpgs_controllerTex[1];
		else
			gpgs_controllerObj.GetComponent<Image>().sprite = gpgs_controllerTex[0];
	}

    public void WatchVideoAdCallback(bool isVideoPlayed)
    {
        if (isVideoPlayed)
        {

            // Each completed video adds 50 coins; an unplayed or skipped video adds nothing.
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0) + 50);
            coinText.text = PlayerPrefs.GetInt("TotalCoins", 0).ToString();
            // The 3D menu beside this one shows the coins too.
            mainMenuNew.Instance.coinText.text = coinText.text;
        }
    }

    private void showLevelSelection()
    {
        // The camera at x = 10000 marks the map as already shown, so a repeated call neither moves
        // the camera nor re-hooks escape twice.
        if (Camera.main.transform.position.x != 10000)
        {
            DisableDeviceEscapeBtn(false);
            Camera.main.transform.position = new Vector3(10000, 10001, 10000);
            UIScreenManager.Instance.GoToScreen(UIEnums.UIScreenID.CampaignMap, true);
        }
    }
    /// <summary>
    /// Remove Device Escape Button, Should not go back to splash screen
    /// </summary>
    /// <param name="disableBtn">If set to <c>true</c> disable button.</param>
    void DisableDeviceEscapeBtn(bool disableBtn)
    {
        if (disableBtn)
        {
            // Add and remove must stay paired; an extra add would run OnEscape twice per press.
            onEscape -= OnEscape;
        }
        else
        {
            onEscape += OnEscape;
        }
    }
}
