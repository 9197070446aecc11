/*
 * Runs a login screen with two sub-panels, registration and password reset, drawn with Unity's
 * immediate-mode GUI. Start must run first: it loads the textures and styles and sets the layout
 * that Draw uses. Draw runs on every GUI pass. It shows one panel, and its buttons set in-flight
 * flags and send requests through GCManager.MakeCall. Update polls GCManager's done flags, clears
 * the matching in-flight flag and closes the panel on success. A successful login sets
 * loginStatus, which Draw acts on to leave the page.
 */
using UnityEngine;
using System;
using P31RestKit;

public class GCLoginPage : ScriptableObject
{
    /// <summary>
    /// Textures loaded in Start; bgImage is loaded again in SetRect, so the later load is the one
    /// drawn.
    /// </summary>
    private Texture2D bgImage, logo, loginForm, registerForm, resetForm;
    private GUIStyle loginButton, skipButton, textStyle, noBtn, okBtn, textMiddle, textTerms, textTermsgray,
        backButton, registerStyle, resetStyle;

    /// <summary>
    /// loginClick, registerClick and resetClick mark a request in flight and block repeat clicks.
    /// registerPop and resetPop choose the panel. loginStatus is set by Update after a successful
    /// login and used once by Draw.
    /// </summary>
    private bool loginClick, registerClick, popUp, loginStatus, registerPop, termsPop, resetPop, resetClick;

    /// <summary>
    /// Field initializer, so the login box is prefilled from the user-details singleton when the
    /// instance is created.
    /// </summary>
    private string uName = GCUserDetails.GetInstance().GetGCLoginName();
    private string uPassword = string.Empty;
    private string rName = string.Empty;
    private string rPassword = string.Empty;
    private string rConfirm = string.Empty;
    private string rEmail = string.Empty;
    private string uEmail = string.Empty;
    /// <summary>
    /// These starting rects are replaced by SetRect, which Start calls, so the values Draw uses
    /// come from SetRect.
    /// </summary>
    private Rect logoRect = new Rect(90, 140, 645, 242);
    private Rect loginFormRect = new Rect(70, 475, 660, 568);
    private Rect loginNameRect = new Rect(125, 595, 550, 80);
    private Rect loginPassRect = new Rect(125, 780, 550, 80);
    private Rect loginBtnRect = new Rect(470, 945, 212, 68);
    private Rect regBtnRect = new Rect(115, 945, 200, 50);
    private Rect backBtnRect = new Rect(555, 1185, 171, 72);

    private Rect regFormRect = new Rect(70, 475, 660, 568);
    private Rect regEmailRect = new Rect(190, 520, 385, 80);
    private Rect regNameRect = new Rect(190, 650, 385, 80);
    private Rect regPassRect = new Rect(190, 780, 385, 80);
    private Rect regConfirmRect = new Rect(190, 910, 385, 80);
    private Rect regOkBtnRect = new Rect(125, 1075, 212, 68);
    private Rect regTermsRect = new Rect(400, 1095, 660, 30);
    private Rect regTermsRect1 = new Rect(400, 1125, 660, 30);
    private Rect resetMessageRect;
    private Rect resetPassBtn = new Rect(480, 1160, 300, 50);
    private Rect resetOk;

    /// <summary>
    /// Side length of the square loading spinner.
    /// </summary>
    int loadimagedimension = 68;
    private Rect rotateRect;

