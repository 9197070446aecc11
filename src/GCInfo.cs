/*
 * Holds shared static state for a set of GUI screens: the design-canvas size, GUI styles and
 * textures loaded from Resources, flags read and written elsewhere, and the link opened by the
 * notification. SetMaxValue picks an 800 by 1280 portrait or a 1280 by 800 landscape canvas, and
 * Start builds the styles and textures. Both must run before PopUp, Notification or the Converter
 * methods, since those read the canvas size and the styles. Each drawing method returns a code on
 * every call, which is 0 on the call where its close button was pressed. All layout values are in
 * design-canvas units and are passed on to GCGUIExt.
 */
using System;

public class GCInfo
{
	public enum TabToShow
	{
		Leader,
		Rewards,
	}

	#region constructor
	/// <summary>
	/// Private constructor, so no instances can be created from outside and the class is used only
	/// through its static members.
	/// </summary>
	private GCInfo ()
	{

	}
	#endregion

  /// <summary>
  /// Read once when the type is initialised, so these keep the screen size of that moment and do
  /// not follow later resolution or orientation changes.
  /// </summary>
  public static float TARGET_WIDTH = UnityEngine.Screen.width;
	public static float TARGET_HEIGHT = UnityEngine.Screen.height;
	
	/// <summary>
	/// Design-canvas size; both stay zero until SetMaxValue runs, so any conversion made before
	/// that divides by zero.
	/// </summary>
	public static float MAX_WIDTH;
	public static float MAX_HEIGHT;

  public static string _nextScene;
  public static bool _internetAvailable = true;
  public static string _dBugMsg = "hi";
  public static bool _isLoading = false;
  public static TabToShow leaderTab = TabToShow.Leader;
  //Skins/StyleSheets

  public static UnityEngine.GUIStyle _yesBtn;
  public static UnityEngine.GUIStyle _noBtn;
  public static UnityEngine.GUIStyle _text;
  public static UnityEngine.GUIStyle _termText;
  public static UnityEngine.GUIStyle _toggleText;
  public static UnityEngine.GUIStyle _quit;
  public static UnityEngine.GUIStyle textStyle;
  public static UnityEngine.Vector2 scrollPosition;

  //Textures
  public static UnityEngine.Texture2D _bG;
  public static UnityEngine.Texture2D _panel;
  public static UnityEngine.GUIStyle _notifStyle;
  public static UnityEngine.Texture2D _notifImage;
  public static UnityEngine.GUIStyle _cross;
  public static UnityEngine.Texture2D _termsImage;
  public static UnityEngine.Texture2D _popUp;
  private static float panelHeight = 0;

  //Limits
  public static int removeAds = 0;

  public static bool _isContestOn = false;
  public static bool _isLoggedInForContest = false;
  public static bool _isContestTimeLeft = false;
  public static bool _isUserClickedContest = false;
  public static bool _isLoggedInForProfile = false;
  public static bool _isUserClickedprofile = false;
  public static bool portraitMode = false;

    /// <summary>
    /// Top-left corner of the 400 by 400 landscape popup, centred by SetMaxValue.
    /// </summary>
    static private float _X = 0;
    static private float _Y = 0;

