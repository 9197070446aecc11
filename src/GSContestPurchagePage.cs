/*
 * Uses the same layout and assets as the contest page, but its buttons act. Start loads textures,
 * styles and rects and clears GCManager.loading, so it must run before Draw. Email opens the login
 * page only when no user name is stored, Facebook only logs, and skip opens the terms page.
 */
using System.Text;
using UnityEngine;
using View = GCGUIExt;

/// <summary>
/// A plain class, not a ScriptableObject, so its Start, Update and Draw run only when they are
/// called directly.
/// </summary>
public class GSContestPurchagePage {
	private Rect loginBtnRect;
	private Rect fbLoginBtnRect; 
	private Rect skipRect;

	private Texture2D bgImage;
	private Texture2D popUpBg;
	private GUIStyle emailLoginButton;
	private GUIStyle fbLoginButton;
	private GUIStyle skipBtn;

	public void Start ()
	{
		bgImage = Resources.Load("KCDN/BG") as Texture2D;
		popUpBg = Resources.Load("KCDN/pop up_bg") as Texture2D;
		
		fbLoginButton = new GUIStyle ();
		fbLoginButton.normal.background = Resources.Load ("KCDN/facebook-_button_N") as Texture2D;
		fbLoginButton.active.background = Resources.Load ("KCDN/facebook-_button_H") as Texture2D;
		fbLoginButton.hover.background = Resources.Load ("KCDN/facebook-_button_H") as Texture2D;
		
		emailLoginButton = new GUIStyle ();
		emailLoginButton.normal.background = Resources.Load ("KCDN/emailbutton_N") as Texture2D;
		emailLoginButton.active.background = Resources.Load ("KCDN/emailbutton_H") as Texture2D;
		emailLoginButton.hover.background = Resources.Load ("KCDN/emailbutton_H") as Texture2D;
		
		skipBtn = new GUIStyle ();
		skipBtn.normal.background = Resources.Load ("KCDN/small-button_N") as Texture2D;
		skipBtn.active.background = Resources.Load ("KCDN/small-button_H") as Texture2D;
		skipBtn.hover.background = Resources.Load ("KCDN/small-button_H") as Texture2D;

		loginBtnRect = new Rect(339f, 385f, 346f, 79f);
		fbLoginBtnRect = new Rect(339f, 267f, 346f, 79f);
		skipRect = new Rect(648f, 642f, 194f, 79f);

		GCManager.loading = false;
	}

	public void Update ()
	{
	}

	public void Draw ()
	{
		GCGUIExt.DrawTexture(new Rect(0f,0f,1024f, 768f), bgImage);
		GCGUIExt.DrawTexture(new Rect(130f,5f,764f, 757f), popUpBg);

		if( GCGUIExt.Button(loginBtnRect," ", emailLoginButton) )
		{
			// PlayerPrefs.GetString returns an empty string for a missing key, so both a missing
			// and an empty name open the login page; otherwise the press does nothing.
			if(PlayerPrefs.GetString("User_Name") == string.Empty){
				GCManager.GoToPage( GCManager.PageName.Login_Page);}
		}

		if( GCGUIExt.Button(fbLoginBtnRect," ", fbLoginButton) )
		{
			Debug.Log("inside fb btn click");
		}

		if( GCGUIExt.Button(skipRect," ", skipBtn) )
		{
			// Skip always goes to GSContestTC_Page, whether or not a user is stored.
			GCManager.GoToPage( GCManager.PageName.GSContestTC_Page);
		}
    }
}
