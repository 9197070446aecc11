/*
 * Draws a sign-in start screen: a full-screen background, then either two single sign-on buttons
 * (continue as the saved name, or use another account) or a login button and a second button with
 * no action, plus a skip button shown in both cases. Start builds the button styles from Resources
 * textures, sets their rects and caches the user's name. Draw depends on Start having run first,
 * because these values are set nowhere else. Clicks lead to other pages through
 * GCManager.GoToPage, chosen by static flags on GCManager and GCInfo. GCManager.loading is cleared
 * in Start and set by the first sign-on button, after which both sign-on buttons ignore clicks.
 */
using UnityEngine;

public class GCMainPage : ScriptableObject
{
    Texture2D bgImage, logo, welcome, about;

    GUIStyle GcButton, aboutButton, skipButton, fbButton;
    public GUIStyle loginAs, loginAs2;

    public Rect gcBtnRect, skipR, loginAsRect, logoRect, aboutRect, welcomeRect, fbrect, loginAsRect2;
    string loginName;

    public void Start()
    {
        GcButton = new GUIStyle();
        GcButton.normal.background = Resources.Load("GcLogin/Engage_off") as Texture2D;
        GcButton.active.background = Resources.Load("GcLogin/Engage_on") as Texture2D;
        GcButton.hover.background = Resources.Load("GcLogin/Engage_on") as Texture2D;

        fbButton = new GUIStyle();
        fbButton.normal.background = Resources.Load("GcLogin/facebook_N") as Texture2D;
        fbButton.active.background = Resources.Load("GcLogin/facebook_H") as Texture2D;
        fbButton.hover.background = Resources.Load("GcLogin/facebook_H") as Texture2D;

        aboutButton = new GUIStyle();
        aboutButton.alignment = TextAnchor.MiddleLeft;
        aboutButton.normal.background = about;

        skipButton = new GUIStyle();
        skipButton.normal.background = Resources.Load("GcLogin/Not now_off") as Texture2D;
        skipButton.active.background = Resources.Load("GcLogin/Not now_on") as Texture2D;
        skipButton.hover.background = Resources.Load("GcLogin/Not now_on") as Texture2D;

        loginAs = new GUIStyle();
        loginAs.normal.background = Resources.Load("GcLogin/loginAs_off") as Texture2D;
        loginAs.active.background = Resources.Load("GcLogin/loginAs_on") as Texture2D;
        loginAs.hover.background = Resources.Load("GcLogin/loginAs_on") as Texture2D;
        loginAs.normal.textColor = Color.white;
        loginAs.active.textColor = Color.white;
        loginAs.hover.textColor = Color.white;
        loginAs.alignment = TextAnchor.MiddleCenter;

        loginAs2 = new GUIStyle();
        loginAs2.normal.background = Resources.Load("GcLogin/loginDiff_off") as Texture2D;
        loginAs2.active.background = Resources.Load("GcLogin/loginDiff_on") as Texture2D;
        loginAs2.hover.background = Resources.Load("GcLogin/loginDiff_on") as Texture2D;
        loginAs2.normal.textColor = Color.white;
        loginAs2.active.textColor = Color.white;
        loginAs2.hover.textColor = Color.white;
        loginAs2.alignment = TextAnchor.MiddleCenter;

        // Each wide button is 354 wide and starts at half of MAX_WIDTH minus 177, which centers
        // it; with a MAX_WIDTH of 1000 it would span x 323 to 677. The two sign-on buttons are
        // placed 120 apart vertically.
        loginAsRect = new Rect(GCInfo.MAX_WIDTH / 2f - 177f, 362f, 354f, 83f);
        loginAsRect2 = new Rect(GCInfo.MAX_WIDTH / 2f - 177f, 482f, 354f, 83f);
        // The name is read only here, so the button label keeps this value until Start runs again.
        loginName = GCUserDetails.GetInstance().GetName();

        bgImage = Resources.Load("GcLogin/BGL") as Texture2D;
        gcBtnRect = new Rect(GCInfo.MAX_WIDTH / 2f - 177f, 358f, 354f, 69f);
        // The skip button is centered the same way: 234 wide with an offset of 117, half its
        // width.
        skipR = new Rect(GCInfo.MAX_WIDTH / 2f - 117f, 618f, 234f, 69f);
        fbrect = new Rect(GCInfo.MAX_WIDTH / 2f - 177f, 470f, 354f, 69f);
        // Moves the loginAs label text down from the button's top edge by
        // GCInfo.ConverterHeight(40).
        loginAs.padding.top = GCInfo.ConverterHeight(40);
        GCManager.loading = false;
    }