    /// <summary>
    /// Sets portraitMode from the screen shape, with a square screen counting as portrait, then
    /// builds the styles and loads the textures; Resources.Load with "as Texture2D" yields null for
    /// a missing asset.
    /// </summary>
    public static void Start()
    {

      if (UnityEngine.Screen.width > UnityEngine.Screen.height)
      {
        portraitMode = false;
      }
      else
      {
        portraitMode = true;
      }

      //Skins/StyleSheets
      _noBtn = new UnityEngine.GUIStyle();
      _noBtn.normal.background = UnityEngine.Resources.Load("Merchandise/No_on") as UnityEngine.Texture2D;
      _noBtn.active.background = UnityEngine.Resources.Load("Merchandise/No_off") as UnityEngine.Texture2D;
      _noBtn.hover.background = UnityEngine.Resources.Load("Merchandise/No_off") as UnityEngine.Texture2D;

      _quit = new UnityEngine.GUIStyle();
      _quit.normal.background = UnityEngine.Resources.Load("GcLogin/Register0_N") as UnityEngine.Texture2D;
      _quit.active.background = UnityEngine.Resources.Load("GcLogin/Register0_H") as UnityEngine.Texture2D;
      _quit.hover.background = UnityEngine.Resources.Load("GcLogin/Register0_H") as UnityEngine.Texture2D;

      _cross = new UnityEngine.GUIStyle();
      _cross.normal.background = UnityEngine.Resources.Load("GcLogin/cross") as UnityEngine.Texture2D;

      _text = new UnityEngine.GUIStyle();
      _text.alignment = UnityEngine.TextAnchor.MiddleCenter;
      _text.normal.textColor = UnityEngine.Color.black;
      _text.active.textColor = UnityEngine.Color.black;
      _text.padding.left = 5;
      _text.padding.right = 5;
      _text.wordWrap = true;


      _termText = new UnityEngine.GUIStyle();
      _termText.alignment = UnityEngine.TextAnchor.MiddleLeft;
      _termText.normal.textColor = UnityEngine.Color.red;
      _termText.padding.left = 5;
      _termText.padding.right = 5;
      _termText.wordWrap = true;

      _toggleText = new UnityEngine.GUIStyle();
      _toggleText.alignment = UnityEngine.TextAnchor.MiddleCenter;
      _toggleText.normal.textColor = UnityEngine.Color.white;
      _toggleText.onNormal.textColor = UnityEngine.Color.white;
      _toggleText.padding.left = 5;
      _toggleText.padding.right = 5;
      _toggleText.normal.background = UnityEngine.Resources.Load("toggleOff") as UnityEngine.Texture2D;
      _toggleText.onNormal.background = UnityEngine.Resources.Load("toggleOn") as UnityEngine.Texture2D;
      _toggleText.wordWrap = true;


      textStyle = new UnityEngine.GUIStyle();
      textStyle.alignment = UnityEngine.TextAnchor.UpperLeft;
      textStyle.normal.textColor = UnityEngine.Color.white;
      textStyle.wordWrap = true;

      _notifStyle = new UnityEngine.GUIStyle();

      _bG = UnityEngine.Resources.Load("black") as UnityEngine.Texture2D;
      _popUp = UnityEngine.Resources.Load("GcLogin/Login_bg") as UnityEngine.Texture2D;
      _panel = UnityEngine.Resources.Load("GcLogin/Notice_bg") as UnityEngine.Texture2D;
      _termsImage = UnityEngine.Resources.Load("GcLogin/Terms") as UnityEngine.Texture2D;
      
      // Creates a touch keyboard and hides it straight away, so customKeyboard is not null for
      // later use.
      customKeyboard = new UnityEngine.TouchScreenKeyboard(string.Empty, UnityEngine.TouchScreenKeyboardType.Default, false, false, false, false, " ");
      customKeyboard.active = false;

    }

    public static string testScrMsg;
    public static bool crossPromoShown;
    /// <summary>
    /// Draws a full-canvas backdrop, the popup frame, the text and a button, and returns 0 on the
    /// call where the button is pressed and 2 otherwise. Portrait uses fixed coordinates. Landscape
    /// uses _X and _Y from SetMaxValue, 440 and 200 on the 1280 by 800 canvas, with the 214-wide
    /// button centred at MAX_WIDTH / 2 - 107.
    /// </summary>
    public static int PopUp(string text)
    {
      GCGUIExt.DrawTexture(new UnityEngine.Rect(0, 0, MAX_WIDTH, MAX_HEIGHT), _bG);
      if (portraitMode)
      {
          GCGUIExt.DrawTexture(new UnityEngine.Rect(200, 440, 400, 400), _popUp);
          GCGUIExt.Label(new UnityEngine.Rect(200, 440, 400, 300), text, _text, 30);

        if (GCGUIExt.PopUpButton(new UnityEngine.Rect(MAX_WIDTH / 2 - 107, 720, 214, 69), " ", _quit))
        {
          return 0;
        }
      }
      else
      {
        
        GCGUIExt.DrawTexture(new UnityEngine.Rect(_X, _Y, 400, 400), _popUp);
        GCGUIExt.Label(new UnityEngine.Rect(_X, _Y, 400, 300), text, _text, 30);

        float x = _X + 76;
        float y = _Y + 310;
        // Button top sits 310 below the popup top, inside the 400-high frame.
        if (GCGUIExt.PopUpButton(new UnityEngine.Rect(MAX_WIDTH / 2 - 107, y, 214, 69), " ", _quit))
        {
          return 0;
        }
        
      }
      return 2;
    }

