/*
 * Drives an immediate-mode leaderboard screen that fetches daily, monthly and all-time score lists
 * and the player's rank from a web service, then draws them with slide-in panels. Start resets
 * state and starts a connectivity check. The first Update that sees the connected flag starts the
 * fetch coroutines, whose replies are parsed by readMessage into the three lists and by readRank
 * into the rank, score and name strings. OnGUI draws a popup while offline or not logged in,
 * otherwise the tab buttons, the stats row and a scroll list of cList, which Scroll also moves by
 * touch. Once isIntro turns false the panels slide out, scene objects are tweened back and this
 * object destroys itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Unity also runs Update and OnGUI for this component in edit mode, not only in play mode.
/// </summary>
[ExecuteInEditMode]
public class KochaDiyaanLeaderBoard : MonoBehaviour
{
	#region UnityEngineVariables
    /// <summary>
    /// Written both by Scroll (touch drag and fling) and by the value GUI.BeginScrollView returns
    /// in OnGUI.
    /// </summary>
    private Vector2 scrollPosition;
    public GUISkin skin;
	/// <summary>
	/// All Rects here are fractions of the screen, with x and y as the centre, as read by
	/// ConvertRectToScreenSpace. For the tab buttons only y, width and height are read; the Daily
	/// pair's x is just the slide-in target shared by every button.
	/// </summary>
	public Rect buttonFinalRect_Daily;
	public Rect buttonFinalTextRect_Daily;
	public Rect buttonFinalRect_Monthly;	
	public Rect buttonFinalTextRect_Monthly;
	public Rect buttonFinalRect_AllTime;	
	public Rect buttonFinalTextRect_AllTime;	
	public Rect buttonFacebookleaderboardsRect;
	public Rect facebookLeaderboardsTextRect;
	public Rect buttonFinalRect_Back;
	public Rect buttonFinalTextRect_Back;
	public Rect buttonRect_facebook;
	public Rect buttonRect_facebook_share;
	public Rect MainTitleRect;
	public Rect HeadShotTitle;
	public Rect RankTitleRect;
	public Rect NameTitleRect;
	public Rect ScoreTitleRect;
	public Rect statsHeadingRect;

	public GUIStyle facebookbuttonStyle;
	public GUIStyle facebookbuttonTextStyle;
	public GUIStyle itemsInList;
	public GUIStyle mainTitle;
	public GUIStyle HeadShotTitleStyle;

	public Rect scrollRect;
    public Rect scrollDimensions;
    
    /// <summary>
    /// Touch scrolling state: _Y is the last touch y measured from the top, diff is the pixel step
    /// applied to scrollPosition.y each frame, _speed is the fling speed in pixels per second, and
    /// acc is that speed turned into a per-frame step capped at 25.
    /// </summary>
    private float _Y;
    private float diff;
    private float _speed;
    private float acc;
    private bool _autoSlide;
    private Rect panelTemplate;
    
    private struct LBItem
    {
        public string itemName;
        public string itemScore;
        public string link;
        public Texture2D itemImage;
        public Rect itemPos;
		public bool locked;
    }
    /// <summary>
    /// cList is the list on screen and is set to refer to dailyList, monthlyList or allTime itself,
    /// so rows that arrive later in that list show up without reassigning it.
    /// </summary>
    private List<LBItem> itemList;
    private List<LBItem> cList;
    private List<LBItem> posList;

	#endregion
	#region local Variables
	/// <summary>
	/// readMessage keeps at most this many entries from each reply.
	/// </summary>
	private int _hCount = 15;
	private int _countRead;
	
	/// <summary>
	/// Row i of the list is drawn centred at y = 0.1 * i with height 0.1 of the screen height.
	/// </summary>
	private Rect ListItemBoxDimensions = new Rect(0,1.0f/10.0f,0.65f,1.0f/10.0f);

	/// <summary>
	/// Starting x positions, off screen, that OnGUI eases toward their targets while isIntro is set
	/// and back out afterwards.
	/// </summary>
	private float initialLeftXPosForLeftButtons = -0.1f;
	private float initialLeftXPosForLeftButtonText = -0.28f;
	private float initialleftXPoForMainTitle = -0.3f;
	private float initialRightXPoForScrollList = 3.0f;
	public Vector3 ListItemTextXPos =new Vector3(0.15f , 0.25f , 0.52f);
	/// <summary>
	/// Text of the player's stats row; "--" stands for no data.
	/// </summary>
	private string rank=string.Empty;
	private string score=string.Empty;
	private string name=string.Empty;
	private string DataTypeStatus=string.Empty;
	private float playerStatsRankRightXPos =2.0f;
	private float playerStatsNameRightXPos =2.0f;
	private float playerStatsSCoreRightXPos =2.0f;
	private float playerStatsStatsRightXPos =2.0f;
	private bool IsConnectedToInternet = true;

	
	/// <summary>
	/// Static and shared: RequestData and RequestJasonObject store the key of the member they are
	/// visiting in key, and later checks read it back, so its value carries across recursion
	/// levels.
	/// </summary>
	private static string jSonTxt;
	private static string key = string.Empty;
	private WWW Weekly_www;
	private WWW Monthly_www;
	private WWW AllTime_www;
	/// <summary>
	/// All three rank coroutines store their request here, so starting a new one replaces the
	/// reference held for an earlier one.
	/// </summary>
	private WWW rank1;
	string linkForAllTime = "http://leaderboard.example/board/leaderboard.php?app_token=YOUR_APP_TOKEN&showMax=30";	
	string linkForMonthly = "http://leaderboard.example/board/leaderboard.php?app_token=YOUR_APP_TOKEN&showMax=30&monthly=true";	
	string linkFordaily = "http://leaderboard.example/board/leaderboard.php?app_token=YOUR_APP_TOKEN&showMax=30&daily=true";	
	/// <summary>
	/// True while the screen slides in; Back, Escape, OK and LogIn set it false, which slides the
	/// panels out and leads to the object's destruction in OnGUI.
	/// </summary>
	bool isIntro=true;
	
	private List<LBItem> allTime = new List<LBItem>();
	private List<LBItem> dailyList= new List<LBItem>();
	private List<LBItem> monthlyList = new List<LBItem>();
	private List<LBItem> facebookList = new List<LBItem>();
	public Rect LeaderBoardDataTypeStatus;
	public GameObject coinsObj;
	#endregion
	#region Co-routinines are functions that runs concurrent with the Update() method

	/// <summary>
	/// Fetches the daily list into dailyList. Each list coroutine sets LoadingSpinner, but only
	/// readRank clears it.
	/// </summary>
	IEnumerator getWeekelyData() {
		Weekly_www = new WWW (linkFordaily);
		LoadingSpinner = true;
		yield return Weekly_www;
		readMessage(Weekly_www.text , dailyList);
	}
	
	IEnumerator getMonthlyData() {
		Monthly_www = new WWW(linkForMonthly);
		LoadingSpinner = true;
		yield return Monthly_www;
		
		readMessage(Monthly_www.text , monthlyList);	
	}
	IEnumerator getAllTimeData() {
		AllTime_www = new WWW(linkForAllTime);
		LoadingSpinner = true;
		yield return AllTime_www;
		
		readMessage(AllTime_www.text , allTime);	
	}
	
	/// <summary>
	/// Asks for the all-time rank of the player identified by GCManager.gc_token; the monthly and
	/// daily variants below add one query flag.
	/// </summary>
	IEnumerator getYourRank() {
		string temp="http://leaderboard.example/board/playerRank.php?app_token=YOUR_APP_TOKEN&fid=0&uid="+GCManager.gc_token;
		rank1 = new WWW(temp);
		LoadingSpinner = true;
		yield return rank1;
		readRank(rank1.text);
	}
	
	IEnumerator getYourMonthlyRank() {
		string temp="http://leaderboard.example/board/playerRank.php?app_token=YOUR_APP_TOKEN&fid=0&uid="+GCManager.gc_token+"&monthly=true";
		rank1 = new WWW(temp);
		LoadingSpinner = true;
		yield return rank1;
		readRank(rank1.text);
	}
	IEnumerator getYourDailyRank() {
		string temp="http://leaderboard.example/board/playerRank.php?app_token=YOUR_APP_TOKEN&fid=0&uid="+GCManager.gc_token+"&daily=true";
		rank1 = new WWW(temp);
		LoadingSpinner = true;
		yield return rank1;
		readRank(rank1.text);
	}
	
	string internetError;
	/// <summary>
	/// Start sets IsConnectedToInternet to true before this runs, so Update starts the fetches on
	/// its first frame; a failure here only later switches OnGUI to the no-connectivity popup.
	/// </summary>
	IEnumerator CheckInternetConnection()
	{
		WWW www=new WWW("http://leaderboard.example/board/servercheck.php");
		yield return www;
		
		if(www.isDone && (www.error == null))
		{
			internetError=www.text;
			IsConnectedToInternet=true;
		}
		else
		{
			IsConnectedToInternet=false;
			internetError=www.error;
		}
	}
	#endregion
	#region CommonPopUpBox

	/// <summary>
	/// Records which popup button was pressed ("None", "OK", "LogIn", "Continue"); PopUp acts on it
	/// on later calls while the popup fades out.
	/// </summary>
	string ButtonPressed="None";
	public Rect PopUpBox,PopUpText,PopUpBackButton;
	public GUIStyle PopUpGuiStyle,PopMessageGuiStyle,PopUpTextGuiStyle;
	public Rect PopUpBoxRect,PopUpMessageRect,PopUpContinueButton,PopUpBackButton2;
	/// <summary>
	/// The popup buttons register a press only while this alpha equals exactly 1.0.
	/// </summary>
	float PopUpMessageAlphaValue=0.0f;
	
	bool showPlayerLoggedInMessage;
	int loadingIndex=1;
	/// <summary>
	/// One-shot flag so Update starts the list and rank fetches only once.
	/// </summary>
	bool executeOperationIfConnectedToInternet=false; 
	float timerForMessage=3f;
	
	/// <summary>
	/// Called on every OnGUI pass while a popup is up. LogIn stores the IsNotLoggedIn pref, resets
	/// the main page and loads the GSlogin scene; Continue clears showPlayerLoggedInMessage and
	/// resets ButtonPressed so OnGUI returns to the board; OK only sets isIntro false, and
	/// ButtonPressed stays "OK".
	/// </summary>
	void PopUp(PopUpMessageType message)
	{
		if(ButtonPressed=="OK" || ButtonPressed=="LogIn" || ButtonPressed=="Continue")
		{
			ScorecardScreen.FadeOut(ref PopUpMessageAlphaValue,0.5f);
			if(ButtonPressed=="OK")
			{
				isIntro=false;
			}
			else if(ButtonPressed=="LogIn")
			{
				PlayerPrefs.SetInt("IsNotLoggedIn",1);
				isIntro=false;
				GCManager.GoToPage(GCManager.PageName.Main_Page);
				Application.LoadLevel("GSlogin");
			}
			else if(ButtonPressed=="Continue")
			{
				showPlayerLoggedInMessage=false;
				ButtonPressed="None";
			}
		}
		else
			ScorecardScreen.FadeIn(ref PopUpMessageAlphaValue,0.5f,false);
		GUI.Box(ConvertRectToScreenSpace(PopUpBoxRect),string.Empty,PopUpGuiStyle);
		GUI.Box(ConvertRectToScreenSpace(PopUpMessageRect),string.Empty,PopMessageGuiStyle);
		switch(message)
		{
		case PopUpMessageType.NoConnectivity:
			GUI.Label(ConvertRectToScreenSpace(PopUpText) , "Not Connected To Internet" , PopUpTextGuiStyle);
			if(GUI.Button(ConvertRectToScreenSpace(PopUpBackButton2) , "OK" ) && PopUpMessageAlphaValue==1.0f)
			{
				ButtonPressed="OK";
			}
			break;
		case PopUpMessageType.PlayerNotLoggedIn:
			GUI.Label(ConvertRectToScreenSpace(PopUpText) , "LogIn To Get Your Leaderboard Details" , PopUpTextGuiStyle);
			if(GUI.Button(ConvertRectToScreenSpace(PopUpBackButton) , "LogIn" ) && PopUpMessageAlphaValue==1.0f)
			{
				ButtonPressed="LogIn";
			}
			if(GUI.Button(ConvertRectToScreenSpace(PopUpContinueButton) , "Continue" )  && PopUpMessageAlphaValue==1.0f)
			{
				ButtonPressed="Continue";
			}
			break;
		default:
			break;
		}
		ScorecardScreen.ResetAlpha();
	}
	#endregion	
	#region Game Changer

	enum PopUpMessageType{NoConnectivity=1 , PlayerNotLoggedIn=2 ,None=3 }
	
	/// <summary>
	/// Copies name, score, image and link from each source item into a new LBItem and appends it to
	/// destList, which is not cleared first.
	/// </summary>
	void SetLeaderList(List<GCManager.GameChangerItem> refList, List<LBItem> destList)
	{
		for(int i =0;i<refList.Count;++i )
   		{
				if(i<refList.Count)
				{
				   LBItem as_item   = new LBItem();
				   as_item.itemName  = refList[i].itemName ;
				   as_item.itemScore = refList[i].itemScore;
				   as_item.itemImage = refList[i].itemImage;
				   as_item.link      = refList[i].link     ;
				   destList.Add(as_item);
				}
			}
		}
	#endregion
	#region Application

	/// <summary>
	/// Rescales fonts from the current width on every Update; at a width of 1280 skin styles get
	/// 0.025 * 1280 = 32, mainTitle 64, and the two 0.1/3 styles 42 after truncation.
	/// </summary>
	void GlobalFontSizeHandler()
	{
		foreach(GUIStyle g in skin)
		{
			g.fontSize = (int)(0.025f*Screen.width);
		}
		mainTitle.fontSize=(int)(0.05f*Screen.width);
		PopMessageGuiStyle.fontSize=mainTitle.fontSize;
		PopUpTextGuiStyle.fontSize=(int)(0.025f*Screen.width);
		facebookbuttonTextStyle.fontSize=(int)(0.1f/3f*Screen.width);
		HeadShotTitleStyle.fontSize=(int)(0.1f/3f*Screen.width);
		itemsInList.fontSize=(int)(0.025f*Screen.width);
	}
	
	/// <summary>
	/// coinsObj stays hidden while the board is up; OnGUI reactivates it on the way out.
	/// </summary>
	void Start ()
	{
        coinsObj.SetActive(false);
			itemList= new List<LBItem>();
			cList   = new List<LBItem>();
			posList = new List<LBItem>();
			scrollPosition=new Vector2();
			diff=0; 
			_speed=0;
			acc=0;
			_countRead=0;
			executeOperationIfConnectedToInternet = false;
			IsConnectedToInternet=true;
			timerForMessage  =3f;
			StartCoroutine("CheckInternetConnection");
			// A player who is not logged in first sees the login popup, which OnGUI shows ahead of
			// the board.
			if (GCUserDetails.GetInstance().isLoggedIn==false)
				showPlayerLoggedInMessage=true;
	}
	
	public void Update ()
	{
		// Runs once, on the first frame the connected flag is true; without login readRank("")
		// fills the stats row with "--".
		if (executeOperationIfConnectedToInternet == false && IsConnectedToInternet == true) {
			StartCoroutine ("getWeekelyData");
			StartCoroutine ("getMonthlyData");
			StartCoroutine ("getAllTimeData");

			
			if (GCUserDetails.GetInstance().isLoggedIn == true) {
				StartCoroutine ("getYourDailyRank");
			} else {
				readRank (string.Empty);
			}

			// The daily list is shown first; it fills in place as its reply is parsed.
			cList=dailyList;
			DataTypeStatus="Daily";
			executeOperationIfConnectedToInternet = true;
		} 
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			isIntro=false;
			mainMenuNew.m_ActiveScreen = CurrentScreen.eCS_MainMenu;
		}
		
		GlobalFontSizeHandler();

		Scroll ();
	}
	#endregion
	#region Scrolling Code

	/// <summary>
	/// Fling decay: a release at diff = 12 px with deltaTime 0.02 gives _speed 600; the next frame
	/// acc = 600 / (0.02 * 100) = 300, capped to 25, so diff becomes 25 with the sign it had, and
	/// _speed drops to 480. When _speed falls below 1 it is decayed once more in the same frame and
	/// the slide stops if it is still below 1.
	/// </summary>
	void Scroll()
	{
		if(_autoSlide)
		{
			// A deltaTime of zero (timeScale at 0) is answered by restoring timeScale to 1.
			if(Time.deltaTime == 0)
				Time.timeScale = 1.0f;
			
			acc = _speed / (Time.deltaTime * 100);
			
			if(acc > 25)
				acc = 25;
			
			_speed *= 0.8f;
			
			if(diff < 0)
				diff = -acc;
			else
				diff = acc;
			
			
			if(_speed < 1)
			{ 
				acc = _speed / (Time.deltaTime * 100);
				
				if(acc > 25)
					acc = 25;
				
				_speed *= 0.8f;
				
				if(diff < 0)
					diff = -acc;
				else
					diff = acc;
				
				
				if(_speed < 1)
				{
					_autoSlide = false;
					_speed = 0;
					diff =0 ;
				}
			}
		}					
		// The touch area follows the scroll list's current animated x, so it moves with the
		// slide-in.
		Rect temp = new Rect(initialRightXPoForScrollList,scrollRect.y, scrollRect.width, scrollRect.height);
		panelTemplate=ConvertRectToScreenSpace(temp);
		foreach(Touch t in Input.touches)
		{	
			if(panelTemplate.Contains(t.position))
			{
				if(t.phase == TouchPhase.Began)
				{
					_autoSlide = false;
					// Touch y is flipped to count from the top, and a new touch stops any fling in
					// progress.
					_Y = Screen.height - t.position.y;
				}
				
				
				if(t.phase == TouchPhase.Moved)
				{
					diff =  Screen.height - t.position.y - _Y;
					_Y = Screen.height - t.position.y;
				}
				else
				if(t.phase == TouchPhase.Stationary)
				{
					diff = 0;
				}
				else
				if(t.phase == TouchPhase.Ended)
				{
					// The release speed comes from the last frame's step alone; a zero result ends
					// without a fling.
					_speed = Mathf.Abs(diff) / Time.deltaTime;
					if((int)_speed != 0)
					{
						_autoSlide = true;
					}
					else
						diff = 0;
				}
			}
		}
		
		// This runs every frame. diff is cleared while a finger rests without moving and when the
		// slide stops.
		scrollPosition.y -= diff;
		
	}
	#endregion				
	#region JSon Function
	/// <summary>
	/// Returns the value of the first direct member named refKey when obj is a JSON object, and
	/// null otherwise or for any other type.
	/// </summary>
	GCJSONObjects RequestJasonObject(GCJSONObjects obj , string refKey)
	{
		if(obj.type == GCJSONObjects.Type.OBJECT)
		{
			for(int i = 0; i < obj.list.Count; i++)
			{	
				key = obj.keys[i];
				GCJSONObjects j = obj.list[i];
				
				if(key == refKey)
				{
					return j;
				}
				
			}		
		}
		return null;
	}

	/// <summary>
	/// Walks the tree depth first and returns the value as text, or the string "null". For
	/// {"RANK":5,"SCORE":120} and "SCORE": the first member sets key "RANK" and its number does not
	/// match; the second sets key "SCORE", its number returns "120" and the object branch returns
	/// that.
	/// </summary>
	string RequestData(GCJSONObjects obj , string refKey)
	{
		string temp="null";
		switch(obj.type)
		{	
		case GCJSONObjects.Type.OBJECT:
			for(int i = 0; i < obj.list.Count; i++)
			{	
				key = obj.keys[i];
				GCJSONObjects j = obj.list[i];
				temp=RequestData( j , refKey );			
				
				if(key == refKey)
				{
						return temp;					
				}
			}
			break;
		// For arrays only the last element's result is kept, and it is returned if key still
		// equals refKey after the loop.
		case GCJSONObjects.Type.ARRAY:
			foreach(GCJSONObjects j in obj.list)
			{
				temp = RequestData( j , refKey );
			}
			break;
		case GCJSONObjects.Type.STRING:
			jSonTxt = obj.str;
			temp=jSonTxt;
			if(key == refKey)
			{
					Debug.Log("Requested text:" + jSonTxt);
					return temp;					
			}
			break;
		case GCJSONObjects.Type.NUMBER:
			jSonTxt = Convert.ToString(obj.n);
			temp=jSonTxt;
			if(key == refKey)
			{
					Debug.Log("requested numb:" + jSonTxt);
					return temp;
					
			}						
			break;
		case GCJSONObjects.Type.BOOL:
			temp=obj.b.ToString();
			if(key == refKey)
			{
					Debug.Log( obj.b);
					return temp;
					
			}	
			break;
		case GCJSONObjects.Type.NULL:
			Debug.Log("Requested NULL");
			break;
		}
		if(key == refKey)
		{
				return temp;
				
		}	
		
		return "null";
	}
	#endregion	

	#region External Data Extraction and Filing

	/// <summary>
	/// Clearing LoadingSpinner hides the loading box drawn at the end of OnGUI. An empty reply sets
	/// rank, score and name to "--".
	/// </summary>
	void readRank(string msg)
	{
		LoadingSpinner=false;
		if(msg != string.Empty)
		{
			GCJSONObjects allObj  = new GCJSONObjects(msg);	
			rank = RequestData( allObj , "RANK" );
			score = RequestData( allObj , "SCORE" );
			name = GCUserDetails.GetInstance().GetName();
			Debug.Log(rank);
			Debug.Log(score);
			Debug.Log (name);

			// A rank of "-1" shows as "--" for both rank and score.
			if(rank.Equals("-1"))
			{
				rank="--";
				score="--";
			}
		}
		else
		{
			rank="--";
			score="--";
			name="--";
		}
	}
	
	/// <summary>
	/// Reads the top-level "high_scores" array and appends one row per entry from its gs_login and
	/// score members; a missing member yields "null". With 30 entries 15 rows are added, with 8
	/// entries 8 rows. Rows are appended, never replaced.
	/// </summary>
	void readMessage(string msg, List<LBItem> list)
	{
		GCJSONObjects allObj = new GCJSONObjects(msg);	

        allObj = RequestJasonObject(allObj , "high_scores");

		if(allObj != null && allObj.type == GCJSONObjects.Type.ARRAY )
		{
			if(allObj.list.Count > _hCount)
				_countRead = _hCount;
			else
				_countRead = allObj.list.Count;
			for(int i = 0 ; i < _countRead ; i++)
			{
				GCJSONObjects objE = allObj.list[i];
				string s = RequestData(objE , "gs_login");
				string s1 = RequestData(objE , "score");

				LBItem g;
				g = new LBItem();

				g.itemName = s;
				g.itemScore = s1;
				list.Add(g);
			}
		}
	}

	#endregion

	#region GUI Funcs
	
	/// <summary>
	/// Turns a centre-based fractional rect into a top-left pixel rect; on 800x600, (0.5, 0.5, 0.5,
	/// 0.1) gives (200, 270, 400, 60).
	/// </summary>
	public Rect ConvertRectToScreenSpace(float x , float y , float width , float height)
	{
		float _x , _y , _width , _height;
		
		_x = x * Screen.width;
		_y = y * Screen.height;
		_width =width * Screen.width;
		_height = height * Screen.height;
		
		return new Rect(_x-_width/2 ,_y-_height/2 ,_width , _height);
	}

	
	public Rect ConvertRectToScreenSpace(Rect rect)
	{
		float _x , _y , _width , _height;
		
		_x = rect.x * Screen.width;
		_y = rect.y * Screen.height;
		_width =rect.width * Screen.width;
		_height = rect.height * Screen.height;
			
		return new Rect(_x-_width/2 ,_y-_height/2 ,_width , _height);
	}
	/// <summary>
	/// Unity can call OnGUI several times per frame, so each Lerp below moves 8% or 10% of the
	/// remaining gap per call; the list x goes from 3.0 to 3.0 + 0.1 * (0.68 - 3.0) = 2.768 on the
	/// first call.
	/// </summary>
	private void OnGUI()
    {
		if (!QuitApplication.CanShowQuitScreen)
        {
			GUI.skin = skin;
			
			if(isIntro)
			{
				initialLeftXPosForLeftButtons=Mathf.Lerp(initialLeftXPosForLeftButtons , buttonFinalRect_Daily.x, 0.08f);
				// The text x is eased from the button's current x rather than from its own
				// previous value, so it trails the button.
				initialLeftXPosForLeftButtonText=Mathf.Lerp(initialLeftXPosForLeftButtons , buttonFinalTextRect_Daily.x, 0.08f);
				initialleftXPoForMainTitle=Mathf.Lerp(initialleftXPoForMainTitle , 0.24f , 0.1f);
				initialRightXPoForScrollList=Mathf.Lerp(initialRightXPoForScrollList , 0.68f , 0.1f);
				playerStatsRankRightXPos=Mathf.Lerp(playerStatsRankRightXPos , 0.71f , 0.1f);
				playerStatsNameRightXPos=Mathf.Lerp(playerStatsNameRightXPos , 0.89f , 0.1f);
				playerStatsSCoreRightXPos=Mathf.Lerp(playerStatsSCoreRightXPos , 1.2f , 0.1f);
				playerStatsStatsRightXPos=Mathf.Lerp(playerStatsStatsRightXPos , 0.68f , 0.1f);
			}
			else
			{
				initialLeftXPosForLeftButtons=Mathf.Lerp(initialLeftXPosForLeftButtons, -0.1f, 0.08f);
				initialleftXPoForMainTitle=Mathf.Lerp(initialleftXPoForMainTitle , -0.2f , 0.1f);
				initialRightXPoForScrollList=Mathf.Lerp(initialRightXPoForScrollList , 2f , 0.1f);
				playerStatsRankRightXPos=Mathf.Lerp(playerStatsRankRightXPos , 2f , 0.1f);
				playerStatsNameRightXPos=Mathf.Lerp(playerStatsNameRightXPos , 2f , 0.1f);
				playerStatsSCoreRightXPos=Mathf.Lerp(playerStatsSCoreRightXPos , 2f , 0.1f);
				playerStatsStatsRightXPos=Mathf.Lerp(playerStatsStatsRightXPos , 2f , 0.1f);

				// The stats x eases from about 0.71 toward 2, so it passes 1.9 some calls after
				// the slide-out starts; the scene is then restored by name and this object
				// destroyed.
				if(playerStatsRankRightXPos<1.9f)
				{
					coinsObj.SetActive(true);
					Camera.main.transform.position=new Vector3(0f,0f,-100f);
					iTween.MoveTo(GameObject.Find("Title") , new Vector3(8.4f , GameObject.Find("Title").transform.position.y , GameObject.Find("Title").transform.position.z) , 1f);
                    iTween.MoveTo(GameObject.Find("TotalCoinsIcon"), new Vector3(-14.82935f, 8.87138f, 0f), 1f);
                    iTween.MoveTo(GameObject.Find("mapScaler"), new Vector3(-16.5087f,10.86f,138.5142f), 1f);
                    iTween.MoveTo(GameObject.Find("buttonContainer"), new Vector3(-1.02f , 0f, 0f) , 1.3f);
                    iTween.MoveTo(GameObject.Find("TotalCoinsIcon"), new Vector3(-14.82935f, 8.87138f, 0f), 1f);
                    iTween.MoveTo(GameObject.Find("OptionsContainer"), new Vector3(-70, 3.59f, -24.41279f), 1f);
                    Destroy(gameObject);
				}
			}

			// Connectivity loss wins over the login prompt, and the board is drawn only when
			// neither applies.
			if(!IsConnectedToInternet)
			{	
				PopUp(PopUpMessageType.NoConnectivity);	
			}
			else if(showPlayerLoggedInMessage && IsConnectedToInternet)
			{
				PopUp(PopUpMessageType.PlayerNotLoggedIn);
			}	
			else
			{
				LeftButtonDraw();
				GUI.Label(ConvertRectToScreenSpace(initialleftXPoForMainTitle , MainTitleRect.y , MainTitleRect.width , MainTitleRect.height ),"LEADERBOARDS", mainTitle);
				GUI.Button(ConvertRectToScreenSpace(initialRightXPoForScrollList , HeadShotTitle.y , HeadShotTitle.width , HeadShotTitle.height),"HeadShots", HeadShotTitleStyle);
				
	 			GUI.Box(ConvertRectToScreenSpace(playerStatsStatsRightXPos , statsHeadingRect.y , statsHeadingRect.width , statsHeadingRect.height ),string.Empty);
				GUI.Label(ConvertRectToScreenSpace(playerStatsRankRightXPos , RankTitleRect.y , RankTitleRect.width , RankTitleRect.height ),rank);
				GUI.Label(ConvertRectToScreenSpace( playerStatsNameRightXPos , NameTitleRect.y , NameTitleRect.width , NameTitleRect.height) , name);
				GUI.Label(ConvertRectToScreenSpace( playerStatsSCoreRightXPos , ScoreTitleRect.y , ScoreTitleRect.width , ScoreTitleRect.height) , score);
	 			
				if (cList != null)
				{
					Rect scrollViewEnclosement= new Rect(initialRightXPoForScrollList , scrollRect.y,scrollRect.width,scrollRect.height);
					// The content is 0.1 per row plus 0.1 high, and y is set so its top edge lands
					// at -0.05, matching row 0's top; with 15 rows height is 1.6 and y is 0.75.
					scrollDimensions.height = 0.1f * cList.Count + 0.1f;
					scrollDimensions.y = (scrollDimensions.height/2.0f)-0.05f;
					scrollPosition = GUI.BeginScrollView (ConvertRectToScreenSpace(scrollViewEnclosement), scrollPosition, 	ConvertRectToScreenSpace(scrollDimensions));
					for (int i = 0; i < cList.Count; ++i)
					{
						GUI.Button(ConvertRectToScreenSpace(new Rect(0,ListItemBoxDimensions.y*i,ListItemBoxDimensions.width,ListItemBoxDimensions.height)), string.Empty, itemsInList);
						int number=i+1;
						// The rank shown is the row position plus one, not a value from the reply.
						GUI.Label(ConvertRectToScreenSpace(new Rect(0.1f,0.1f*i,0.7f,0.1f)),number.ToString());
						GUI.Label(ConvertRectToScreenSpace(new Rect(0.2f,0.1f*i,0.7f,0.1f)),cList[i].itemName);
						GUI.Label(ConvertRectToScreenSpace(new Rect(0.51f,0.1f*i,0.7f,0.1f)),cList[i].itemScore);	
					}
				}
				GUI.EndScrollView();
			}
		}

		// loadingIndex steps 1, 10, ... 100000, then wraps to 1, and every digit becomes a dot, so
		// the text cycles through one to six dots, one step per OnGUI call.
		if(LoadingSpinner==true)
		{
				loadingIndex=loadingIndex*10;
				if(loadingIndex>100000)
					loadingIndex=1;
				string loadingText=loadingIndex.ToString();
				loadingText = loadingText.Replace('0' , '.');
				loadingText = loadingText.Replace('1' , '.');
				GUI.Box(ConvertRectToScreenSpace(new Rect(0.45f , 0.5f , 0.5f , 0.1f)),string.Empty , PopUpGuiStyle);
				GUI.Label(ConvertRectToScreenSpace(new Rect(0.5f , 0.5f , 0.5f , 0.1f)),"Please Wait, Loading Data"+loadingText);
		}
    }
	string[] fb_FriendScores,fb_FriendNames;
	/// <summary>
	/// Each tab acts only when pressed while off: it shows that list if it already has rows,
	/// requests that period's rank even without login, and sets the flags so only it is on. Tabs
	/// and Back do nothing while offline.
	/// </summary>
	void LeftButtonDraw()
	{
		if(GUI.Toggle(ConvertRectToScreenSpace(initialLeftXPosForLeftButtons , buttonFinalRect_Daily.y , buttonFinalRect_Daily.width , buttonFinalRect_Daily.height) , Toggle_Daily , string.Empty ) && IsConnectedToInternet)
		{
			if(Toggle_Daily==false)
			{
				if(dailyList.Count>0)
					cList=dailyList;
				StartCoroutine("getYourDailyRank");
			  DataTypeStatus="Daily";
				}
				Toggle_Daily=true;
				Toggle_Monthly = false;
				Toggle_AllTime=false;
				Toggle_FaceBook=false;
		}
		
		GUI.Label(ConvertRectToScreenSpace(initialLeftXPosForLeftButtonText , buttonFinalTextRect_Daily.y , buttonFinalTextRect_Daily.width , buttonFinalTextRect_Daily.height) , "Daily");
	
		if(GUI.Toggle(ConvertRectToScreenSpace(initialLeftXPosForLeftButtons , buttonFinalRect_Monthly.y , buttonFinalRect_Monthly.width , buttonFinalRect_Monthly.height) , Toggle_Monthly , string.Empty) && IsConnectedToInternet)
		{
			
			if(Toggle_Monthly==false)
			{
				if(monthlyList.Count>0)
					cList=monthlyList;
				StartCoroutine("getYourMonthlyRank");
            	DataTypeStatus="Monthly";
			}
			Toggle_Monthly = true;
			Toggle_Daily = false;
			Toggle_AllTime=false;
			Toggle_FaceBook=false;
		}
		GUI.Label(ConvertRectToScreenSpace(initialLeftXPosForLeftButtonText , buttonFinalTextRect_Monthly.y , buttonFinalTextRect_Monthly.width , buttonFinalTextRect_Monthly.height) , "Monthly");
		if(GUI.Toggle(ConvertRectToScreenSpace(initialLeftXPosForLeftButtons , buttonFinalRect_AllTime.y , buttonFinalRect_AllTime.width , buttonFinalRect_AllTime.height) ,Toggle_AllTime , string.Empty ) && IsConnectedToInternet)
		{
			if(Toggle_AllTime==false)
			{
				if(allTime.Count>0)
					cList=allTime;
				StartCoroutine("getYourRank");
                DataTypeStatus="AllTime";
			}
			Toggle_Daily = false;
			Toggle_Monthly = false;
			Toggle_FaceBook=false;
			Toggle_AllTime=true;
	  	}
		GUI.Label(ConvertRectToScreenSpace(initialLeftXPosForLeftButtonText , buttonFinalTextRect_AllTime.y , buttonFinalTextRect_AllTime.width , buttonFinalTextRect_AllTime.height) , "AllTime");
		
		// Back leaves the board the same way Escape does in Update.
		if(GUI.Button(ConvertRectToScreenSpace(initialLeftXPosForLeftButtons , buttonFinalRect_Back.y , buttonFinalRect_Back.width , buttonFinalRect_Back.height) , string.Empty )&& IsConnectedToInternet)
		{
			isIntro=false;
			mainMenuNew.m_ActiveScreen = CurrentScreen.eCS_MainMenu;
		}
		GUI.Label(ConvertRectToScreenSpace(initialLeftXPosForLeftButtonText , buttonFinalTextRect_Back.y , buttonFinalTextRect_Back.width , buttonFinalTextRect_Back.height) , "Back");
		
		if(GUI.Button(ScorecardScreen.ConvertSpecialRectToScreenSpace(new Rect(initialLeftXPosForLeftButtons , buttonRect_facebook.y , buttonRect_facebook.width , buttonRect_facebook.height)) , string.Empty , facebookbuttonStyle)&& IsConnectedToInternet)
		{
            externalIntergrations.facebookShareDialog("bit.ly/1en5h9q", "I am climbing the Leaderboards in Kochadaiiyaan - Reign of Arrows. Download the game now and compete for the top spot in the Leaderboards to earn special prizes." , string.Empty , string.Empty, "http://apkleecher.com/icon/Kochadaiiyaan_Reign_of_Arrows_0.5.png");
		}
		GUI.Label(ConvertRectToScreenSpace(initialLeftXPosForLeftButtons , buttonRect_facebook_share.y , buttonRect_facebook_share.width , buttonRect_facebook_share.height) , "Share" , facebookbuttonTextStyle);
}
	/// <summary>
	/// All start false, so the first press of any tab, Daily included, counts as a change and
	/// requests the rank again.
	/// </summary>
	bool Toggle_Daily=false,Toggle_Monthly=false, Toggle_AllTime=false, Toggle_FaceBook=false, DisableGlobalLeaderboards=false;
	bool LoadingSpinner=false;
	#endregion
}