    public void Update()
    {

    }

    public void Draw()
    {
        // The background is drawn first so the buttons drawn after it appear on top.
        GCGUIExt.DrawTexture(new Rect(0, 0, GCInfo.MAX_WIDTH, GCInfo.MAX_HEIGHT), bgImage);

        if (GCManager.singleSignOn)
        {
            // Because of the &&, the button call runs first, so the button is still drawn while
            // loading is true and only its click is ignored.
            if (GCGUIExt.Button(loginAsRect, loginName, loginAs) && GCManager.loading != true)
            {
                // If both flags are true, the profile flag wins. If neither is set, the game list
                // opens and the contest-expiry call is made.
                if (GCInfo._isUserClickedprofile != true && GCInfo._isUserClickedContest != true)
                {
                    // Setting loading before navigating makes any further click on either sign-on
                    // button do nothing.
                    GCManager.loading = true;
                    GCManager.GoToPage(GCManager.PageName.ListOfGames_Page);
                    GCUserDetails.GetInstance().isLoggedIn = true;
                    GCManager.MakeCall(GCManager.APICall.IsContestTimeExpired);
                }
                else if (GCInfo._isUserClickedprofile == true)
                {
                    GCUserDetails.GetInstance().isLoggedIn = true;
                    GCManager.GoToPage(GCManager.PageName.GSProfile);
                }
                else if (GCInfo._isUserClickedContest == true)
                {
                    GCUserDetails.GetInstance().isLoggedIn = true;
                    GCManager.GoToPage(GCManager.PageName.GSContestTC_Page);
                }
            }

            if (GCGUIExt.Button(loginAsRect2, " ", loginAs2) && GCManager.loading != true)
            {
                // Clearing singleSignOn makes the next Draw show the other set of buttons instead.
                GCManager.singleSignOn = false;
            }
        }
        else
        {
            if (GCGUIExt.Button(gcBtnRect, " ", GcButton))
            {
                // The login page opens when no name is saved under "User_Name", or when single
                // sign-on has been cleared to sign in with another account.
                if (PlayerPrefs.GetString("User_Name") == string.Empty || !GCManager.singleSignOn)
                {
                    GCManager.GoToPage(GCManager.PageName.Login_Page);
                }
            }
            if (GCGUIExt.Button(fbrect, " ", fbButton))
            {

            }
        }

        if (GCGUIExt.Button(skipR, " ", skipButton))
        {
            // The skip button has three outcomes: a plain skip when none of the three flags is
            // set, clearing the profile flag when it is set, and otherwise clearing the contest
            // login flag. The last two both go to PageName.None.
            if (GCInfo._isLoggedInForContest != true && GCInfo._isUserClickedContest != true
                && GCInfo._isUserClickedprofile != true)
            {
                // With no network, NextScene opens directly. With a network, the notification is
                // shown if notificationCheckDone is set, and NextScene opens otherwise.
                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    if (GCManager.notificationCheckDone)
                    {
                        GCManager.showNotificationAdd();
                    }
                    else
                    {
                        GCManager.GoToPage(GCManager.PageName.NextScene);
                    }
                }
                else
                {
                    GCManager.GoToPage(GCManager.PageName.NextScene);
                }

                // skipLogin is set only on the plain skip path, after the page change has been
                // requested.
                GCUserDetails.GetInstance().skipLogin = true;
            }
            else if (GCInfo._isUserClickedprofile == true)
            {
                GCInfo._isUserClickedprofile = false;
                GCManager.GoToPage(GCManager.PageName.None);
            }
            else
            {
                // This is reached when _isLoggedInForContest or _isUserClickedContest is true and
                // the profile flag is not.
                GCInfo._isLoggedInForContest = false;
                GCManager.GoToPage(GCManager.PageName.None);
            }
        }
    }
}
