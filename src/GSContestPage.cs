/*
 * Draws a fixed 1024 by 768 contest screen with a background, a pop-up panel and three image
 * buttons for email login, Facebook login and skip. Start loads every texture and style and sets
 * the button rects, so it must run before Draw. In Draw, pressing email or Facebook does nothing,
 * and skip only writes a debug log.
 */
using UnityEngine;
using View = GCGUIExt;

public class GSContestPage : ScriptableObject
{
    private Rect loginBtnRect;
    private Rect fbLoginBtnRect; 
    private Rect skipRect;
    
    private Texture2D bgImage;
    private Texture2D popUpBg;
    private GUIStyle emailLoginButton;
    private GUIStyle fbLoginButton;
    private GUIStyle skipBtn;
    
    // Use this for initialization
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

        // The email and Facebook buttons share x and size, with Facebook 118 units higher, at 267
        // against 385.
        loginBtnRect = new Rect(339f, 385f, 346f, 79f);
        fbLoginBtnRect = new Rect(339f, 267f, 346f, 79f);
        skipRect = new Rect(648f, 642f, 194f, 79f);
    }
    
    public void Update ()
    {
        
    }
    
    public void Draw ()
    {
        // The order matters: the background goes first, then the pop-up panel over it, then the
        // buttons over both.
        GCGUIExt.DrawTexture(new Rect(0f,0f,1024f, 768f), bgImage);
		GCGUIExt.DrawTexture(new Rect(130f,5f,764f, 757f), popUpBg);
        
        // The single-space label leaves the style textures as the button's only visible content.
        if( GCGUIExt.Button(loginBtnRect," ", emailLoginButton) )
        {
        }
        
        if( GCGUIExt.Button(fbLoginBtnRect," ", fbLoginButton) )
        {
            
        }
        
        if( GCGUIExt.Button(skipRect," ", skipBtn) )
        {
			Debug.Log("inside skip btn click");
            
        }
    }
}
