/*
 * Runs from Start to show config-driven popups over the main menus. A forced or optional update
 * notice comes first, then a coming soon notice when the update one is skipped or not needed.
 * While a popup is up both menus are blocked, and closing it unblocks them. The component disables
 * itself when nothing more is to be shown, which also stops its Escape handling in Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class VersionCheckerUI : MonoBehaviour 
{
    #region Variables

    GameObject versionCheckerPopup;

	GameObject skipBtn;

	bool isInfoSent;

    GameObject updatePopup;

    GameObject comingSoonPopup;

    #endregion

    #region Events Methods
    
	void Start()
	{
        CheckUpdateInfo();
    }///Start Method

	void Update()
	{
        // Escape is polled only while this component is enabled, and CheckComingSoonInfo and the
        // coming soon close both turn it off.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            OnEscape();
        }
    }///Update Method
    #endregion

    #region Custom Methods

    /// <summary>
    /// Checks if the app needs to be updated / needs force updating
    /// </summary>
    void CheckUpdateInfo()
    {
        bool isPopupDisplayed;
        BundleVersionChecker.UpdateType type;

        // Both results come back through out parameters, and the type matters only when the popup
        // is displayed.
        ConfigFileInfo.Instance.GetUpdateInfo(out isPopupDisplayed, out type);

        // The update popup takes priority. The coming soon check runs here only when no update
        // popup is due, or later when an optional update is skipped.
        if (isPopupDisplayed)
        {
            DisplayPopup(type);
        }
        else
        {
            CheckComingSoonInfo();
        }
    }///Version Check Method

    /// <summary>
    /// Checks if there is an information about the new updates coming soon
    /// </summary>
    void CheckComingSoonInfo()
    {
        bool isInfoRequired = ConfigFileInfo.Instance.ComingSoonPopupRequired();

        if (isInfoRequired)
        {
            DisplayComingSoonPopup();

            // Records the coming soon version just shown under its PlayerPrefs key.
            PlayerPrefs.SetInt(ConfigFileInfo.PlayerPerfrences.comingSoonLastShowenVersion.ToString(),
                ConfigFileInfo.Instance.comingSoonVersionNum);
        }
        else
        {
            // With nothing left to show, Update stops polling Escape.
            enabled = false;
        }
    }///ComingSoon Popup Method

    /// <summary>
    /// The menus under the popup take no press while it shows: the 3D menu's taps and Escape, and the uGUI menu.
    /// </summary>
    public static void DisableMainMenuButtons(bool disable)
    {
        // Disabling the mainMenuNew component stops its Update. MenuUI is deactivated as a whole,
        // so each unblock runs MenuUI.OnEnable again, which refreshes its coin text and adds to
        // its back-press count; that count shows an interstitial when it reaches 3.
        mainMenuNew.Instance.enabled = !disable;
        MenuUI.Instance.gameObject.SetActive(!disable);
    }///DisableMainMenuButtons Method

    /// <summary>
    /// Displays game update popup
    /// </summary>
    /// <param name="type"></param>
    void DisplayPopup(BundleVersionChecker.UpdateType type)
    {
        DisableMainMenuButtons(true);

        versionCheckerPopup = GlobalHelper.FindChildGameObject(transform, "VersionChecker", true);
        updatePopup = GlobalHelper.FindChildGameObject(versionCheckerPopup.transform, "UpdatePopup", true);

        AddButtonClickListner(updatePopup);

        if (ConfigFileInfo.Instance.versionInfotexture != null)
        {
            // The full texture becomes the BG sprite, with its pivot at the bottom-left corner,
            // and the text message is hidden. Without a texture, the text shows the configured
            // message instead.
            Rect rect = new Rect(0, 0, ConfigFileInfo.Instance.versionInfotexture.width, 
                ConfigFileInfo.Instance.versionInfotexture.height);

            Sprite versionInfoSprite = Sprite.Create(ConfigFileInfo.Instance.versionInfotexture, rect, new Vector2(0,0));

            GameObject bg = GlobalHelper.FindChildGameObject(updatePopup.transform, "BG", true);
            bg.GetComponent<Image>().sprite = versionInfoSprite;

            GameObject messageText = GlobalHelper.FindChildGameObject(updatePopup.transform, "Message_Txt", true);
            messageText.SetActive(false);
        }
        else
        {
            GameObject textObj = GlobalHelper.FindChildGameObject(updatePopup.transform, "Message_Txt", true);
            textObj.GetComponent<Text>().text = ConfigFileInfo.Instance.versionUpdateMessage;
        }

        versionCheckerPopup.SetActive(true);
        updatePopup.SetActive(true);

        skipBtn = GlobalHelper.FindChildGameObject(updatePopup.transform, "Skip", true);

        // FORCEUPDATE hides Skip, which also makes Escape and Close do nothing, since OnEscape
        // closes the update popup only while Skip is visible. UPDATEINFO shows Skip, and any other
        // type leaves it unchanged.
        switch(type)
        {
            case BundleVersionChecker.UpdateType.FORCEUPDATE:
                skipBtn.SetActive(false);
                break;
            case BundleVersionChecker.UpdateType.UPDATEINFO:
                skipBtn.SetActive(true);
                break;
        }
    }///Display Popup Method

    /// <summary>
    /// Displays coming soon popup
    /// </summary>
    void DisplayComingSoonPopup()
    {
        DisableMainMenuButtons(true);

        // Reuses the container found by DisplayPopup, or looks it up when this runs first.
        if (versionCheckerPopup == null)
        {
            versionCheckerPopup = GlobalHelper.FindChildGameObject(transform, "VersionChecker", true);
        }

        comingSoonPopup = GlobalHelper.FindChildGameObject(versionCheckerPopup.transform, "ComingSoonPopup", true);

        AddButtonClickListner(comingSoonPopup);

        if (ConfigFileInfo.Instance.comingSoonInfotexture != null)
        {
            Rect rect = new Rect(0, 0, ConfigFileInfo.Instance.comingSoonInfotexture.width,
                ConfigFileInfo.Instance.comingSoonInfotexture.height);

            Sprite versionInfoSprite = Sprite.Create(ConfigFileInfo.Instance.comingSoonInfotexture, rect, new Vector2(0, 0));

            GameObject bg = GlobalHelper.FindChildGameObject(comingSoonPopup.transform, "BG", true);
            bg.GetComponent<Image>().sprite = versionInfoSprite;

            GameObject messageText = GlobalHelper.FindChildGameObject(comingSoonPopup.transform, "Message_Txt", true);
            messageText.SetActive(false);
        }
        else
        {
            GameObject textObj = GlobalHelper.FindChildGameObject(comingSoonPopup.transform, "Message_Txt", true);
            textObj.GetComponent<Text>().text = ConfigFileInfo.Instance.comingSoonMessage;
        }

        versionCheckerPopup.SetActive(true);
        comingSoonPopup.SetActive(true);
    }///Coming soon Display Popup Method

    void OnEscape()
    {
        // Closing an optional update re-enables the menus, then checks for coming soon, which may
        // block them again at once or disable this component.
        if (updatePopup != null && updatePopup.activeInHierarchy && skipBtn != null && skipBtn.activeInHierarchy)
        {
            if (versionCheckerPopup != null)
            {
                versionCheckerPopup.SetActive(false);
            }

            updatePopup.SetActive(false);
            DisableMainMenuButtons(false);
            CheckComingSoonInfo();
        }
        else if (comingSoonPopup != null && comingSoonPopup.activeInHierarchy)
        {
            if (versionCheckerPopup != null)
            {
                versionCheckerPopup.SetActive(false);
            }

            comingSoonPopup.SetActive(false);
            DisableMainMenuButtons(false);

            // After the coming soon popup nothing else is pending, so this component stops.
            enabled = false;
        }
    }///OnEscape Method

    /// <summary>
    /// Assigns OnClick Event To All The Buttons
    /// </summary>
    /// <param name="obj"></param>
    void AddButtonClickListner(GameObject obj)
    {
        // Includes inactive buttons, since the popups are wired before they are activated.
        var buttons = obj.GetComponentsInChildren<Button>(true);

        foreach (var button in buttons)
        {
            var b = button;
            button.onClick.AddListener(() => OnClick(b));
        }
    }///AddButtonClickListner Method

    void SetPopupText(GameObject obj)
    {
    }///SetPopupText Method

    /// <summary>
    /// Button Click Event
    /// </summary>
    /// <param name="button"></param>
    void OnClick(Button button)
    {
        switch(button.name)
        {
            // ForceUpdate leaves the popup open, while the other three names all close through
            // OnEscape.
            case "ForceUpdate":
                OpenAppURL();
                break;
            case "Skip":
                OnEscape();
                Debug.Log("Skipped the Update message");
                break;
            case "Close":
                OnEscape();
                break;
            case "ComingSoonOk":
                OnEscape();
                break;
        }
    }///Button Onclick

    /// <summary>
    /// Force updates the App.
    /// </summary>
    void OpenAppURL()
    {
        switch (Application.platform)
        {
            // The Windows editor uses the Android link and the macOS editor the iOS link. Any
            // other platform only logs an error.
            case RuntimePlatform.WindowsEditor:
            case RuntimePlatform.Android:
                Application.OpenURL(ConfigFileInfo.Instance.ANDROID_STORE_LINK);
                break;
            case RuntimePlatform.IPhonePlayer:
            case RuntimePlatform.OSXEditor:
                Application.OpenURL(ConfigFileInfo.Instance.IOS_STORE_LINK);
                break;
            default:
                Debug.LogError("Unknown Platform");
                break;
        }
    }

    #endregion
    private enum PopUpType
    {
        UpdatePopup,
        ComingSoonPopup
    }
}
