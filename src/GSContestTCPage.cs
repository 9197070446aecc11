/*
 * Draws the contest terms popup and turns its button presses into page changes, API calls and
 * stored preferences. Start must run before Draw, because the textures, styles and most rectangles
 * are created there. Draw runs per GUI pass and branches on GCInfo._isContestTimeLeft: when it is
 * false, a pay-to-play button starts an in-app purchase; when it is true, a play button starts a
 * contest run. Both branches show a back button. The leaderboard button and the terms link appear
 * in every state. Update lets Escape close the page.
 */
#pragma warning disable 0219, 0618, 1591
using P31RestKit;
using Prime31;
using UnityEngine;

/// <summary>
/// Used to display the contest terms page with play, pay-to-play and leader board buttons
/// </summary>
public class GSContestTCPage : ScriptableObject
{
    private Rect playBtnRect, backBtnRect, LeaderBtnRect, paytoPlayBtnRect, scrollRect, scrollEndRect;
    private Rect panelRect = new Rect(GCInfo.MAX_WIDTH / 2 - 382 + 80, 0, 600, 500);
    private Rect panelTemplate;
    private Texture2D bgImage, popUpBg;
    private GUIStyle playButton, backBtn, scrollStyle, leaderBoardButton, paytoPlayButton, contestStyle;
    int ObjectsPerRow = 2;
    bool _isPurchagePage;
    GUIStyle textTerms;
    Rect regTermsRect1 = new Rect(400, 1125, 660, 30);
    Rect regTermsRect2 = new Rect(285, 590, 1000, 30);

    public void Start()
    {
        scrollStyle = new GUIStyle();
        scrollRect = new Rect(GCInfo.MAX_WIDTH / 2 - 382 + 100, 180, 1400, 450);
        scrollEndRect = new Rect(GCInfo.MAX_WIDTH / 2 - 382 + 80, 160, 560, 800);
        // Resets the scroll and motion fields each time Start runs, so a reopened page starts from
        // a fresh state.
        scrollPosition = Vector2.zero;

        diff = 0;
        _speed = 0;
        acc = 0;
        lableSize = 45;
        // All button skins use the same pattern: the _N texture is the idle state, and the _H
        // texture is shared by hover and press.
        popUpBg = Resources.Load("Contest/popup-bg_1") as Texture2D;

        playButton = new GUIStyle();
        playButton.normal.background = Resources.Load("Contest/button-_N") as Texture2D;
        playButton.active.background = Resources.Load("Contest/button-_H") as Texture2D;
        playButton.hover.background = Resources.Load("Contest/button-_H") as Texture2D;

        backBtn = new GUIStyle();
        backBtn.normal.background = Resources.Load("Contest/back button_N") as Texture2D;
        backBtn.active.background = Resources.Load("Contest/back button_H") as Texture2D;
        backBtn.hover.background = Resources.Load("Contest/back button_H") as Texture2D;

        // Same rectangle as paytoPlayBtnRect. The two never overlap on screen because they are
        // drawn in opposite branches of the contest-time check in Draw.
        playBtnRect = new Rect(760, 658, 231, 65);
        backBtnRect = new Rect(300, 658, 70, 58);

        leaderBoardButton = new GUIStyle();
        leaderBoardButton.normal.background = Resources.Load("Contest/leaderboard_N") as Texture2D;
        leaderBoardButton.active.background = Resources.Load("Contest/leaderboard_H") as Texture2D;
        leaderBoardButton.hover.background = Resources.Load("Contest/leaderboard_H") as Texture2D;

        paytoPlayButton = new GUIStyle();
        paytoPlayButton.normal.background = Resources.Load("Contest/pay-to-play_N") as Texture2D;
        paytoPlayButton.active.background = Resources.Load("Contest/pay-to-play_H") as Texture2D;
        paytoPlayButton.hover.background = Resources.Load("Contest/pay-to-play_H") as Texture2D;

        contestStyle = new GUIStyle();
        contestStyle.wordWrap = true;
        contestStyle.fixedWidth = GCInfo.ConverterWidth(550);

        LeaderBtnRect = new Rect(480, 658, 257, 65);
        paytoPlayBtnRect = new Rect(760, 658, 231, 65);

        // Clears the shared loading flag once this page's assets are loaded.
        GCManager.loading = false;

        // Styles the terms link as red wrapped text with a lighter tint on hover and press, and 5
        // units of padding on each side.
        textTerms = new GUIStyle();
        textTerms.normal.textColor = Color.red;
        textTerms.hover.textColor = new Color(1, 0.83f, 0.75f);
        textTerms.active.textColor = new Color(1, 0.83f, 0.75f);
        textTerms.alignment = TextAnchor.MiddleLeft;
        textTerms.padding.left = 5;
        textTerms.padding.right = 5;
        textTerms.wordWrap = true;
        // Replaces the field initializer, so the link is drawn at (322, 550, 500, 50) and not at
        // the declared (400, 1125, 660, 30).
        regTermsRect1 = new Rect(322, 550, 500, 50);

        gcStyle = new GUIStyle();
        gcStyle.normal.textColor = Color.black;
        gcStyle.alignment = TextAnchor.LowerLeft;
        gcStyle.padding.left = 5;
    }