    /// <summary>
    /// Loads every texture and style. SetRect must run before rotateRect is built, because
    /// rotateRect reads logoRect.y as set by SetRect: 149 + 300 gives a spinner top of 449.
    /// </summary>
    public void Start()
    {
        bgImage = Resources.Load("GcLogin/BG") as Texture2D;
        logo = Resources.Load("GcLogin/GC_logo") as Texture2D;
        loginForm = Resources.Load("GcLogin/Login_box") as Texture2D;
        registerForm = Resources.Load("GcLogin/RegisterBox") as Texture2D;
        resetForm = Resources.Load("GcLogin/Reset_box") as Texture2D;

        loginButton = new GUIStyle();
        loginButton.normal.background = Resources.Load("GcLogin/Login_on") as Texture2D;
        loginButton.active.background = Resources.Load("GcLogin/Login_off") as Texture2D;
        loginButton.hover.background = Resources.Load("GcLogin/Login_off") as Texture2D;

        skipButton = new GUIStyle();
        skipButton.normal.background = Resources.Load("GcLogin/Register_off") as Texture2D;
        skipButton.active.background = Resources.Load("GcLogin/Register_on") as Texture2D;
        skipButton.hover.background = Resources.Load("GcLogin/Register_on") as Texture2D;

        textStyle = new GUIStyle();
        textStyle.normal.textColor = new Color(0, 0, 0);
        textStyle.hover.textColor = new Color(0, 0, 0);
        textStyle.active.textColor = new Color(0, 0, 0);
        textStyle.alignment = TextAnchor.MiddleLeft;

        textMiddle = new GUIStyle();
        textMiddle.normal.textColor = new Color(0, 0, 0);
        textMiddle.hover.textColor = new Color(0, 0, 0);
        textMiddle.active.textColor = new Color(0, 0, 0);
        textMiddle.alignment = TextAnchor.MiddleCenter;
        textMiddle.padding.left = 5;
        textMiddle.padding.right = 5;
        textMiddle.wordWrap = true;

        textTerms = new GUIStyle();
        textTerms.normal.textColor = Color.red;
        textTerms.hover.textColor = new Color(1, 0.83f, 0.75f);
        textTerms.active.textColor = new Color(1, 0.83f, 0.75f);
        textTerms.alignment = TextAnchor.MiddleCenter;
        textTerms.padding.left = 5;
        textTerms.padding.right = 5;
        textTerms.wordWrap = true;

        textTermsgray = new GUIStyle();
        textTermsgray.normal.textColor = Color.gray;
        textTermsgray.alignment = TextAnchor.MiddleCenter;
        textTermsgray.padding.left = 5;
        textTermsgray.padding.right = 5;
        textTermsgray.wordWrap = true;


        // Takes its textures from the Merchandise folder, not the login folder.
        noBtn = new GUIStyle();
        noBtn.normal.background = Resources.Load("Merchandise/No_on") as Texture2D;
        noBtn.active.background = Resources.Load("Merchandise/No_off") as Texture2D;
        noBtn.hover.background = Resources.Load("Merchandise/No_off") as Texture2D;

        okBtn = new GUIStyle();
        okBtn.normal.background = Resources.Load("GcLogin/Register0_N") as Texture2D;
        okBtn.active.background = Resources.Load("GcLogin/Register0_H") as Texture2D;
        okBtn.hover.background = Resources.Load("GcLogin/Register0_H") as Texture2D;

        registerStyle = new GUIStyle();
        registerStyle.normal.background = Resources.Load("GcLogin/Register") as Texture2D;
        registerStyle.active.background = Resources.Load("GcLogin/Register_h") as Texture2D;
        registerStyle.hover.background = Resources.Load("GcLogin/Register_h") as Texture2D;

        resetStyle = new GUIStyle();
        resetStyle.normal.background = Resources.Load("GcLogin/resetpassword") as Texture2D;
        resetStyle.active.background = Resources.Load("GcLogin/resetpassword_h") as Texture2D;
        resetStyle.hover.background = Resources.Load("GcLogin/resetpassword_h") as Texture2D;


        backButton = new GUIStyle();
        backButton.normal.background = Resources.Load("GcLeader/Back_on") as Texture2D;
        backButton.active.background = Resources.Load("GcLeader/Back_off") as Texture2D;
        backButton.hover.background = Resources.Load("GcLeader/Back_off") as Texture2D;
        SetRect();
        GCManager.loading = false;
        // Centres the spinner horizontally, for example (MAX_WIDTH - 68) / 2.
        rotateRect = new Rect((GCInfo.MAX_WIDTH - loadimagedimension) / 2f, logoRect.y + 300f, loadimagedimension, loadimagedimension);
    }

    /// <summary>
    /// Layout in GCInfo.MAX_WIDTH by MAX_HEIGHT space. The login and register boxes are 494 wide at
    /// MAX_WIDTH/2 - 247, so their margins are equal. resetOk, regOkBtnRect and loginBtnRect share
    /// one spot, which works because Draw shows only one panel at a time.
    /// </summary>
    public void SetRect()
    {
        logoRect = new Rect(28, 149, 510, 509);
        loginFormRect = new Rect((float)GCInfo.MAX_WIDTH / 2 - 247, 302, 494, 293);

        resetMessageRect = new Rect(310, 230, 600, 150);

        loginNameRect = new Rect(447, 375, 600, 80);
        loginPassRect = new Rect(447, 445, 600, 80);
        loginBtnRect = new Rect(657, 602, 224, 67f);
        resetOk = new Rect(657, 602, 224, 67f);
        regBtnRect = new Rect(400, 624, 103, 20);
        backBtnRect = new Rect(378, 660, 77, 55);

        regFormRect = new Rect((float)GCInfo.MAX_WIDTH / 2 - 247, 302, 494, 293);
        regEmailRect = new Rect(447, 300, 420, 80);
        regNameRect = new Rect(447, 375, 420, 80);
        regPassRect = new Rect(447, 450, 420, 80);
        regConfirmRect = new Rect(447, 525, 420, 80);
        regOkBtnRect = new Rect(657, 602, 224, 67);
        // Two 700-wide terms lines centred with MAX_WIDTH/2 - 350, the second 20 units below the
        // first.
        regTermsRect = new Rect((float)GCInfo.MAX_WIDTH / 2 - 350, 720, 700, 20);
        regTermsRect1 = new Rect((float)GCInfo.MAX_WIDTH / 2 - 350, 740, 700, 20);
        resetPassBtn = new Rect(687, 684, 161, 20);
        bgImage = Resources.Load("GcLogin/BGL") as Texture2D;
    }

