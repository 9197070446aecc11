/*
 * Shows a single contest button while GCInfo._isContestOn is true. Start sends the IsContestOn
 * request and prepares the button. A logged-in player who clicks goes to the contest terms page.
 * Any other player is flagged as entering the contest and sent to login.
 */
#pragma warning disable 0219, 0618, 1591
using Prime31;
using UnityEngine;

/// <summary>
/// Used to display a button that opens the contest when it is running
/// </summary>
public class TempMainMenu : ScriptableObject
{
    private Texture2D bgImage, popUpBg;
    private GUIStyle emailLoginButton, fbLoginButton, skipBtn;
    private Rect loginBtnRect, fbLoginBtnRect, skipRect;
 
    public void Start()
    {
		GCManager.MakeCall (GCManager.APICall.IsContestOn);
		skipBtn = new GUIStyle();
		// The same texture is used for the idle, hover and press states, so the button does not
		// change look when pressed.
		skipBtn.normal.background = Resources.Load("Contest/button-_H") as Texture2D;
		skipBtn.active.background = Resources.Load("Contest/button-_H") as Texture2D;
		skipBtn.hover.background = Resources.Load("Contest/button-_H") as Texture2D;
		
		skipRect = new Rect(168, 242, 194, 79);

        GCManager.loading = false;
    }

    public void Update()
    {
    }

    public void Draw()
    {
        if (GCInfo._isContestOn)
        {
		    if (GCGUIExt.Button(skipRect, " ", skipBtn))
		    {
                if (GCUserDetails.GetInstance().isLoggedIn)
                {
                    GCManager.GoToPage(GCManager.PageName.GSContestTC_Page);
                }
                else
                {
                    // Sets the flag before switching to login, so the login page can tell this
                    // visit began from the contest button.
                    GCInfo._isLoggedInForContest = true;
                    GCManager.GoToPage(GCManager.PageName.Login_Page);
                }
		    }
        }

    }
}
