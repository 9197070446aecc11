/*
 * Settings screen that mirrors three saved toggles (sound, music and shooting type) in its buttons
 * and flips them on click, writing each change straight to PlayerPrefs. OnEnable refreshes every
 * sprite and label from the saved values, so the screen opens on the main panel with the current
 * state each time. Back, by button or by device Escape, first closes the controls view and only
 * then leaves for the menu screen.
 */
using UnityEngine;
using UnityEngine.UI;
using Privador.UI;

public class SettingsUI : UIScreen 
{
	public Sprite[] soundImages, musicImages, tapControlImages;
	private GameObject controlsPopup, settingsPanel, soundBtn, musicBtn;
	private Button backButton;
	private Text coinText, gamePlayMechanic;
    private bool isAssigningReferencesDone = false;


	public override void Awake()
	{
        isAssigningReferencesDone = false;
		base.Awake();
		// These paths are relative to this screen's transform, so renaming SettingsPanel or its
		// children makes Find return null and GetComponent throw.
		coinText 		= transform.Find("SettingsPanel/TotalCoinsIcon/CoinsText").GetComponent<Text>();
		gamePlayMechanic = transform.Find ("SettingsPanel/ShootMech/Text").GetComponent<Text> ();
	}

	void Start()
	{
		onEscape += OnEscape;
	}

	void OnEnable()
	{
        // References are found once, on the first enable, and kept. Awake clears the flag before
        // any OnEnable of this object can run.
        if (!isAssigningReferencesDone)
            AssignReferences();

        // The saved 0 or 1 is used directly as the sprite index, with 1 as the default when the
        // key is missing.
        GlobalHelper.FindChildGameObject(soundBtn.transform, "Image", true).GetComponent<Image>().sprite =
			soundImages[PlayerPrefs.GetInt("sound", 1)];
		GlobalHelper.FindChildGameObject(musicBtn.transform, "Image", true).GetComponent<Image>().sprite =
			musicImages[PlayerPrefs.GetInt("music", 1)];

		controlsPopup.SetActive (false);
		settingsPanel.SetActive (true);

		// Only 1 shows TAP. A 0, a missing key or any other value shows SWIPE.
		if (PlayerPrefs.GetInt ("ShootingType") == 1) {
			transform.Find ("SettingsPanel/ShootMech").GetComponent<Image> ().sprite = tapControlImages[1];
			gamePlayMechanic.text = "TAP";
		} else {
			transform.Find ("SettingsPanel/ShootMech").GetComponent<Image> ().sprite = tapControlImages[0];
			gamePlayMechanic.text = "SWIPE";
		}

		coinText.text		= ""+PlayerPrefs.GetInt("TotalCoins");
	}

	void AssignReferences()
	{
		backButton 		= GlobalHelper.FindChildGameObject(transform, "Back", true).GetComponent<Button>();
		soundBtn 		= GlobalHelper.FindChildGameObject(transform, "Sound", true);
		musicBtn 		= GlobalHelper.FindChildGameObject(transform, "Music", true);
		controlsPopup 	= GlobalHelper.FindChildGameObject(transform, "ControlPopUp", true);
		settingsPanel 	= GlobalHelper.FindChildGameObject(transform, "SettingsPanel", true);
		
		isAssigningReferencesDone = true;
	}

	void OnEscape()
	{
		// Escape reuses the Back case, so both paths share the popup-first behaviour.
		OnClick (backButton);
	}
	
	public override void OnClick(Button b)
	{ 
		base.OnClick(b);
	
		switch(b.name)
		{
		case "Sound":
			int isSoundActive = PlayerPrefs.GetInt("sound", 1);
			// Only a stored 1 is switched to 0. Any other value, including 0, is set to 1.
			if(isSoundActive==1){
				PlayerPrefs.SetInt("sound", 0);GlobalHelper.FindChildGameObject(soundBtn.transform, "Image", true).GetComponent<Image>().sprite = 
					soundImages[0];
			}else{
				PlayerPrefs.SetInt("sound", 1);GlobalHelper.FindChildGameObject(soundBtn.transform, "Image", true).GetComponent<Image>().sprite = 
					soundImages[1];
			}
			break;
		case "Music":  
			int isMusicActive = PlayerPrefs.GetInt("music", 1);
			if(isMusicActive==1){
				PlayerPrefs.SetInt("music", 0);GlobalHelper.FindChildGameObject(musicBtn.transform, "Image", true).GetComponent<Image>().sprite = 
					musicImages[0];
			}else{
				PlayerPrefs.SetInt("music", 1);GlobalHelper.FindChildGameObject(musicBtn.transform, "Image", true).GetComponent<Image>().sprite = 
					musicImages[1];
			}
			break;
		case "Controls":  
			settingsPanel.SetActive(false);
			controlsPopup.SetActive(true);
			break;
		case "ShootMech":
			int shotType = PlayerPrefs.GetInt("ShootingType");
			if(shotType==0){
				PlayerPrefs.SetInt("ShootingType", 1);
				transform.Find ("SettingsPanel/ShootMech").GetComponent<Image> ().sprite = tapControlImages[1];
				gamePlayMechanic.text = "TAP";
			}else{
				PlayerPrefs.SetInt("ShootingType", 0);
				transform.Find ("SettingsPanel/ShootMech").GetComponent<Image> ().sprite = tapControlImages[0];
				gamePlayMechanic.text = "SWIPE";
			}
			break;
        case "Back":
            // With the controls view open, Back returns to the settings panel instead of leaving
            // the screen.
            if (controlsPopup.activeInHierarchy)
            {
                controlsPopup.SetActive(false);
                settingsPanel.SetActive(true);
            }
            else
                UIScreenManager.Instance.GoToScreen(UIEnums.UIScreenID.MenuUI, true);
            break;
		}
	}

}
