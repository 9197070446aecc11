/*
 * Shows the login choice popup with email, Facebook and skip buttons. Start loads the textures and
 * skins and sets the button rectangles, so it must run before Draw. Draw paints a fixed 1024×768
 * background and the popup, then handles clicks. Email leads to the login page only when no user
 * name is stored. The Facebook button only writes a debug log. Skip opens the temporary main menu.
 */
#pragma warning disable 0219, 0618, 1591
using Prime31;
using UnityEngine;

/// <summary>
/// Used to display the login choice screen
/// </summary>
public class KCDNLoginScreen : ScriptableObject
{
    private Texture2D bgImage, popUpBg;
    private GUIStyle emailLoginButton, fbLoginButton, skipBtn;
    private Rect loginBtnRect, fbLoginBtnRect, skipRect;

    public void Start()
    {
        bgImage = Resources.Load("KCDN/BG") as Texture2D;
        popUpBg = Resources.Load("KCDN/pop up_bg") as Texture2D;
        fbLoginButton = new GUIStyle();
        fbLoginButton.normal.background = Resources.Load("KCDN/facebook-_button_N") as Texture2D;
        fbLoginButton.active.background = Resources.Load("KCDN/facebook-_button_H") as Texture2D;
        fbLoginButton.hover.background = Resources.Load("KCDN/facebook-_button_H") as Texture2D;

        emailLoginButton = new GUIStyle();
        emailLoginButton.normal.background = Resources.Load("KCDN/emailbutton_N") as Texture2D;
        emailLoginButton.active.background = Resources.Load("KCDN/emailbutton_H") as Texture2D;
        emailLoginButton.hover.background = Resources.Load("KCDN/emailbutton_H") as Texture2D;

        skipBtn = new GUIStyle();
        skipBtn.normal.background = Resources.Load("KCDN/small-button_N") as Texture2D;
        skipBtn.active.background = Resources.Load("KCDN/small-button_H") as Texture2D;
        skipBtn.hover.background = Resources.Load("KCDN/small-button_H") as Texture2D;

        loginBtnRect = new Rect(339, 385, 346, 79);
        fbLoginBtnRect = new Rect(339, 267, 346, 79);
        skipRect = new Rect(648, 642, 194, 79);

        // Clears the shared loading flag once this screen's assets are loaded.
        GCManager.loading = false;
    }

    public void Update()
    {
    }

    public void Draw()
    {
        GCGUIExt.DrawTexture(new Rect(0, 0, 1024, 768), bgImage);
        // The popup is fixed at x = 130 with width 764, which centres it in the 1024-wide
        // background.
        GCGUIExt.DrawTexture(new Rect(130, 5, 764, 757), popUpBg);

        if (GCGUIExt.Button(loginBtnRect, " ", emailLoginButton)) {
            // Unity returns an empty string for a missing key, so the login page opens only when
            // no user name has been saved; otherwise the click does nothing.
            if(PlayerPrefs.GetString("User_Name") == string.Empty)
                GCManager.GoToPage(GCManager.PageName.Login_Page);
        }

        if (GCGUIExt.Button(fbLoginBtnRect, " ", fbLoginButton))
        {
            Debug.Log("inside fb btn click");
        }

        // Skip leaves the login choice without signing in and shows the temporary main menu.
        if (GCGUIExt.Button(skipRect, " ", skipBtn))
        {
            GCManager.GoToPage(GCManager.PageName.TempMainMenu);
        }
    }
}