    /// <summary>
    /// Draws only while a GC page is open (currentPage is not None); it then returns 0 when the
    /// cross is pressed and 1 otherwise. GCManager.loading is cleared on every call that returns 1,
    /// including calls that draw nothing.
    /// </summary>
    public static int Notification()
    {
      if (GCManager.currentPage != GCManager.PageName.None)
      {
        GCGUIExt.DrawTexture(new UnityEngine.Rect(0, 0, MAX_WIDTH, MAX_HEIGHT), _bG);
          if (portraitMode)
          {
              GCGUIExt.Label(new UnityEngine.Rect(116, 400, 568, 50), "", _text);
              GCGUIExt.LabelSmall(new UnityEngine.Rect(150, 730, 500, 300), "", _text);
                    // The notification image is used as the background of a button covering the
                    // image; clicking it opens _notifyLink.
                    _notifStyle.normal.background = _notifImage;
                    float imgW = _notifImage.width;
                    float diff = 0;
                    // Width is capped at the canvas width and the image is centred. Example: a 600
                    // by 900 image on the 800 by 1280 canvas gets x = (800 - 600) / 2 = 100 and y
                    // = (1280 - 900) / 2 = 190.
                    if (imgW > MAX_WIDTH)
                    {
                        imgW = MAX_WIDTH;
                        diff = imgW - MAX_WIDTH;
                    }
                    UnityEngine.Rect dumArea = new UnityEngine.Rect((MAX_WIDTH - (imgW)) / 2, (MAX_HEIGHT - (_notifImage.height - diff)) / 2, imgW, _notifImage.height - diff);
                    if (GCGUIExt.Button(dumArea, "", _notifStyle))
                    {
                        UnityEngine.Application.OpenURL(_notifyLink);
                    }

                    // Close cross near the right edge of the 800-wide portrait canvas.
                    if (GCGUIExt.AspectButton(new UnityEngine.Rect(720, 26, 64, 64), " ", _cross, _cross.normal.background))
                    {
                        return 0;
                    }
          }
          else
          {
              GCGUIExt.Label(new UnityEngine.Rect(356, 100, 568, 50), "", _text);
              GCGUIExt.LabelSmall(new UnityEngine.Rect(390, 430, 500, 300), "", _text);
                  _notifStyle.normal.background = _notifImage;
                  float imgH = _notifImage.height;
                  float diff = 0;
                  // In landscape the height is capped at the canvas height instead, and the image
                  // is centred in the same way.
                  if (imgH > MAX_HEIGHT)
                  {
                      imgH = MAX_HEIGHT;
                      diff = imgH - MAX_HEIGHT;
                  }
                  UnityEngine.Rect dumArea = new UnityEngine.Rect((MAX_WIDTH - (_notifImage.width - diff)) / 2, (MAX_HEIGHT - imgH) / 2, _notifImage.width - diff, imgH);
                  if (GCGUIExt.Button(dumArea, "", _notifStyle))
                  {
                      UnityEngine.Application.OpenURL(_notifyLink);
                  }
                  // Close cross near the right edge of the 1280-wide landscape canvas.
                  if (GCGUIExt.AspectButton(new UnityEngine.Rect(1200, 26, 64, 64), " ", _cross, _cross.normal.background))
                  {
                      return 0;
                  }
          }
      }
      GCManager.loading = false;
      return 1;
    }