    public void Update()
    {
        // Unity reports the Android back key as KeyCode.Escape, so the hardware back key also
        // closes the page.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            GCManager.GoToPage(GCManager.PageName.None);
        }
    }

    /// <summary>
    /// Stores the target scene under the "goTo" preference and saves it at once, so the value is
    /// written before the "Loading" scene replaces this one.
    /// </summary>
    void loadLevel(string level)
    {
        PlayerPrefs.SetString("goTo", level);
        PlayerPrefs.Save();
        Application.LoadLevel("Loading");
    }

    GUIStyle gcStyle;
    Vector2 scrollPosition;
    bool _done;
    float _Y;
    float diff;
    float _speed;
    float acc;
    float lableSize;
    bool _autoSlide;

    TextAsset tcText;

    public void Draw()
    {
        // The popup is 764 wide and placed at half the screen width minus 382, which centres it;
        // for a width of 1024 this gives x = 130.
        GCGUIExt.DrawTexture(new Rect(GCInfo.MAX_WIDTH / 2 - 382, 5, 764, 757), popUpBg);

        // While _isContestTimeLeft is false, the player is offered the paid entry instead of the
        // play button.
        if (!GCInfo._isContestTimeLeft)
        {
            if (GCGUIExt.Button(paytoPlayBtnRect, " ", paytoPlayButton))
            {
                // The page closes before the network check, so when there is no connectivity the
                // popup still closes but no purchase starts.
                GCManager.GoToPage(GCManager.PageName.None);
                if (Application.internetReachability != NetworkReachability.NotReachable)
                    GoogleIAB.purchaseProduct("com.zennoza.kochadaiyaanrun.contest5");
            }
            if (GCGUIExt.Button(backBtnRect, " ", backBtn))
            {
                GCManager.GoToPage(GCManager.PageName.None);
                // Clears the purchase-page flag when leaving by the back button.
                _isPurchagePage = false;
            }
        }
        else
        {
            if (GCGUIExt.Button(playBtnRect, " ", playButton))
            {
                if (GCInfo._isContestTimeLeft)
                {
                    // Requests both contest ranks, marks the player as entering the contest,
                    // closes the page and stores gameMode 0 before play begins.
                    GCManager.MakeCall(GCManager.APICall.GetContestRank1);
                    GCManager.MakeCall(GCManager.APICall.GetContestRank2);
                    GCInfo._isLoggedInForContest = true;
                    GCManager.GoToPage(GCManager.PageName.None);
                    PlayerPrefs.SetInt("gameMode", 0);
                }
                else
                {
                    _isPurchagePage = true;
                }
            }

            if (GCGUIExt.Button(backBtnRect, " ", backBtn))
            {
                GCManager.GoToPage(GCManager.PageName.None);
            }
        }

        // Drawn outside both branches, so the leaderboard is reachable whether or not contest time
        // is left.
        if (GCGUIExt.Button(LeaderBtnRect, " ", leaderBoardButton))
        {
            GCManager.GoToPage(GCManager.PageName.GSContestLeader);
        }

        // The terms link is a text button that opens the terms page in the system browser.
        if (GCGUIExt.Button(regTermsRect1, "* Terms and condition apply.", textTerms, 16))
        {
            Application.OpenURL("http://203.0.113.10/kcdn/tncRedir.php");
        }

    }

}
