/*
 * A test console for GCManager calls: text fields collect input, and buttons send login, tally,
 * score, currency, power and contest calls, with the latest server text shown in a scrolling
 * label. Start builds the styles and clears GCManager.loading, so it must run before Draw. Draw
 * chooses a layout from GCInfo.portraitMode and pageNo. Portrait splits the controls over two
 * pages switched by Next and Back, and landscape puts them all on one. The input strings are kept
 * in fields so their text survives from one GUI pass to the next.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using View = GCGUIExt;


public class GCTestScreen : ScriptableObject
{
	enum Page{
		page1,
		page2
	}
	
	/// <summary>
	/// Starts as page1, the enum's first member.
	/// </summary>
	private Page pageNo;
	
	private string tallyScore = string.Empty;
	private string score = string.Empty;
	private string minutes = string.Empty;
	private string dollars = string.Empty;
	private string currency = string.Empty;
	private string username = string.Empty;
	private string password = string.Empty;
	/// <summary>
	/// Starts as a single space rather than empty, so the spend field begins with that text.
	/// </summary>
	private string spentcurrency = " ";
	private string powerKey = string.Empty;
	private string powerVal = string.Empty;
	
	private GUIStyle okBtn;
	private GUIStyle fields;
	private GUIStyle textStyle;
	/// <summary>
	/// The content height the response label measured on the previous pass; it starts at 0 and is
	/// passed to BeginScrollView before the label is drawn again.
	/// </summary>
	private float panelHeight;
	private Vector2 scrollPosition;
	
	
	// Use this for initialization
	public void Start ()
	{
		GCManager.loading = false;		
		
		okBtn = new GUIStyle ();
		okBtn.normal.background = Resources.Load("GcLogin/Login_bg") as Texture2D;
		okBtn.hover.background =  Resources.Load("GcLogin/Text_BG") as Texture2D;
		okBtn.active.background =  Resources.Load("GcLogin/Text_BG") as Texture2D;
		okBtn.alignment = TextAnchor.MiddleCenter;
		okBtn.normal.textColor = Color.white;
		
		fields = new GUIStyle ();
		fields.normal.background = Resources.Load ("GcLogin/Text_BG") as Texture2D;
		fields.normal.textColor = Color.white;
		
		textStyle = new GUIStyle ();
		textStyle.normal.textColor = Color.white;
		textStyle.wordWrap = true;
	}
	
	public void Update ()
	{
		
	}
	
	public void Draw ()
	{
		// Three layouts are possible: portrait page1, landscape page1, and portrait page2; the
		// landscape branch uses only page1.
		if (pageNo == Page.page1) {
			if (GCInfo.portraitMode) {
				View.Label (new Rect (50f, 50f, 400f, 50f), "GC Tally Test Page", new GUIStyle ());			
				// The points value is read from the GCUserDetails instance on every pass, so it
				// changes on screen as soon as that instance changes.
				View.Label (new Rect (450f, 50f, 300f, 50f), "GC PTS :" + GCUserDetails.GetInstance ().gcPoints, new GUIStyle ());
				
				View.Label (new Rect (40f, 110f, 200f, 50f), "Login User", textStyle);
				// TextAreaLabled returns the edited text, and assigning it back is what keeps
				// typing from being lost on the next pass.
				username = View.TextAreaLabled (new Rect (40f, 160f, 300f, 50f), username, "name", fields);
				password = View.TextAreaLabled (new Rect (40f, 220f, 300f, 50f), password, "password", fields);
				if (View.Button (new Rect (40f, 280f, 200f, 50f), "Login", okBtn)) {
					// The details go to LoginUser as a two-element array, username first and
					// password second.
					string[] details = new string[]{ username, password };
					GCManager.MakeCall (GCManager.APICall.LoginUser, details);
				}
				
				View.Label (new Rect (40f, 350f, 200f, 50f), "Tally Score", textStyle);
				tallyScore = View.TextAreaLabled (new Rect (40f, 390f, 300f, 50f), tallyScore, "Tally Score", fields);
				minutes = View.TextAreaLabled (new Rect (40f, 450f, 300f, 50f), minutes, "minutes", fields);
				dollars = View.TextAreaLabled (new Rect (40f, 510f, 300f, 50f), dollars, "$ spent", fields);
				
				if (View.Button (new Rect (40f, 570f, 200f, 50f), "tally", okBtn)) {
					// Convert.ToInt32 and Convert.ToSingle throw FormatException on empty or
					// non-numeric text, so all three fields must hold numbers before tally is
					// pressed.
					GCManager.TallyUpGCPoints (Convert.ToInt32 (tallyScore), Convert.ToSingle (minutes), Convert.ToSingle (dollars));
				}
				
				View.Label (new Rect (40f, 650f, 300f, 50f), "Add Currency", textStyle);
				currency = View.TextAreaLabled (new Rect (40f, 690f, 300f, 50f), currency, "Currency", fields);
				if (View.Button (new Rect (40f, 750f, 200f, 50f), "add", okBtn)) {
					// The same rule applies here: an empty or non-numeric currency field makes
					// Convert.ToInt32 throw.
					GCManager.CurrencyUpdater (Convert.ToInt32 (currency));
				}
				
				View.Label (new Rect (460f, 110f, 300f, 50f), "Submit Score", textStyle);
				score = View.TextAreaLabled (new Rect (460f, 150f, 300f, 50f), score, "Score", fields);
				if (View.Button (new Rect (460f, 210f, 200f, 40f), "submit", okBtn)) {
					GCManager.SetGameScore (Convert.ToInt32 (score));
				}
				View.Label (new Rect (460f, 270f, 300f, 50f), "Spend Currency", textStyle);
				spentcurrency = View.TextAreaLabled (new Rect (460f, 310f, 300f, 50f), spentcurrency, "Spend Currency", fields);
				if (View.Button (new Rect (460f, 370f, 200f, 40f), "spend", okBtn)) {
					// Because spentcurrency starts as a single space, Convert.ToInt32 fails until
					// a number is typed into the field.
					GCManager.CurrencySpender (Convert.ToInt32 (spentcurrency));
				}
				View.Label (new Rect (460f, 440f, 300f, 50f), "Other Calls", textStyle);
				if (View.Button (new Rect (460f, 490f, 300f, 40f), "Check Connection", okBtn)) {
					// Clears internetCheckDone, then writes a fixed OK status only when
					// GCInfo._internetAvailable is already true; the flag is read as it stands,
					// with no check run here.
					GCManager.internetCheckDone = false;
					if (GCInfo._internetAvailable) {
						GCInfo.testScrMsg = "{\"status\":\"OK\"}";
					}
				}
				
				if (View.Button (new Rect (460f, 550f, 300f, 40f), "Is Contest On", okBtn)) {
					GCManager.MakeCall (GCManager.APICall.IsContestOn);
				}
				
				// The raw GUI scroll calls get their rects through GCInfo.Converter, while the
				// View calls take their rects as written.
				scrollPosition = GUI.BeginScrollView (GCInfo.Converter (new Rect (30f, 850f, 750f, 430f)), scrollPosition, GCInfo.Converter (new Rect (0f, 0f, 720f, panelHeight)));
				// LabelAutoSize returns the height the text needs, and that height sizes the
				// scroll content on the next pass; if the label measures 600, the content grows to
				// 600 one frame later, and on the first frame it is 0.
				panelHeight = View.LabelAutoSize (new Rect (0f, 25f, 700f, 430f), "Server Responce : \n" + GCInfo.testScrMsg, textStyle);		
				GUI.EndScrollView ();
				// The Next button is placed 200 units in from the right edge of the design width,
				// and only this portrait layout offers it.
				if (View.Button (new Rect (GCInfo.MAX_WIDTH - 200f, 0f, 150f, 40f), "Next", okBtn)) {
					pageNo = Page.page2;
				}
				
				
				
			} else {
				View.Label (new Rect (50f, 50f, 400f, 50f), "GC Tally Test Page", new GUIStyle ());			
				View.Label (new Rect (450f, 50f, 300f, 50f), "GC PTS :" + GCUserDetails.GetInstance ().gcPoints, new GUIStyle ());
				
				View.Label (new Rect (30f, 140f, 200f, 50f), "Login User", textStyle);
				username = View.TextAreaLabled (new Rect (30f, 190f, 300f, 50f), username, "name", fields);
				password = View.TextAreaLabled (new Rect (30f, 250f, 300f, 50f), password, "password", fields);
				if (View.Button (new Rect (30f, 310f, 200f, 50f), "Login", okBtn)) {
					string[] details = new string[]{ username, password };
					GCManager.MakeCall (GCManager.APICall.LoginUser, details);
				}
				
				View.Label (new Rect (30f, 370f, 200f, 50f), "Tally Score", textStyle);
				tallyScore = View.TextAreaLabled (new Rect (30f, 410f, 300f, 50f), tallyScore, "Tally Score", fields);
				minutes = View.TextAreaLabled (new Rect (30f, 470f, 300f, 50f), minutes, "minutes", fields);
				dollars = View.TextAreaLabled (new Rect (30f, 530f, 300f, 50f), dollars, "$ spent", fields);
				
				if (View.Button (new Rect (30f, 590f, 200f, 50f), "tally", okBtn)) {
					GCManager.TallyUpGCPoints (Convert.ToInt32 (tallyScore), Convert.ToSingle (minutes), Convert.ToSingle (dollars));
				}
				
				View.Label (new Rect (30f, 650f, 200f, 50f), "Add a Power", textStyle);
				
				powerKey = View.TextAreaLabled (new Rect (30f, 680f, 300f, 50f), powerKey, "key", fields);
				powerVal = View.TextAreaLabled (new Rect (30f, 740f, 300f, 50f), powerVal, "value", fields);
				
				if (View.Button (new Rect (400f, 680f, 200f, 50f), "Add power", okBtn)) {
					// A new one-entry dictionary is built on each press, so pressing again with
					// the same key never meets a duplicate.
					Dictionary<string, string> details = new Dictionary<string, string> ();
					details.Add (powerKey, powerVal);
					GCManager.MakeCall (GCManager.APICall.SubmitDetail, details);
				}
				
				if (View.Button (new Rect (400f, 740f, 200f, 50f), "show power", okBtn)) {
					GCManager.MakeCall (GCManager.APICall.RetrieveDetails);
				}
				
				View.Label (new Rect (400f, 140f, 300f, 50f), "Submit Score", textStyle);
				score = View.TextAreaLabled (new Rect (400f, 190f, 300f, 50f), score, "Score", fields);
				if (View.Button (new Rect (400f, 250f, 200f, 40f), "submit", okBtn)) {
					GCManager.SetGameScore (Convert.ToInt32 (score));
				}
				
				View.Label (new Rect (400f, 310f, 300f, 50f), "Add Currency", textStyle);
				currency = View.TextAreaLabled (new Rect (400f, 350f, 300f, 50f), currency, "Currency", fields);
				
				if (View.Button (new Rect (400f, 410f, 200f, 50f), "add", okBtn)) {
					GCManager.CurrencyUpdater (Convert.ToInt32 (currency));
				}
				
				View.Label (new Rect (400f, 480f, 300f, 50f), "Spend Currency", textStyle);
				spentcurrency = View.TextAreaLabled (new Rect (400f, 530f, 300f, 50f), spentcurrency, "Spend Currency", fields);
				
				if (View.Button (new Rect (400f, 590f, 200f, 50f), "spend", okBtn)) {
					GCManager.CurrencySpender (Convert.ToInt32 (spentcurrency));
				}
				
				// The landscape button runs the same connection check as the portrait one.
				if (View.Button (new Rect (740f, 720f, 350f, 45f), "Check Connection", okBtn)) {
					GCManager.internetCheckDone = false;
					if (GCInfo._internetAvailable) {
						GCInfo.testScrMsg = "{\"status\":\"OK\"}";
					}
				}
				View.Label (new Rect (750f, 50f, 250f, 50f), "Other Calls", textStyle);
				if (View.Button (new Rect (660f, 200f, 300f, 40f), "Is Contest On", okBtn)) {
					GCManager.MakeCall (GCManager.APICall.IsContestOn);
				}
				// In landscape the scroll content rect and the label both start at x 740, matching
				// the panel on the right of the screen.
				scrollPosition = GUI.BeginScrollView (GCInfo.Converter (new Rect (740f, 250f, 520f, 410f)), scrollPosition, GCInfo.Converter (new Rect (740f, 0f, 490f, panelHeight)));
				panelHeight = View.LabelAutoSize (new Rect (740f, 25f, 500f, 410f), "Server Responce : \n" + GCInfo.testScrMsg, textStyle);		
				GUI.EndScrollView ();
			}
			
		} else {
			// page2 is reached only from the portrait Next button and draws content only in
			// portrait.
			if (GCInfo.portraitMode) {
				View.Label (new Rect (50f, 50f, 400f, 50f), "GC Tally Test Page", new GUIStyle ());			
				View.Label (new Rect (450f, 50f, 300f, 50f), "GC PTS :" + GCUserDetails.GetInstance ().gcPoints, new GUIStyle ());
				View.Label (new Rect (40f, 200f, 200f, 50f), "Add a Power", textStyle);
				
				powerKey = View.TextAreaLabled (new Rect (40f, 240f, 300f, 50f), powerKey, "key", fields);
				powerVal = View.TextAreaLabled (new Rect (40f, 300f, 300f, 50f), powerVal, "value", fields);
				
				if (View.Button (new Rect (400f, 240f, 200f, 50f), "Add power", okBtn)) {
					Dictionary<string, string> details = new Dictionary<string, string> ();
					details.Add (powerKey, powerVal);
					GCManager.MakeCall (GCManager.APICall.SubmitDetail, details);
				}
				
				if (View.Button (new Rect (400f, 300f, 200f, 50f), "show power", okBtn)) {
					GCManager.MakeCall (GCManager.APICall.RetrieveDetails);
				}
				
				scrollPosition = GUI.BeginScrollView (GCInfo.Converter (new Rect (30f, 850f, 750f, 430f)), scrollPosition, GCInfo.Converter (new Rect (0f, 0f, 720f, panelHeight)));
				panelHeight = View.LabelAutoSize (new Rect (0f, 25f, 700f, 430f), "Server Responce : \n" + GCInfo.testScrMsg, textStyle);		
				GUI.EndScrollView ();
				
				// Back returns to page1; the field values stay as they were, since only pageNo
				// changes.
				if (View.Button (new Rect (GCInfo.MAX_WIDTH - 200f, 0f, 150f, 40f), "Back", okBtn)) {
					pageNo = Page.page1;
				}
			}
		}
	}
}
