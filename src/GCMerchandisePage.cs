/*
 * Draws a full-screen merchandise screen with three image buttons and sends each press to a
 * navigation or login call. Start builds the button styles from resources, then SetRect sets the
 * positions Draw uses and clears GCManager.loading. Draw paints the shared background, sends
 * Escape back to the main page, and reacts to the login, Facebook and skip buttons.
 */
using UnityEngine;
using View = GCGUIExt;

public class GCMerchandisePage : ScriptableObject
{
	/// <summary>
	/// These starting rects are replaced in SetRect, which Start calls, so Draw only ever sees the
	/// SetRect values.
	/// </summary>
	private Rect logoRect = new Rect (90f, 140f, 645f, 242f);
	private Rect pageRect = new Rect (70f, 425f, 660f, 709f);
	private Rect rewardRect = new Rect (87f, 600f, 626f, 418f);
	private Rect titleRect = new Rect (100f, 435f, 568f, 150f);
	private Rect loginBtnRect = new Rect(120f, 1050f, 212f, 68f);
	private Rect skipBtnRect = new Rect(456f, 1050f, 212f, 68f);
	private Rect fbrect = new Rect (120f, 1050f, 212f, 68f);


	/// <summary>
	/// Static, so every instance shares one background; SetRect loads it only while it is still
	/// null, and later instances reuse it.
	/// </summary>
	public static Texture2D bgImage = null;
	private Texture2D logo;
	private Texture2D itemPage;
	private Texture2D rewards;
	private GUIStyle loginButton;
	private GUIStyle skipButton;
	private GUIStyle textStyle;

	private GUIStyle fbButton;

	// Use this for initialization
	public void Start ()
	{
		loginButton = new GUIStyle ();
		loginButton.normal.background = Resources.Load ("GcLogin/Engage_off") as Texture2D;
		loginButton.active.background = Resources.Load ("GcLogin/Engage_on") as Texture2D;
		loginButton.hover.background = Resources.Load ("GcLogin/Engage_on") as Texture2D;

		fbButton = new GUIStyle ();
		fbButton.normal.background = Resources.Load ("GcLogin/facebook_N") as Texture2D;
		fbButton.active.background = Resources.Load ("GcLogin/facebook_H") as Texture2D;
		fbButton.hover.background = Resources.Load ("GcLogin/facebook_H") as Texture2D;
		
		skipButton = new GUIStyle ();
		skipButton.normal.background = Resources.Load ("GcLogin/Not now_off") as Texture2D;
		skipButton.active.background = Resources.Load ("GcLogin/Not now_on") as Texture2D;
		skipButton.hover.background = Resources.Load ("GcLogin/Not now_on") as Texture2D;

		textStyle = new GUIStyle ();
		textStyle.normal.textColor = Color.white;
		textStyle.alignment=TextAnchor.MiddleCenter;
		textStyle.wordWrap = true;
		
		// Start must run before Draw: the styles and rects set here are what Draw passes to the
		// buttons.
		SetRect ();
		GCManager.loading = false;
	}
	
	private void SetRect ()
	{
		// A zero-size rect, so anything drawn in it takes no space.
		logoRect = new Rect (0f, 0f, 0f, 0f);
		
		pageRect = new Rect (310f, 85f, 660f, 578f);
		
		rewardRect = new Rect (327f, 220f, 626f, 418f);
		
		titleRect = new Rect (340f, 85f, 568f, 150f);
		
		loginBtnRect = new Rect (240f, 700f, 354f, 69f);
		
		skipBtnRect = new Rect (1050f, 700f, 171f, 69f);
		
		fbrect = new Rect (625f, 700f, 354f, 69f);
		
		if (bgImage == null) {
			bgImage = Resources.Load ("GcMerchandise/New_MerchandisesLand") as Texture2D;
		}
	}

	public void Update ()
	{

	}

	public void Draw ()
	{
		// The background spans the whole design area given by GCInfo.MAX_WIDTH by MAX_HEIGHT.
		View.DrawTexture (new Rect (0f, 0f, GCInfo.MAX_WIDTH, GCInfo.MAX_HEIGHT), bgImage);

		if (Input.GetKeyDown (KeyCode.Escape)) {
			GCManager.GoToPage (GCManager.PageName.Main_Page);
		}
		
		// The label is a single space, so each button shows only its style's background textures.
		if (View.Button (loginBtnRect, " ", loginButton)) {
			GCManager.GoToPage (GCManager.PageName.Login_Page);		
		}
		
		if (View.Button (fbrect, " ", fbButton)) {
			// Facebook login goes through the singleton with a null argument; nothing on this page
			// handles its result.
			MeldeLia.SingleTon<MeldeLia.PrivadorFb>.Instance.CallFBLogin (null);
		}		
		
		if (View.Button (skipBtnRect, " ", skipButton)) {
			// With internet, skip asks for a notification and turns on loading instead of changing
			// page; without it, skip goes straight to NextScene.
			if (GCInfo._internetAvailable) {
				GCManager.MakeCall (GCManager.APICall.ShowNotification);			
				GCManager.loading = true;
			} else {
				GCManager.GoToPage (GCManager.PageName.NextScene);
			}
		}		
	}
	
}