    /// <summary>
    /// Counterpart used when no GC page is open. The layout is the same, but clicking the image
    /// opens nothing and GCManager.loading is left unchanged; it returns 0 when the cross is
    /// pressed and 1 otherwise.
    /// </summary>
    public static int NotificationOutSideGC()
    {
      if (GCManager.currentPage == GCManager.PageName.None)
      {
        GCGUIExt.DrawTexture(new UnityEngine.Rect(0, 0, MAX_WIDTH, MAX_HEIGHT), _bG);
          if (portraitMode)
          {
              GCGUIExt.Label(new UnityEngine.Rect(116, 400, 568, 50), "", _text);
              GCGUIExt.LabelSmall(new UnityEngine.Rect(150, 730, 500, 300), "", _text);
                    _notifStyle.normal.background = _notifImage;
                    float imgW = _notifImage.width;
                    float diff = 0;
                    if (imgW > MAX_WIDTH)
                    {
                        imgW = MAX_WIDTH;
                        diff = imgW - MAX_WIDTH;
                    }
                    UnityEngine.Rect dumArea = new UnityEngine.Rect((MAX_WIDTH - (imgW)) / 2, (MAX_HEIGHT - (_notifImage.height - diff)) / 2, imgW, _notifImage.height - diff);
                    GCGUIExt.Button(dumArea, "", _notifStyle);

                    if (GCGUIExt.AspectButton(new UnityEngine.Rect(720, 26, 64, 64), " ", _cross, _cross.normal.background))
                    {
                        return 0;
                    }
          }
          else
          {
              GCGUIExt.Label(new UnityEngine.Rect(356, 100, 568, 50), "", _text);
              GCGUIExt.LabelSmall(new UnityEngine.Rect(390, 430, 500, 300), "", _text);
                  _notifStyle.normal.background = _notifImage;
                  float imgH = _notifImage.height;
                  float diff = 0;
                  if (imgH > MAX_HEIGHT)
                  {
                      imgH = MAX_HEIGHT;
                      diff = imgH - MAX_HEIGHT;
                  }
                  UnityEngine.Rect dumArea = new UnityEngine.Rect((MAX_WIDTH - (_notifImage.width - diff)) / 2, (MAX_HEIGHT - imgH) / 2, _notifImage.width - diff, imgH);
                  GCGUIExt.Button(dumArea, "", _notifStyle);
                  if (GCGUIExt.AspectButton(new UnityEngine.Rect(1200, 26, 64, 64), " ", _cross, _cross.normal.background))
                  {
                      return 0;
                  }
          }
      }
      return 1;
    }

    /// <summary>
    /// Maps a rectangle from design-canvas units to screen pixels, scaling each axis separately.
    /// Example: with a 1280 by 800 canvas and a 1920 by 1200 screen, x 640 becomes 640 / 1280 *
    /// 1920 = 960.
    /// </summary>
    public static UnityEngine.Rect Converter(UnityEngine.Rect drawRect)
    {
      return new UnityEngine.Rect((drawRect.x / MAX_WIDTH) * TARGET_WIDTH, (drawRect.y / MAX_HEIGHT) * TARGET_HEIGHT, (drawRect.width / MAX_WIDTH) * TARGET_WIDTH, (drawRect.height / MAX_HEIGHT) * TARGET_HEIGHT);
    }
    
    /// <summary>
    /// Applies the same vertical scaling to a single value, and the int cast truncates the result
    /// toward zero.
    /// </summary>
    public static int ConverterHeight(float point){
      return (int)((point / MAX_HEIGHT) * TARGET_HEIGHT);
    }
    
    /// <summary>
    /// Horizontal counterpart of ConverterHeight, truncated the same way.
    /// </summary>
    public static int ConverterWidth(float point){
      return (int)((point / MAX_WIDTH) * TARGET_WIDTH);
    }

    /// <summary>
    /// Chooses the design canvas by orientation, with a square screen counting as landscape here.
    /// It then centres the 400 by 400 popup: (1280 - 400) / 2 = 440 and (800 - 400) / 2 = 200 in
    /// landscape, or 200 and 440 in portrait.
    /// </summary>
    public static void SetMaxValue(){
      if(UnityEngine.Screen.width < UnityEngine.Screen.height){
        MAX_WIDTH = 800;
        MAX_HEIGHT = 1280;
      }else{
        MAX_WIDTH = 1280;
        MAX_HEIGHT =800;
      }
      _X = (MAX_WIDTH - 400) / 2;
      _Y = (MAX_HEIGHT - 400) / 2;
    }

    public static UnityEngine.TouchScreenKeyboard customKeyboard;
    /// <summary>
    /// URL opened by Notification when the notification image is clicked.
    /// </summary>
    public static string _notifyLink;
}
