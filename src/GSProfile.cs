/*
 * Shows the player's name and GC points over a full-screen background, with a continue button that
 * closes the page. Start calls SetRect, which loads the background and button skin and clears the
 * loading flag. Start then builds the text styles and requests GetGSRank1. Draw reads the name and
 * points from the GCUserDetails singleton on every pass, so it shows whatever values that object
 * holds at that moment.
 */
#pragma warning disable 0219, 0618, 1591
using System;
using P31RestKit;
using Prime31;
using UnityEngine;

/// <summary>
/// Used to display the player's name and points
/// </summary>
public class GSProfile : ScriptableObject
{
    private Rect startPos, scrollEndRect;
    private Rect GSPointsRect = new Rect(90, 140, 645, 242);
    private Rect panelRect = new Rect(95, 400, 568, 623);
    private Rect scrollRect = new Rect(170, 460, 475, 550);
    private Rect gcPointRect = new Rect(100, 155, 250, 50);
    private Rect skipRect = new Rect(278, 1040, 212, 68);
    private Rect panelTemplate;
    private Texture2D bgImage, GSPointsBG, panel, button;
    private GUIStyle buttonStyle, textStyle, scrollStyle, nameStyle, gcStyle, skipButton;
    int ObjectsPerRow = 2;
    private GCJSONObjects jObject;

    /// <summary>
    /// Must run before Draw, because the styles and background used there are created here.
    /// </summary>
    public void Start()
    {
        SetRect();

        textStyle = new GUIStyle();
        textStyle.normal.textColor = new Color(0, 0, 0);
        textStyle.alignment = TextAnchor.MiddleLeft;

        nameStyle = new GUIStyle();
        // The player's name is drawn in a dark orange-brown, while the points use plain black
        // text.
        nameStyle.normal.textColor = new Color(0.65f, 0.2f, 0.0001f);
        nameStyle.alignment = TextAnchor.MiddleLeft;

        // Sends the rank request as the page opens, after the styles are in place.
        GCManager.MakeCall(GCManager.APICall.GetGSRank1);
    }

    public void SetRect()
    {
        bgImage = Resources.Load("GcLogin/BGL") as Texture2D;

        // Replaces the field initializer. A 214-wide button at half the screen width minus 107 is
        // horizontally centred.
        skipRect = new Rect(GCInfo.MAX_WIDTH / 2 - 107, 660, 214, 69);
        skipButton = new GUIStyle();
        // The idle state uses Continue_on, and hover and press both swap to Continue_off.
        skipButton.normal.background = Resources.Load("GcGameList/Continue_on") as Texture2D;
        skipButton.active.background = Resources.Load("GcGameList/Continue_off") as Texture2D;
        skipButton.hover.background = Resources.Load("GcGameList/Continue_off") as Texture2D;

        GCManager.loading = false;
    }

    #region Scrolling

    private float scrollVelocity;
    private float timeTouchPhaseEnded;
    private const float inertiaDuration = 0.5f;
    Vector2 scrollPosition;
    bool _done;
    float _Y;
    float diff;
    float _speed;
    float acc;
    float lableSize;
    bool _autoSlide;

    #endregion

    public void Update()
    {
    }

    #region Draw
    public void Draw()
    {
        GCGUIExt.DrawTexture(new Rect(0, 0, GCInfo.MAX_WIDTH, GCInfo.MAX_HEIGHT), bgImage);
        // The name label is redrawn from the user-details singleton on every pass, so name changes
        // show without reopening the page.
        GCGUIExt.Label(new Rect(200, 340, 400, 35), GCUserDetails.GetInstance().GetName(), nameStyle, 30);
      
        GCGUIExt.Label(new Rect(200, 400, 400, 30), "GC Points:  " + GCUserDetails.GetInstance().gcPoints, textStyle);
        // Continue returns to the no-page state.
        if (GCGUIExt.Button (skipRect, " ", skipButton))
		{
			GCManager.GoToPage (GCManager.PageName.None);
		}
    }
    #endregion




}