    /// <summary>
    /// Each done flag is reset to false after it is read, so one API completion is handled only
    /// once.
    /// </summary>
    public void Update()
    {
        // loginClick is cleared whether or not the login worked, which removes the overlay and
        // enables the buttons again. Only a logged-in result sets loginStatus.
        if (GCManager.loginAPIDone)
        {
            if (GCUserDetails.GetInstance().isLoggedIn)
            {
                loginStatus = true;
            }
            loginClick = false;
            GCManager.loginAPIDone = false;
        }

        // While a reset request is pending, both uName and uEmail are emptied every frame.
        if (resetClick)
        {
            uName = string.Empty;
            uEmail = string.Empty;
            if (GCManager.resetAPIDone)
            {
                resetClick = false;
                GCManager.resetAPIDone = false;
                // The reset panel closes only if the message contains "Sent"; otherwise it stays
                // open so the user can try again.
                if (GCManager.errorMsg.Contains("Sent"))
                {
                    resetPop = false;
                }
            }
        }

        if (registerClick)
        {
            if (GCManager.registerAPIDone)
            {
                // Exact string match; any other message leaves the registration form open with its
                // fields kept.
                if (GCManager.errorMsg == "Successfully Registered")
                {
                    registerPop = false;

                }
                registerClick = false;
                GCManager.registerAPIDone = false;
            }
        }

        // Escape works one level at a time. On the login panel it leaves the page, going to
        // Main_Page unless the user came from a contest. Inside a sub-panel it only closes that
        // panel.
        if (!registerPop && !resetPop)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (!GCInfo._isUserClickedContest)
                {
                    GCManager.GoToPage(GCManager.PageName.Main_Page);
                }
                else
                {
                    GCManager.GoToPage(GCManager.PageName.None);
                }
            }
        }
        else if (registerPop)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                registerPop = false;
            }
        }
        else if (resetPop)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                resetPop = false;
            }
        }
    }

    /// <summary>
    /// Text fields return the edited text, which is stored back in the fields so typing lasts
    /// across GUI passes.
    /// </summary>
    public void Draw()
    {

        GCGUIExt.DrawTexture(new Rect(0, 0, GCInfo.MAX_WIDTH, GCInfo.MAX_HEIGHT), bgImage);
        // One panel is drawn. If registerPop and resetPop were both true, the registration branch
        // would win.
        if (!registerPop && !resetPop)
        {
            GCGUIExt.DrawTexture(loginFormRect, loginForm);
            uName = GCGUIExt.TextAreaLabled(loginNameRect, uName, "Email ID", textStyle);
            uPassword = GCGUIExt.PasswordLabled(loginPassRect, uPassword, "Password", textStyle);

            if (GCGUIExt.Button(loginBtnRect, " ", loginButton))
            {
                // Stops a second login request until Update sees loginAPIDone.
                if (!loginClick)
                {
                    loginClick = true;
                    // Order sent: login name, then password.
                    string[] parem = { uName, uPassword };
                    GCManager.MakeCall(GCManager.APICall.LoginUser, parem);
                }
            }
            // Register, reset and back are ignored while a login request is in flight.
            if (GCGUIExt.Button(regBtnRect, " ", registerStyle))
            {
                if (!loginClick)
                {
                    registerPop = true;
                    Debug.Log("register");
                }
            }
            if (GCGUIExt.Button(resetPassBtn, " ", resetStyle))
            {
                if (!loginClick)
                {
                    resetPop = true;
                    Debug.Log("reset password");
                }
            }

            if (GCGUIExt.Button(backBtnRect, " ", backButton))
            {
                if (!loginClick)
                {
                    if (!GCInfo._isUserClickedContest)
                    {
                        GCManager.GoToPage(GCManager.PageName.Main_Page);
                    }
                    else
                    {
                        GCManager.GoToPage(GCManager.PageName.None);
                    }
                }
            }
        }
        else if (registerPop)
        {
            // The registration form is drawn only while termsPop is false.
            if (!termsPop)
            {
                GCGUIExt.DrawTexture(regFormRect, registerForm);

                rEmail = GCGUIExt.TextAreaLabled(regEmailRect, rEmail, "E-Mail", textStyle);
                rName = GCGUIExt.TextAreaLabled(regNameRect, rName, "User Name", textStyle);
                rPassword = GCGUIExt.PasswordLabled(regPassRect, rPassword, "Password", textStyle);
                rConfirm = GCGUIExt.PasswordLabled(regConfirmRect, rConfirm, "Confirm Password", textStyle);

                // The terms link, at font size 12, opens a web page and sets termsAccepted on the
                // user-details singleton. It is ignored while a registration request is pending.
                if (GCGUIExt.Button(regTermsRect1, "terms of service.", textTerms, 12))
                {
                    if (!registerClick)
                    {
                        GCUserDetails.GetInstance().termsAccepted = true;
                        Application.OpenURL("http://203.0.113.10/kcdn/tncRedir.php");
                        GCUserDetails.GetInstance().termsAccepted = true;
                        Debug.Log("terms");
                    }
                }

                GCGUIExt.Label(regTermsRect, "By registering,You agree to accept the", textTermsgray, 12);

                if (GCGUIExt.Button(regOkBtnRect, " ", okBtn))
                {
                    // registerClick is set before the call and cleared in Update once
                    // registerAPIDone arrives.
                    if (!registerClick)
                    {
                        registerClick = true;
                        GCManager.loading = true;
                        Register();
                    }
                }

                // Back is blocked while registration is pending, so the panel cannot close under a
                // running request.
                if (GCGUIExt.Button(backBtnRect, " ", backButton))
                {
                    if (!registerClick)
                    {
                        registerPop = false;
                    }
                }
            }
        }
        else if (resetPop)
        {
            GCGUIExt.DrawTexture(loginFormRect, resetForm);

            // The email field's rect is built inline here, not set in SetRect.
            uEmail = GCGUIExt.TextAreaLabled(new Rect(447, 405, 600, 80), uEmail, "Email ID", textStyle);

            if (GCGUIExt.Button(resetOk, " ", okBtn))
            {
                // resetClick is set here and again inside Reset; Update clears it once
                // resetAPIDone arrives.
                if (!resetClick)
                {
                    resetClick = true;
                    GCManager.loading = true;
                    Reset();
                }
            }
            if (GCGUIExt.Button(backBtnRect, " ", backButton))
            {
                if (!resetClick)
                {
                    resetPop = false;
                }
            }
        }

        // Navigation runs once, because loginStatus is cleared after it. If none of the three
        // flags are set, it goes to the games list. A profile request goes to the profile page.
        // Otherwise it goes to the contest terms page; for example, _isUserClickedContest true
        // with the profile flag false leads there and clears _isLoggedInForContest.
        if(loginStatus)
           {
            if (!GCInfo._isLoggedInForContest && !GCInfo._isUserClickedContest && !GCInfo._isUserClickedprofile)
            {
                GCManager.GoToPage(GCManager.PageName.ListOfGames_Page);
            }
            else if (GCInfo._isUserClickedprofile)
            {
                GCInfo._isUserClickedprofile = false;
                GCManager.GoToPage(GCManager.PageName.GSProfile);
            }
            else
            {
                GCInfo._isLoggedInForContest = false;
                GCManager.GoToPage(GCManager.PageName.GSContestTC_Page);
            }
            loginStatus = false;
        }

        // Drawn after the panels so the dimmed overlay and spinner sit on top. The spin angle is
        // read from GCManager.angle.
        if (loginClick)
        {
            GCGUIExt.DrawTexture(new Rect(0, 0, GCInfo.MAX_WIDTH, GCInfo.MAX_HEIGHT), Resources.Load("black_Alpha") as Texture2D);
            GCGUIExt.RotatingTexture(rotateRect, Resources.Load("loadImage") as Texture2D, GCManager.angle);
        }

    }

    /// <summary>
    /// Sends the typed email as the only parameter of the reset call.
    /// </summary>
    private void Reset()
    {
        resetClick = true;
        string[] parem = { uEmail };
        GCManager.MakeCall(GCManager.APICall.ResetPassword, parem);
    }

    /// <summary>
    /// Parameter order: email, user name, password, confirmation.
    /// </summary>
    private void Register()
    {
        string[] parem = { rEmail, rName, rPassword, rConfirm };
        GCManager.MakeCall(GCManager.APICall.RegisterUser, parem);
    }
}
