using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

/// <summary>
/// Almost all state is static so page classes and other scripts can read flags such as loading,
/// errorPopup and the item lists without holding a reference to this component.
/// </summary>
public class GCManager : MonoBehaviour {
    public string FB_APP_ID;
    /// <summary>
    /// Filled from Facebook login data and sent as the fbid and auth query values by
    /// UserFBLoginCall.
    /// </summary>
    public static string _fbtoken=string.Empty;
      public static string _fbid=string.Empty;

      public static string _playerNameFb;
	  public static string _emailFb;
   /// <summary>
   /// Base address for most request URLs; several coroutines below build full literal addresses
   /// instead of using it.
   /// </summary>
   private static string mainUrl="https://203.0.113.10/GSCommonBoardDev/";
	public string app_token=string.Empty;
	public string app_key=string.Empty;
 	/// <summary>
 	/// Setting this to false, as CheckInternet does, makes the next Update start CheckConnection,
 	/// which sets it back to true at once.
 	/// </summary>
 	public static bool internetCheckDone=true;
	/// <summary>
	/// Text shown by the error popup; OnGUI also inspects it after dismissal, matching
	/// "Successfully Registered" exactly and the substring "showing this page".
	/// </summary>
	public static string errorMsg= " ";

	/// <summary>
	/// Session user id: read from saved user details in Start, replaced by the "UID" field of login
	/// and registration responses, and sent as uid in user-specific requests.
	/// </summary>
	public static string gc_token;
	public static string gc_points;
	private static string key=string.Empty;
	public static string termsText;
 	/// <summary>
 	/// These keep the literal "NULL" until getNameFB or requestFB fills them.
 	/// </summary>
 	public static string FbStatus="NULL";
	public static string FbAccessToken="NULL" ;
	public static string FbID="NULL";
	public static string PlayerName="NULL";
	public static string PlayerEmail="NULL";


	/// <summary>
	/// GoToPage writes both page fields; SwapScreen reads PrevPage to know which page instance to
	/// destroy and currentPage to know which one to create.
	/// </summary>
	public static PageName currentPage;
    public static PageName PrevPage;

	/// <summary>
	/// Page instances are created and destroyed by SwapScreen; the one matching currentPage
	/// receives Update and Draw each frame.
	/// </summary>
	private GCLoginPage _loginPage;
	private GCListOfGames _listPage;
	private GCMerchandisePage _suggestionPage;
	private GCLeaderBoard _leaderPage;
	private GCMainPage _mainPage;
	private GCTestScreen _testPage;
	private TempMainMenu _tempMainMenu;

	private GSContestTCPage _contestTCPage;
	private GCContestLeaderBoard _contestLeaderPage;
	private GSProfile _gsProfile;

	public static Texture2D catImage ;

	public static Texture2D logo;

	private Texture2D _loadBg;
	private Texture2D _loadIcon;
	private Texture2D gcIcon;
	/// <summary>
	/// Raised by GoToPage and cleared by SwapScreen, so each navigation swaps pages once on the
	/// following Update.
	/// </summary>
	public static bool swap;
	/// <summary>
	/// While true, OnGUI skips drawing the page and covers the screen with the black texture and
	/// the rotating load icon.
	/// </summary>
	public static bool loading;
	private GCImage _loading;
	/// <summary>
	/// logoRect centres a 645 by 242 box; rotateRect places the load icon 300 units below the
	/// logo's top edge.
	/// </summary>
	private Rect logoRect;
	private Rect rotateRect;
	/// <summary>
	/// Endpoint addresses built once in Start from app_key and app_token.
	/// </summary>
	private string _rewardURL;
	private string _hiScoreURLAll;
	private string _hiScoreRangeURLW;
	private string _hiScoreRangeURLM;
	private string _listURL;

	private string _notifURL;

	/// <summary>
	/// Positional arguments for the pending call: LoginUser reads name and password, RegisterUser
	/// reads email, name, password and confirmation, ResetPassword reads the email.
	/// </summary>
	private static string[] callParams ;
	/// <summary>
	/// Form data for SubmitDetail, stored by the dictionary overload of MakeCall and read when
	/// Update starts SubmitUserDetail.
	/// </summary>
	private static Dictionary<string, string> submitParams;

	/// <summary>
	/// Selects which item list Update hands to loadImage; None means no image download is being
	/// polled.
	/// </summary>
	public enum LoadImageCall{
		NotifiImage,
		GameListImages,
		LeaderAllTimeImages,
		LeaderWeeklyImages,
		LeaderMonthlyImages,
		RewardListImages,
		None
	}

	/// <summary>
	/// NextScene is not a page: GoToPage turns it into None after starting the scene load.
	/// </summary>
	public enum PageName{
		Main_Page,
		Login_Page,
		ListOfGames_Page,
		SuggestedItem_Page,
		LeaderBoard_Page,
		TestSample_Page,
		NextScene,
		GSContestTC_Page,
		GSContestLeader,
		TempMainMenu,
		GSProfile,
		None
	}
		/// <summary>
		/// Each value except None has a matching case in Update that starts one coroutine; None
		/// means nothing is pending.
		/// </summary>
		public enum APICall{
			None,
			TallyPoints,
			Score,
			GetUserDetail,
			GetAgreement,
			RewardList,
			LeaderAllTime,
			LeaderWeekly,
			LeaderMonthly,
			LoginUser,
			RegisterUser,
			ResetPassword,
			ShowNotification,
			ShowGameList,
			AddCurrency,
			SpendCurrency,
			SubmitDetail,
			RetrieveDetails,
			IsContestOn,
			IsContestTimeExpired,
			ScoreForContest,
			AddContestTime,
			LoginFBUser,
			GSPoints,
			ContestLeaderBoard,
			GetContestRank1,
			GetContestRank2,
			GetGSRank1,
			GetGSRank2
		}
	
		/// <summary>
		/// The call Update starts every frame; each coroutine resets it through
		/// MakeCall(APICall.None) before its first yield, otherwise the same request would start
		/// again on every frame.
		/// </summary>
		private static APICall _callType;
		/// <summary>
		/// A struct, so code that changes an item must write the copy back into its list, as
		/// loadImage does; wwwCalled marks a started image download and locked marks an item whose
		/// image is final.
		/// </summary>
		public struct GameChangerItem{
		public string itemName;
		public string itemScore;
		public Texture2D itemImage;
		public Rect itemPos;
		public bool locked;
		public bool wwwCalled;
		public string link;
		public string imageURL;
	}

/// <summary>
/// Set by list-producing coroutines once their list and wwwList are ready, and reset to None by
/// loadImage when every image is locked.
/// </summary>
private static LoadImageCall _imageCallType;


	public static List<GameChangerItem> rewardList;
	public static List<GameChangerItem> weeklyList;
	public static List<GameChangerItem> monthlyList;
	public static List<GameChangerItem> alltimeList;
	public static List<GameChangerItem> gameList;
	public static List<GameChangerItem> notifyImage;
	/// <summary>
	/// Parallel to the list being loaded: loadImage stores the download for item i at index i, so
	/// producers size it to the list's count before setting _imageCallType.
	/// </summary>
	public static WWW[] wwwList;
	
	/// <summary>
	/// Readiness flags raised by the request coroutines and loadImage so pages can tell a request
	/// finished.
	/// </summary>
	public static bool leaderBoardReady;
	public static bool errorPopup=false;
	public static bool loginAPIDone;
	public static bool registerAPIDone;
	public static bool resetAPIDone;
	public static bool showNotification;
	private WWW s_versionCheck;
	private bool s_versionCheckDone=false;
	private WWW notificationCheck;
	public static bool notificationCheckDone;
    private string errMsg = string.Empty;
	private bool needToUpdate;
	public static bool listOfGamesDone;
	public static bool internetPopUp;
	public static bool loadingInternet;
	/// <summary>
	/// Counts CheckConnection runs; a failure on the first run gets a milder message than later
	/// ones.
	/// </summary>
	private int internetClicker;
	/// <summary>
	/// Set in Start when the saved session key is not "null", "0" or empty.
	/// </summary>
	public static bool singleSignOn;
	private int VERSION_NO = 3;
	/// <summary>
	/// Grows by one each Update and drives the rotation of the load icon.
	/// </summary>
	public static float angle;

	/// <summary>
	/// Sent by SetGSPoints as time and money and zeroed after a successful send.
	/// </summary>
	public static float totalTime=0;
	public static float totalPurchages=0;

	/// <summary>
	/// Server-check result text or a fallback message; a value containing "OK" marks the network as
	/// available.
	/// </summary>
	private static string internetError;
	/// <summary>
	/// Copied into GCInfo._nextScene in Start; GoToPage(PageName.NextScene) loads it through the
	/// "loading" level.
	/// </summary>
	public string nextScene=string.Empty;

	private int loadimagedimension = 68;

	private string _gcLogo= "http://cdn.publisher.example/games/icons/GCicon.png";

/// <summary>
/// Stack of pending calls without duplicates: MakeCall pushes a new call on top and
/// MakeCall(APICall.None) removes the last entry and re-arms the one below it.
/// </summary>
static List<APICall> apiList;
	private static string jSonTxt;

	private static GCManager instance;
	private bool fbInitCompleted;
  
	public GCManager()
	{

	}

	/// <summary>
	/// Constructs a fresh object with new when instance is null; Awake and Start never assign
	/// instance, so the component living in the scene is not the object returned here.
	/// </summary>
	public static GCManager GetInstance()
	{
		if(instance == null)
		{
			instance = new GCManager();
		}
		return instance;
	}
    /// <summary>
    /// Awake.
    /// </summary>
    private void Awake()
    {
        // Keeps this object and its page instances alive across scene loads; saved user data is
        // loaded here so Start can read the session key.
        DontDestroyOnLoad(this.gameObject);
        GCUserDetails.GetInstance().RetriveData();
    }

    /// <summary>
    /// Start this instance.
    /// </summary>
	void Start () {
		if(app_token == string.Empty)
		{
			app_token = string.Empty;
		} 
		if(app_key == string.Empty)
		{
			app_key = string.Empty;
		}
		// GCInfo is started and sized before the rectangles below, which use GCInfo.MAX_WIDTH and
		// MAX_HEIGHT.
		GCInfo.Start();
		currentPage=PageName.None;
		PrevPage=PageName.None;
		_imageCallType= LoadImageCall.None;
		GCInfo.SetMaxValue();
		_loadBg=Resources.Load("black") as Texture2D;
		_loadIcon =Resources.Load("loadImage") as Texture2D;
		_loading = ScriptableObject.CreateInstance("GCImage") as GCImage;
		gcIcon = Resources.Load("GcLogin/GC_icon") as Texture2D;
		// With MAX_WIDTH 1280 and MAX_HEIGHT 720, logoRect is (317.5, 118, 645, 242) and
		// rotateRect is (606, 418, 68, 68).
		logoRect = new Rect((GCInfo.MAX_WIDTH-645f)/2,GCInfo.MAX_HEIGHT/2-242f,645f,242f); 
		rotateRect = new Rect((GCInfo.MAX_WIDTH-loadimagedimension)/2,logoRect.y+300f,loadimagedimension,loadimagedimension); 

            if (Screen.width > Screen.height)
            {
                _loading.Init(_loadIcon, new Rect(0, 0, loadimagedimension, loadimagedimension), false);
            }
            else
            {
                _loading.Init(_loadIcon, new Rect(0, 0, loadimagedimension, loadimagedimension), false);
            }

		// Forces a square draw size using the draw width for both sides.
		_loading.SetSize(_loading.GetDrawRect().width , _loading.GetDrawRect().width, true);
		// The URLs capture app_key and app_token as they are now, so both must be set in the
		// Inspector before Start runs.
		_rewardURL = mainUrl+"/games/"+app_key+"/rewards?app_token="+app_token;
		_hiScoreURLAll = mainUrl+"/games/" + app_key + "/high_scores?app_token="+app_token;
		_hiScoreRangeURLW = mainUrl+"leaderboard.php?app_token=";
		_hiScoreRangeURLM = mainUrl+"/games/" + app_key + "/high_scores?days=1&app_token="+app_token;
		_listURL = mainUrl+"gamesList.php";
		// The lists, apiList and submitParams are created here, so MakeCall, which uses apiList,
		// must not run before Start.
		rewardList = new List<GameChangerItem>();
		monthlyList = new List<GameChangerItem>();
		weeklyList = new List<GameChangerItem>();
		alltimeList = new List<GameChangerItem>();
		gameList = new List<GameChangerItem>();
		notifyImage = new List<GameChangerItem>();
		apiList = new List<APICall>();
		submitParams=new Dictionary<string, string>();
		gc_token= GCUserDetails.GetInstance().GetSessionKey();
		
		 if(!gc_token.Equals("null")&& !gc_token.Equals("0") && !gc_token.Equals(string.Empty)){
    		singleSignOn = true;
      	}
		// Both calls are pushed onto apiList; IsContestTimeExpired ends on top and sets _callType,
		// so it runs first and its pop re-arms IsContestOn. Each push also requests a connection
		// check, and nothing starts until that check marks the network available.
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			MakeCall(APICall.IsContestOn);
			MakeCall(APICall.IsContestTimeExpired);
		}
		// Reset to empty here and replaced with parsed values by GetPowerUpData.
		GCUserDetails.GetInstance().inAppDetails=new Dictionary<string, string>();
		  print(Application.persistentDataPath);
		GCInfo._nextScene = nextScene;
	}
	
public void GetVersionNumber(){
}
	 
	private void InitSuccess() {
       fbInitCompleted = true;
	}

	/// <summary>
	/// Assigns the merchandise background only when the download finished without error at full
	/// progress.
	/// </summary>
	private IEnumerator LoadMerImage() {
		WWW www = new WWW("http://203.0.113.10/GSCommonBoardDev/images/New_MerchandisesLand.png");
		yield return www;
		if (www.isDone && www.error == null && www.progress == 1) {
			GCMerchandisePage.bgImage = www.texture;
		}
	}


	public static PageName GetCurrentPage(){
		return currentPage;
		}

	/// <summary>
	/// Per frame: advance the load icon, start a pending connection check, apply a pending page
	/// swap, update the active page, poll image downloads, then start the pending request.
	/// </summary>
	void Update () {
		angle ++;
		_loading.SetRotationAngle(angle);
		if(!internetCheckDone) {
			StartCoroutine(CheckConnection());
		}
		SwapScreen();
		// Page logic pauses while an error popup is open or while the internet popup is waiting on
		// a check.
		if(currentPage!= PageName.None && !errorPopup && !(internetPopUp && loadingInternet))
		{
			switch(currentPage)
			{
			case PageName.LeaderBoard_Page:
				_leaderPage.Update();
				break;
			case PageName.Login_Page:
				_loginPage.Update();
				break;
			case PageName.Main_Page:
				_mainPage.Update();
				break;
			case PageName.TestSample_Page:
				_testPage.Update();
				break;
			case PageName.ListOfGames_Page:
				_listPage.Update();
				break;
			case PageName.SuggestedItem_Page:
				_suggestionPage.Update();
				break;
			case PageName.TempMainMenu:
				_tempMainMenu.Update();
				break;
			case PageName.GSContestTC_Page:
				_contestTCPage.Update();
				break;
			case PageName.GSContestLeader:
				_contestLeaderPage.Update();
				break;
			case PageName.GSProfile:
				_gsProfile.Update();
				break;
			}
		}

		// Each list is polled until loadImage reports all its images locked; the leaderboard cases
		// also drop the loading overlay then, except the weekly one, which leaves loading as it
		// is.
		if(_imageCallType != LoadImageCall.None && !errorPopup)
		{
			if(!(internetPopUp && loadingInternet)){
			switch(_imageCallType)
			{
			case LoadImageCall.GameListImages:
				listOfGamesDone = loadImage(gameList);
			break;
			case LoadImageCall.LeaderAllTimeImages:
				leaderBoardReady = loadImage(alltimeList);
				loading = !leaderBoardReady;
				break;
			case LoadImageCall.LeaderMonthlyImages:
				leaderBoardReady = loadImage(monthlyList);
				loading = !leaderBoardReady;
				break;
			case LoadImageCall.LeaderWeeklyImages:
				leaderBoardReady = loadImage(weeklyList);
				break;
			case LoadImageCall.NotifiImage:
				showNotification = loadImage(notifyImage);
				break;
			case LoadImageCall.RewardListImages:
				leaderBoardReady = loadImage(rewardList);
				loading = !leaderBoardReady;
				break;
			}
			}
		}
		
		// While offline the pending _callType is kept, and it starts once a connection check sets
		// GCInfo._internetAvailable.
		if(GCInfo._internetAvailable){
			switch(_callType)
			{
			case APICall.Score:
	       		StartCoroutine(UpdateScore());
	       		break;
	     		case APICall.ScoreForContest:
	       		StartCoroutine(UpdateScoreForContest());
				break;
				case APICall.TallyPoints:
				StartCoroutine(TallyPoints());
	       		break;
			case APICall.GetAgreement:
				StartCoroutine(TermsAgreement());
				break;
			case APICall.RewardList:
				StartCoroutine(RewardCall());
				break;
			case APICall.LeaderAllTime:

				StartCoroutine(LeaderAllTimeCall());
				break;
			case APICall.LeaderMonthly:
				StartCoroutine(LeaderMonthCall());
				break;
			case APICall.LeaderWeekly:
				StartCoroutine(LeaderWeekCall());
				break;
		 	case APICall.GetUserDetail:
				StartCoroutine(UserDetailCall());
				break;
			case APICall.LoginUser:
				// These cases index callParams, which the params overload of MakeCall sets for
				// these three calls.
				StartCoroutine(UserLoginCall(callParams[0],callParams[1]));
				break;
				case APICall.LoginFBUser:
				StartCoroutine(UserFBLoginCall());
				Debug.Log("facebook:");
				break;
			case APICall.RegisterUser:
				StartCoroutine(UserRegisterCall(callParams[0],callParams[1],callParams[2],callParams[3]));
				break; 
			case APICall.ResetPassword:
				StartCoroutine(PasswordResetCall(callParams[0]));
				break;
			case APICall.ShowNotification:
				StartCoroutine(Notification());
				break;
			case APICall.ShowGameList:
				StartCoroutine(GetGameList());
				break;
			case APICall.AddCurrency:
				StartCoroutine(AddCurrency());
				break;
				case APICall.AddContestTime:
				StartCoroutine(AddContestTime());
				break;
			case APICall.SpendCurrency:
				StartCoroutine(SpendCurrency());
				break;
			case APICall.SubmitDetail:
				StartCoroutine(SubmitUserDetail(submitParams));
				break;
			case APICall.IsContestOn:
				StartCoroutine(IsContestOn());
				break;
				case APICall.IsContestTimeExpired:
				StartCoroutine(IsContestTimeExpired());
				break;
				case APICall.GSPoints:
				StartCoroutine(SetGSPoints());
				break;
				case APICall.ContestLeaderBoard:
				StartCoroutine(LeaderContestCall());
				break;
				case APICall.GetContestRank1:
				StartCoroutine(getYourContestRank());
				break;
				case APICall.GetContestRank2:
				StartCoroutine(getYourContestRankForLevel());
				break;
				case APICall.GetGSRank1:
				StartCoroutine(getYourGSRank());
				break;
				case APICall.GetGSRank2:
				StartCoroutine(getYourGSRankForLevel());
				break;
			  case APICall.RetrieveDetails:
			  StartCoroutine(ReadUserDetail());
			  break;
			}

		}

	}

	/// <summary>
	/// Clears the overlay when fetching Facebook profile data fails.
	/// </summary>
	void getNameFailed(object val)
	{
		
		loading=false;
	}
	/// <summary>
	/// When offline, shows the network-required popup instead of starting a Facebook login.
	/// </summary>
	public static  void FBLoginDo()
	{
		if(GCInfo._internetAvailable)
		{
			string[] permissions = new string[] {"publish_stream", "email"};
		}
		else
		{
			errorMsg = "Network is needed for showing this page";
			errorPopup = true;
		}
	}


	/// <summary>
	/// Expects a dictionary with "id", "name" and "email" entries, copies them into both sets of
	/// Facebook fields, shows the overlay and queues the backend Facebook login.
	/// </summary>
	void getNameFB(object val)
	{
		
		FbStatus="Getting Fb Data";
        var fb_graph = (IDictionary)val;
        FbID = fb_graph["id"].ToString();
        PlayerName = fb_graph["name"].ToString();
        PlayerEmail = fb_graph["email"].ToString();
        _fbid = fb_graph["id"].ToString();
        _playerNameFb = fb_graph["name"].ToString();
        _emailFb = fb_graph["email"].ToString();
		loading=true;
		MakeCall(APICall.LoginFBUser);
	}
	/// <summary>
	/// Records the Facebook token as the access token and shows the overlay.
	/// </summary>
	void requestFB()
	{
		FbStatus="SuccessFully Logged In";
		loading =true;
	 	FbAccessToken= _fbtoken;
		var query = new Dictionary<string, string>();
	}
	
	/// <summary>
	/// Persists user details when the application exits.
	/// </summary>
	void OnApplicationQuit()
	{
		GCUserDetails.GetInstance().SaveUserData();
	}

	/// <summary>
	/// Runs once per navigation: destroys the page for PrevPage, then creates and starts the page
	/// for currentPage; a swap to None clears the overlay instead.
	/// </summary>
	private void SwapScreen()
	{
		if(swap)
		{
			switch(PrevPage)
			{
			case PageName.LeaderBoard_Page:
				Destroy(_leaderPage);
				_leaderPage=null;
				break;
			case PageName.Login_Page:
				Destroy(_loginPage);
				_loginPage=null;
				break;
			case PageName.ListOfGames_Page:
				 Destroy(_listPage);
				_listPage=null;
				break;
			case PageName.SuggestedItem_Page:
				 Destroy(_suggestionPage);
				_suggestionPage=null;
				break;
			case PageName.Main_Page:
				Destroy(_mainPage);
				_mainPage=null;
				break;
			case PageName.TestSample_Page:
				Destroy(_testPage);
				_testPage=null;
			break;
			case PageName.TempMainMenu:
				Destroy(_tempMainMenu);
				_tempMainMenu=null;
			break;
			case PageName.GSContestTC_Page:
				Destroy(_contestTCPage);
				_contestTCPage=null;
			break;
			case PageName.GSContestLeader:
				Destroy(_contestLeaderPage);
				_contestLeaderPage=null;
			break;
			case PageName.GSProfile:
				Destroy(_gsProfile);
				_gsProfile=null;
			break;
			}

			switch(currentPage)
			{
			case PageName.LeaderBoard_Page :
				_leaderPage = ScriptableObject.CreateInstance("GCLeaderBoard") as GCLeaderBoard;
				_leaderPage.Start();
				break;
			case PageName.Login_Page :
				_loginPage = ScriptableObject.CreateInstance("GCLoginPage") as GCLoginPage;
				_loginPage.Start();
				break;
			case PageName.Main_Page :
				_mainPage = ScriptableObject.CreateInstance("GCMainPage") as GCMainPage;
				_mainPage.Start();
				break;
			case PageName.TestSample_Page :
				_testPage = ScriptableObject.CreateInstance("GCTestScreen") as GCTestScreen;
				_testPage.Start();
				break;
			case PageName.ListOfGames_Page :
				_listPage = ScriptableObject.CreateInstance("GCListOfGames") as GCListOfGames;
				_listPage.Start();
				break;
			case PageName.SuggestedItem_Page :
				_suggestionPage = ScriptableObject.CreateInstance("GCMerchandisePage") as GCMerchandisePage;
				_suggestionPage.Start();
				break;
			case PageName.TempMainMenu:
				_tempMainMenu = ScriptableObject.CreateInstance("TempMainMenu") as TempMainMenu;
				_tempMainMenu.Start();
				break;
			case PageName.GSContestTC_Page:
				_contestTCPage = ScriptableObject.CreateInstance("GSContestTCPage") as GSContestTCPage;
				_contestTCPage.Start();
				break;
			case PageName.GSContestLeader:
				_contestLeaderPage = ScriptableObject.CreateInstance("GCContestLeaderBoard") as GCContestLeaderBoard;
				_contestLeaderPage.Start();
				break;
			case PageName.GSProfile:
				_gsProfile = ScriptableObject.CreateInstance("GSProfile") as GSProfile;
				_gsProfile.Start();
				break;
			case PageName.None:
				loading =false;
				break;
			}
			swap =false;
		}
	}

	/// <summary>
	/// Draw order decides layering: the active page, the cross-promotion notification, the loading
	/// overlay, the error popup, then the internet popup on top.
	/// </summary>
	void OnGUI(){
		// The page is hidden while loading so a page created by SwapScreen isn't drawn until the
		// overlay is cleared.
		if(currentPage != PageName.None && !loading ){
			if(!errorPopup &&!(internetPopUp && loadingInternet)) {
			switch(currentPage)	
			{
			case PageName.LeaderBoard_Page:
				_leaderPage.Draw();
				break;
			case PageName.Login_Page:
				_loginPage.Draw();
				break;
			case PageName.ListOfGames_Page:
				_listPage.Draw();
			break;
			case PageName.SuggestedItem_Page:
				_suggestionPage.Draw();
			break;
			case PageName.Main_Page:
				_mainPage.Draw();
				break;
			case PageName.TestSample_Page:
				_testPage.Draw();
			break;
			case PageName.TempMainMenu:
				_tempMainMenu.Draw();
			break;
			case PageName.GSContestTC_Page:
				_contestTCPage.Draw();
				break;
			case PageName.GSContestLeader:
				_contestLeaderPage.Draw();
				break;
			case PageName.GSProfile:
				_gsProfile.Draw();
				break;
			case PageName.None:
				break;
			}
			}
		}

		if(showNotification && currentPage != PageName.TestSample_Page)
		{
		   // A result of 0 is treated as the notification being closed, which leaves for the next
		   // scene and marks cross-promotion as shown.
		   int notificationResult = GCInfo.Notification();
			if(notificationResult == 0)
			{
				GoToPage(PageName.NextScene);
				showNotification = false;
				GCInfo.crossPromoShown = true;
			}
		}
		if(loading || loadingInternet){
			GCGUIExt.DrawTexture (new Rect (0, 0, GCInfo.MAX_WIDTH, GCInfo.MAX_HEIGHT), _loadBg);
			GCGUIExt.RotatingTexture(rotateRect,_loadIcon,angle);
		}
		
		if(errorPopup){
			// A result of 0 is treated as dismissal: the popup and overlays close, a registration
			// success moves on to the games list or the contest terms page, and a network-required
			// message triggers a new connection check.
			int result= GCInfo.PopUp(errorMsg);
			if(result == 0)
			{
			errorPopup = false;
			loading = false;
				loadingInternet =false;
				if (errorMsg == "Successfully Registered") {
				if (!GCInfo._isUserClickedContest) {
							GoToPage(PageName.ListOfGames_Page);
						}
						else
						{
							GoToPage(PageName.GSContestTC_Page);
						}
				}
				if (errorMsg.Contains("showing this page")) {
					CheckInternet();
				}
		loading = false;
			}
		}
		
		if(internetPopUp == true){
			// Starts at 2 so that while the network-required message is current the internet popup
			// isn't drawn and the dismissal branch can't run.
			int result=2;
			if(!errorMsg.Contains("showing this page"))
			{
				result = GCInfo.PopUp(internetError);
			}
			// On dismissal the manager returns to no page if the games list already loaded,
			// otherwise to the main page.
			if(result == 0 && !GCUserDetails.GetInstance().skipLogin){
					internetPopUp = false;
					loadingInternet = false;
				loading = false;
				if(listOfGamesDone || GCUserDetails.GetInstance().skipLogin){
					GoToPage(PageName.None);
				}
				else{
					GoToPage(PageName.Main_Page);
				}


				loading = false;
			}
			// With login skipped or no page shown, the internet popup is dropped without needing a
			// dismissal.
			if(GCUserDetails.GetInstance().skipLogin || currentPage == PageName.None) internetPopUp=false;

		}
	}

	/// <summary>
	/// Every target except None requests a connection check, whose result applies on later frames,
	/// so the offline test below uses the last known state.
	/// </summary>
	public static void GoToPage(PageName p){
		Debug.Log("going page:*******" + p.ToString());
		if (p != PageName.None) {
						CheckInternet ();
				}

		// Leaving the GUI: the next scene name is saved under "goTo", unused assets are unloaded,
		// the "loading" level is loaded, and p becomes None so the rest of the method records no
		// current page.
		if(p==PageName.NextScene)
		{
			p = PageName.None;
			PlayerPrefs.SetString("goTo",GCInfo._nextScene);
			PlayerPrefs.Save();
			Resources.UnloadUnusedAssets();
			loadingControl.levelToLoadName = GCInfo._nextScene;
            Application.LoadLevel("loading");
		
		}
		// Offline, only the merchandise page, the main page and None are allowed; any other target
		// shows the network-required popup and leaves the current page unchanged.
		if(!GCInfo._internetAvailable)
		{
			 

			if(p == PageName.SuggestedItem_Page)
			{
				PrevPage = currentPage;
				currentPage = p;
				swap = true;
				loading = true;
			}
			else if(p != PageName.SuggestedItem_Page && p != PageName.NextScene && p != PageName.None && p != PageName.Main_Page)
			{
				errorMsg = "Network is needed for showing this page";
				errorPopup = true;
			}
			else{
				PrevPage = currentPage;
				currentPage = p;
				swap = true;
				loading = true;
			}
		}
		else
		{
			// Online, every target is accepted and the overlay stays up until the new page or a
			// response clears it.
			PrevPage = currentPage;
            currentPage = p;
            swap = true;
			loading = true;
		}
	}


    //Call APIs
	IEnumerator SetGSPoints()
	{
		MakeCall(APICall.None);
		WWW www = new WWW(mainUrl+"gspoints.php?app_token="+app_token+"&uid="+gc_token+"&value="+GCUserDetails.GetInstance().GetScore()+"&time="+totalTime+"&money="+totalPurchages);
		yield return www;
		if(www.isDone && www.error == null)
		{
			Debug.Log(www.text);
			GCInfo.testScrMsg = www.text;
			totalTime=0;
			totalPurchages=0;
		}
		else
		{
			errorMsg = www.error.ToString();
			errorPopup = true;
			Debug.Log(www.error);
		}
		totalTime=0;
	}

	/// <summary>
	/// Pops the pending call without sending a request.
	/// </summary>
	IEnumerator UpdateScore()
	{
		MakeCall(APICall.None);
		yield return null;


	}


	/// <summary>
	/// Overload taking a day count; Update starts the parameterless overload below, which sends
	/// five days.
	/// </summary>
	IEnumerator AddContestTime(string noOfDays)
	{
		MakeCall(APICall.None);
		WWW www = new WWW(mainUrl+"userPaymentStore.php?app_token="+app_token+"&uid="+gc_token+"&days="+noOfDays);
		yield return www;
		if(www.isDone && www.error == null)
		{
			Debug.Log(www.text);
			GCInfo.testScrMsg = www.text;
			// A successful store means the user now has contest time left.
			GCInfo._isContestTimeLeft = true;
		}
		else
		{
			errorMsg = www.error.ToString();
			errorPopup = true;
			Debug.Log(www.error);
		}

	}
	IEnumerator AddContestTime()
	{
		MakeCall(APICall.None);
		WWW www = new WWW(mainUrl+"userPaymentStore.php?app_token="+app_token+"&uid="+gc_token+"&days=" + 5);
		yield return www;
		if(www.isDone && www.error == null)
		{
			Debug.Log(www.text);
			GCInfo.testScrMsg = www.text;
			GCInfo._isContestTimeLeft = true;
		}
		else
		{
			errorMsg = www.error.ToString();
			errorPopup = true;
			Debug.Log(www.error);
		}
	}
	
	IEnumerator UpdateScoreForContest()
	{
		MakeCall(APICall.None);
		yield return null;
	}
	
	/// <summary>
	/// Posts the locally held currency, then stores the server's "total" and resets the local
	/// pending amount.
	/// </summary>
	IEnumerator AddCurrency()
	{
		MakeCall(APICall.None);
		WWWForm form = new WWWForm();

		form.AddField("currency", GCUserDetails.GetInstance().GetGameCurrency().ToString());

		WWW www = new WWW(mainUrl+"/games/"+ app_key +"/users/" + gc_token +"/add_currency?app_token=" + app_token,form);
		yield return www;
		if(www.isDone && www.error == null)
		{
			GCJSONObjects jsonObj = new GCJSONObjects(www.text);
			GCUserDetails.GetInstance().SetCurrency(Convert.ToInt32(RequestData(jsonObj,"total")));
			GCUserDetails.GetInstance().ResetCurrency();
			Debug.Log(www.text);
			GCInfo.testScrMsg = www.text;
		}
		else
		{
			errorMsg = www.error.ToString();
			errorPopup = true;
			Debug.Log(www.error);
		}
	}

	/// <summary>
	/// Same flow as AddCurrency but for spent currency, storing the returned "total" as the spent
	/// amount.
	/// </summary>
	IEnumerator SpendCurrency()
	{
		MakeCall(APICall.None);
		WWWForm form = new WWWForm();
		
		form.AddField("currency", GCUserDetails.GetInstance().GetCurrencySpent().ToString());

		WWW www = new WWW(mainUrl+"/games/"+ app_key +"/users/" + gc_token +"/spend_currency?app_token=" + app_token,form);
		yield return www;
		if(www.isDone && www.error == null)
		{
			GCJSONObjects jsonObj = new GCJSONObjects(www.text);
			GCUserDetails.GetInstance().SetCurrencySpent(Convert.ToInt32(RequestData(jsonObj,"total")));
			GCUserDetails.GetInstance().ResetSpentCurrency();
			Debug.Log(www.text);
			GCInfo.testScrMsg = www.text;
		}
		else
		{
			errorMsg = www.error.ToString();
			errorPopup = true;
			Debug.Log(www.error);
		}
	}

	/// <summary>
	/// On success, CurrencySpender(0) pushes SpendCurrency when online and logged in, then
	/// GetUserDetails pushes RetrieveDetails on top, so the stored details are read first and the
	/// spend call runs after it pops.
	/// </summary>
	IEnumerator UserDetailCall()
	{
		MakeCall(APICall.None);
		WWW www = new WWW(mainUrl+"/games/"+ app_key +"/users/" + gc_token +"/?app_token=" + app_token);
		yield return www;
		if(www.isDone && www.error == null)
		{
		CurrencySpender(0);

			GetUserDetails(www.text);
		}
		else
		{
			errorMsg ="User detail could not be retrived. \n Please Restart Game.";
			errorPopup=true;
			Debug.Log(www.error);
		}
	}

	/// <summary>
	/// Copies points, id, login and avatar from a login or registration response into
	/// GCUserDetails, replaces gc_token with the returned "UID", and queues RetrieveDetails.
	/// </summary>
	public void GetUserDetails(string jsonText){
		GCJSONObjects jsonObj = new GCJSONObjects(jsonText);
		GCUserDetails.GetInstance().gcPoints = RequestData(jsonObj,"GS_POINTS");
		gc_token = RequestData(jsonObj,"UID");
		GCUserDetails.GetInstance().SetSessionKey(gc_token);
		GCUserDetails.GetInstance().userMailId = RequestData(jsonObj,"GS_LOGIN");
		GCUserDetails.GetInstance().SetName(RequestData(jsonObj,"NAME"));
		GCUserDetails.GetInstance().SetGCLoginName(RequestData(jsonObj,"GS_LOGIN"));
		GCUserDetails.GetInstance().userAvtar = RequestData(jsonObj,"AVATAR");
		MakeCall(APICall.RetrieveDetails);
	}

	/// <summary>
	/// Same as GetUserDetails, except the name and email come from the Facebook data instead of the
	/// response.
	/// </summary>
	public void GetUserDetailsFB(string jsonText){
		GCJSONObjects jsonObj = new GCJSONObjects(jsonText);
		GCUserDetails.GetInstance().gcPoints = RequestData(jsonObj,"GS_POINTS");
		gc_token = RequestData(jsonObj,"UID");
		GCUserDetails.GetInstance().SetSessionKey(gc_token);
		GCUserDetails.GetInstance().userMailId = _emailFb;
		GCUserDetails.GetInstance().SetName(_playerNameFb);
		GCUserDetails.GetInstance().SetGCLoginName(RequestData(jsonObj,"GS_LOGIN"));
		GCUserDetails.GetInstance().userAvtar = RequestData(jsonObj,"AVATAR");
		MakeCall(APICall.RetrieveDetails);
	}
  
  /// <summary>
  /// Only for a logged-in user: asks the sync service to read ten data slots, numbered 1000 to 1009
  /// in fields data0 to data9.
  /// </summary>
  IEnumerator ReadUserDetail(){
  MakeCall(APICall.None);
  
  if(GCUserDetails.GetInstance().isLoggedIn)
  {
	WWWForm form = new WWWForm();
	
	string key = "action";
	string val = "read";
	form.AddField(key, val);
	 key = "app_token";
	 val = app_token;
	form.AddField(key, val);
	 key = "uid";
	 val =gc_token;
	form.AddField(key, val);
	 key = "noOfData";
	 val ="10";
	form.AddField(key, val);
	
	int baseVal = 1000;
	for(int i = 0; i<10 ; i++){
	key = "data" + i;
	val = "" +  baseVal;
	form.AddField(key, val);
	baseVal++;
	
	}
	WWW www = new WWW("http://203.0.113.10/GSCommonBoardDev/syncData.php",form);
	yield return www;
	if(www.isDone && www.error == null)
	{
	GCInfo.testScrMsg = www.text;
	Debug.Log(www.text);
	GCJSONObjects jsonObj= new GCJSONObjects(www.text);
	// A "nodata" value of "0" means stored data exists; the serialised JSON is flattened by
	// stripping newlines, tabs, braces, quotes and spaces, so a response like
	// {"nodata":"0","a":"12"} becomes nodata:0,a:12.
	if(RequestData(jsonObj,"nodata").Equals("0"))
	{
	string responseText=jsonObj.ToString();
	responseText=responseText.Replace("\n",string.Empty);
	responseText=responseText.Replace("\t",string.Empty);
	responseText=responseText.Replace("{",string.Empty);
	responseText=responseText.Replace("}",string.Empty);
	responseText=responseText.Replace("\"",string.Empty);
	responseText=responseText.Replace(" ",string.Empty);
	GetPowerUpData(responseText);
	}
	}	
	else
	{
			errorMsg = www.error.ToString();
			GCInfo.testScrMsg = www.error.ToString();
			errorPopup = true;
			Debug.Log(errorMsg);
	}
	}
  }
  
  
  /// <summary>
  /// Maps flattened name:value pairs to fixed names by position: the first pair is skipped and pair
  /// n gets jsonKeys[n-1], so "nodata:0,x:50,y:100" yields alsalinHealth=50 and
  /// alsalinBaseHealth=100.
  /// </summary>
  public void GetPowerUpData( string text){
   string[] parts=text.Split(new Char[] { ',' });
  string[] jsonKeys=new string [] {
  "alsalinHealth",
  "alsalinBaseHealth",
  "playerMoney",
  "armourUpgrade1",
  "armourUpgrade2",
  "alsalinWeapons",
  "alsalinArmour",
  "alsalinPower",
  "achievement",
  "TutorialDone"
  };
  
  Dictionary<string,string> powerUPDetails=new Dictionary<string,string>();
  // An empty input leaves the dictionary empty, and it still replaces inAppDetails.
  if(parts[0]!=string.Empty)
  {
  for(int lp=1; lp<parts.Length;lp++)
  {
   // Only the text between the first and second colon is kept as the value; more than ten value
   // pairs would index past jsonKeys and throw.
   string[] discardLable= parts[lp].ToString().Split(new Char[] { ':' });
  
   powerUPDetails.Add(jsonKeys[lp-1], discardLable[1]);
   Debug.LogError(""+ jsonKeys[lp-1]+":"+ discardLable[1]);
  
  }
  }
  GCUserDetails.GetInstance().inAppDetails=powerUPDetails;
  }
  
	/// <summary>
	/// Only for a logged-in user: each dictionary value is sent as dataN with value (1000+N)_value
	/// in the dictionary's enumeration order, and the dictionary keys are not sent;
	/// {"a":"50","b":"200"} gives data0=1000_50 and data1=1001_200.
	/// </summary>
	IEnumerator SubmitUserDetail(Dictionary<string,string> data){
  
  MakeCall(APICall.None);
  if(GCUserDetails.GetInstance().isLoggedIn)
  {
	WWWForm form = new WWWForm();
	
	string key = "action";
	string val = "submit";
	form.AddField(key, val);
	 key = "app_token";
	 val = app_token;
	form.AddField(key, val);
	 key = "uid";
	 val =gc_token;
	form.AddField(key, val);
	 key = "noOfData";
	 val = data.Count.ToString();
	form.AddField(key, val);
	
	int i = 0;
	int baseVal = 1000;
	foreach(KeyValuePair<string, string> key_value_pair in data)
	{
	key = "data" + i;
	val = "" + baseVal + "_" + key_value_pair.Value;
	form.AddField(key, val);
	i++;
	baseVal++;
	
	}

	WWW www = new WWW("http://203.0.113.10/GSCommonBoardDev/syncData.php",form);
	yield return www;
	if(www.isDone && www.error == null)
	{
	GCInfo.testScrMsg = www.text;
	Debug.Log(www.text);
	}
	else
	{
			errorMsg = www.error.ToString();
			GCInfo.testScrMsg = www.error.ToString();
			errorPopup = true;
			Debug.Log(errorMsg);
	}
  }
  
  
  }
  
	/// <summary>
	/// The login name goes both in the form and, escaped, in the query; authOK in the reply decides
	/// the logged-in state.
	/// </summary>
	IEnumerator UserLoginCall(string name, string pass)
	{
		
		MakeCall(APICall.None);
		WWWForm form = new WWWForm();
		form.AddField("user[gc_login]", name);
		form.AddField("user[gc_secret]", pass);
		form.AddField("pass", pass);
		
		WWW www = new WWW(mainUrl+"userManager.php?action=authenticate&email="+WWW.EscapeURL(name)+"&app_token="+app_token, form);
		yield return www;
		if(www.isDone && www.error == null){
			Debug.Log(www.text);
			GCInfo.testScrMsg=www.text;
			GCJSONObjects jsonObj = new GCJSONObjects(www.text);
			GCUserDetails.GetInstance().isLoggedIn = Convert.ToBoolean(RequestData(jsonObj,"authOK"));
			if(GCUserDetails.GetInstance().isLoggedIn)
      		{
				// On success the contest-time flag and user details are taken from the same reply,
				// and GetUserDetails queues RetrieveDetails.
				GCInfo._isContestTimeLeft = Convert.ToBoolean(RequestData(jsonObj,"IS_USER_PAYMENT_TIME_LEFT"));
				GetUserDetails(www.text);
				loading =false;
				errorPopup=true;
        		 errorMsg="Login Success";
			
			}
			else 
			{	
				loading =false;
				errorPopup=true;
        		 errorMsg="Check the credentials and try again";
			}
			// Set in every outcome so the login page can tell the request has finished.
			loginAPIDone = true;
			Debug.Log(www.text);
		}
		else{
			errorPopup=true;
        		 errorMsg="Check the credentials and try again";
			loginAPIDone = true;
			loading =false;
			Debug.Log(www.error.ToString());
		}
	}
	
	/// <summary>
	/// Authenticates with the Facebook id and token; FbStatus receives the request error, which is
	/// null on success.
	/// </summary>
	IEnumerator UserFBLoginCall()
	{
	Debug.Log("Facebook.com");
		MakeCall(APICall.None);
		  
		WWW www = new WWW(mainUrl+"userManager.php?action=authenticate&fbid="+WWW.EscapeURL(_fbid)+"&auth="+WWW.EscapeURL(_fbtoken));
	
		yield return www;
		FbStatus=www.error;
		if(www.isDone && www.error == null){
			Debug.Log(www.text);
			GCInfo.testScrMsg=www.text;
			GCJSONObjects jsonObj = new GCJSONObjects(www.text);
			GCUserDetails.GetInstance().isLoggedIn = Convert.ToBoolean(RequestData(jsonObj,"authOK"));
			
			GCInfo._isContestTimeLeft = Convert.ToBoolean(RequestData(jsonObj,"IS_USER_PAYMENT_TIME_LEFT"));
			if(GCUserDetails.GetInstance().isLoggedIn)
      		{
				
				GetUserDetailsFB(www.text);
				loading =false;
				errorPopup=true;
        		 errorMsg="Login Success";
				// Pushed after GetUserDetailsFB queued RetrieveDetails, so the contest-time check
				// runs first.
				MakeCall(APICall.IsContestTimeExpired);
				// Destination after login: the games list by default, the profile page if the user
				// came from the profile (clearing that flag), otherwise the contest terms page
				// (clearing the contest-login flag).
				if(!GCInfo._isLoggedInForContest && !GCInfo._isUserClickedContest && !GCInfo._isUserClickedprofile)
				{
				GoToPage(PageName.ListOfGames_Page);
				}
				else if(GCInfo._isUserClickedprofile)
				{
				   GCInfo._isUserClickedprofile = false;
				   GoToPage(PageName.GSProfile);
				}
				else
				{
				   GCInfo._isLoggedInForContest = false;
				   GoToPage(PageName.GSContestTC_Page);
				}
			}
			else 
			{
				loading =false;
				errorPopup=true;
				errorMsg="Not able to connect with Facebook";
 			}
			Debug.Log(www.text);
		}
		else{
			errorPopup=true;
			errorMsg="Not able to connect with Facebook";
			loading =false;
			Debug.Log(www.error.ToString());
		}
	}
	
	public bool isValidEmail(string inputEmail)
	{
		string strRegex = @"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}" +
			@"\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\" +
				@".)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";
		Regex re = new Regex(strRegex);
		if (re.IsMatch(inputEmail))
			return (true);
		else
			return (false);
		
	}
	
	/// <summary>
	/// Letters, digits and underscore only; because of the star an empty name also passes.
	/// </summary>
	public bool isValidUserName(string inputUserName)
	{
		string strRegex = @"^[a-zA-Z0-9_]*$";
		Regex re = new Regex(strRegex);
		if (re.IsMatch(inputUserName))
			return (true);
		else
			return (false);
	}

	/// <summary>
	/// Checks email, then user name, then password match, and stores the first failure's message in
	/// errMsg; password length is not checked and the comparison is exact.
	/// </summary>
	public bool validationCheck(string rEmail,string rName,string rPassword,string rConfirm)
	{
		if(isValidEmail(rEmail))
		{
			if(isValidUserName(rName))
			{
				if(rPassword.Equals(rConfirm))
				{
				return (true);
				}
				else
				{
				errMsg="Both the passwords are not matching";
				return (false);
				}
			}
			else
			{
				errMsg="Please choose an alphanumeric username";
				return (false);
			}
		}
		else
		{
			errMsg="Please enter a valid email id";
			return (false);
		}
	}
	
    IEnumerator UserRegisterCall(string rEmail, string rName, string rPassword, string rConfirm)
    {
        MakeCall(APICall.None);

        // Invalid input shows errMsg without sending a request; the pending call was already
        // popped above.
        if (validationCheck(rEmail, rName, rPassword, rConfirm))
        {
            WWWForm form = new WWWForm();
            form.AddField("pass", rPassword);
            WWW www = new WWW(mainUrl + "userManager.php?action=register&email=" + WWW.EscapeURL(rEmail) + "&name=" + WWW.EscapeURL(rName), form);
            yield return www;
            if (www.isDone && www.error == null)
            {
                Debug.Log(www.text);
                GCJSONObjects jsonObj = new GCJSONObjects(www.text);
                GCUserDetails.GetInstance().isLoggedIn = Convert.ToBoolean(RequestData(jsonObj, "authOK"));
				
                if (GCUserDetails.GetInstance().isLoggedIn)
                {
                    errorPopup = true;
                    // OnGUI matches this exact text on dismissal to move on to the games list or
                    // the contest page.
                    errorMsg = "Successfully Registered";
                    GetUserDetails(www.text);
                }
                else
                {
                    errorPopup = true;
                    errorMsg = RequestData(jsonObj, "AUTHENTICATION");
                }
                // Set in every outcome so the registration page can tell the request has finished.
                registerAPIDone = true;
            }
            else
            {
                errorPopup = true;
                errorMsg = www.error.ToString();
                registerAPIDone = true;
				
            }
        }
        else
        {
            errorPopup = true;
            errorMsg = errMsg;
            registerAPIDone = true;
        }
    }

    /// <summary>
    /// Sends the email in the query; the reply's authOK decides between the success popup and the
    /// server's "authRequires" text.
    /// </summary>
    IEnumerator PasswordResetCall(string rEmail)
    {
        MakeCall(APICall.None);
        WWWForm form = new WWWForm();
        form.AddField("email", rEmail);
        WWW www = new WWW(mainUrl + "userforgotpwd.php?email=" + WWW.EscapeURL(rEmail));
        yield return www;
        if (www.isDone && www.error == null)
        {
            string returnValue = www.text;
            
            returnValue = returnValue.Substring(2);//remove the intial garbage value
            GCJSONObjects jsonObj = new GCJSONObjects(returnValue);
            if(Convert.ToBoolean(RequestData(jsonObj, "authOK")))
            {
                loading = false;
                errorPopup = true;
                errorMsg = "Email Sent"; ;
            }
            else
            {
                errorPopup = true;
                errorMsg = RequestData(jsonObj, "authRequires"); 
            }
            resetAPIDone = true;
        }
        else
        {
            errorPopup = true;
            errorMsg = www.error.ToString();
            resetAPIDone = true;
        }
    }

	/// <summary>
	/// Posts tally score, minutes and dollars; on success the local tally is reset and the returned
	/// "gc_points" becomes the user's point total.
	/// </summary>
	IEnumerator TallyPoints()
	{
		MakeCall(APICall.None);
		WWWForm form = new WWWForm();

		form.AddField("tally[gc_score]", GCUserDetails.GetInstance().GetTallyScore().ToString());
		form.AddField("tally[minutesPlayed]", GCUserDetails.GetInstance().GetMinutes().ToString());
		form.AddField("tally[dollarsSpent]", GCUserDetails.GetInstance().GetDollars().ToString());

		WWW www = new WWW(mainUrl+"/games/"+ app_key +"/users/" + gc_token +"/tally?app_token=" + app_token,form);
		yield return www;
		if(www.isDone && www.error == null)
		{
			Debug.Log(www.text);
			GCInfo.testScrMsg = www.text;
			GCUserDetails.GetInstance().ResetTally();
			GCJSONObjects jsonObj = new GCJSONObjects(www.text);
				GCUserDetails.GetInstance().gcPoints = RequestData(jsonObj,"gc_points");
		}
		else
		{
			errorMsg = www.error.ToString();
			errorPopup = true;
			Debug.Log(www.error);
		}
	}

	/// <summary>
	/// Sets internetCheckDone before its first yield so Update doesn't start a second check while
	/// this one waits.
	/// </summary>
	IEnumerator CheckConnection() {
		  if(!GCInfo._internetAvailable) {
			// The overlay for the check appears only when the network was already marked
			// unavailable.
			loadingInternet =true;
		}
		internetCheckDone = true;
		WWW www = new WWW(mainUrl+"servercheck.php");
          
		yield return www;
          
		if(www.isDone && www.error == null) {
			internetError = www.text;
			Debug.Log(internetError);
		}
		else {
			internetError = www.error;
			Debug.Log(internetError);
			// The first failed check gets the milder message and later failures ask the user to
			// retry; neither contains "OK", so any failure marks the network unavailable and opens
			// the internet popup.
			if(internetClicker == 0){
				internetError = "This game contains online features , enable network for a better experience.";
			}
			else{
				internetError = "Please check your internet connection and try again";
			}
		}
		if(internetError.Contains("OK")){
		GCInfo._internetAvailable = true;
		}
		else {
		GCInfo._internetAvailable = false;
		internetPopUp = true;
		}
		loadingInternet =false;
		internetClicker++;
		
	}
	
	/// <summary>
	/// Stores the "terms_of_service" text, or the request error text if the download fails.
	/// </summary>
	IEnumerator TermsAgreement()
	{
		MakeCall(APICall.None);
		WWW www = new WWW(mainUrl+"/terms_of_service?app_token="+app_token );
		yield return www;
		if(www.isDone && www.error == null)
		{
		GCInfo.testScrMsg= www.text;
			GCJSONObjects jsonObj= new GCJSONObjects(www.text);
			termsText = RequestData(jsonObj,"terms_of_service");
	        Debug.Log(termsText);
		}
		else
		{
			termsText = www.error.ToString();
		}
	}
	
	/// <summary>
	/// Picks the portrait or landscape promotion list from GCInfo.portraitMode and rebuilds
	/// notifyImage.
	/// </summary>
	IEnumerator Notification()
	{
		MakeCall(APICall.None);
		
		if (GCInfo.portraitMode) {_notifURL = mainUrl+"cross_promotion_links.php?gametype=portrait";}
		else _notifURL = mainUrl+"cross_promotion_links.php?gametype=landscape";
		
	
		notifyImage = new List<GameChangerItem>();
		WWW www = new WWW(_notifURL);
		yield return www;
		if(www.isDone && www.error == null)
		{
		GCInfo.testScrMsg = www.text;
		GCJSONObjects jsonObj = new GCJSONObjects(www.text);
			int check = Convert.ToInt32(RequestData(jsonObj,"enableCrossPromo"));
			// With "enableCrossPromo" equal to 1, one item is built from the Android name, image
			// and link fields and image polling starts; loadImage then publishes the image and
			// link to GCInfo and raises showNotification.
			if(check == 1)
			{
				GameChangerItem tempItem;
				tempItem = new GameChangerItem();
				Debug.Log(www.text);
				tempItem.itemName= RequestData(jsonObj,"name");
				tempItem.imageURL = RequestData(jsonObj,"android_image");
				tempItem.link = RequestData(jsonObj,"android_link");

				notifyImage.Add(tempItem);

				wwwList = new WWW[1];
				notificationCheckDone = true;
				_imageCallType = LoadImageCall.NotifiImage;

			}
			else{
				notificationCheckDone = false;
			}
		}
		else
		{
			loading =false;
			errorMsg= www.error.ToString();
			errorPopup = true;
		}
	}

	/// <summary>
	/// Re-arms polling of notifyImage; items already locked complete on the first poll and
	/// republish the image and link.
	/// </summary>
	public static void showNotificationAdd(){
		_imageCallType = LoadImageCall.NotifiImage;
	}
	/// <summary>
	/// Shows the overlay while asking whether a contest is running; any reply text containing
	/// "true" turns the contest flag on, and nothing here turns it off.
	/// </summary>
	IEnumerator IsContestOn()
	{
		
		if(GCInfo._internetAvailable){
			loading = true;
			MakeCall(APICall.None);
			WWW www = new WWW(mainUrl+"contestcheck.php?app_token=" + app_token );
			yield return www;
			if(www.isDone && www.error == null)
			{
				Debug.Log(www.text);
				GCInfo.testScrMsg= www.text;
				GCJSONObjects jsonObj= new GCJSONObjects(www.text);
				if(GCInfo.testScrMsg.Contains("true"))
				{
					GCInfo._isContestOn  = true;
				}
			}
			loading = false;
		}
  	}
	
	/// <summary>
	/// The contest-time flag is true only for the value "notexpired"; any other value, including a
	/// missing field read as "null", sets it false.
	/// </summary>
	IEnumerator IsContestTimeExpired()
	{
			MakeCall(APICall.None);
			WWW www = new WWW(mainUrl+"userpaymentcheck.php?app_token=" + app_token + "&uid=" +gc_token);
			yield return www;
			if(www.isDone && www.error == null)
			{
				Debug.Log(www.text);
				GCInfo.testScrMsg = www.text;
				GCJSONObjects jsonObj = new GCJSONObjects(www.text);
				string returnTagValue = RequestData(jsonObj,"returnValueTag");
				if(returnTagValue.Equals("notexpired"))
				{
					GCInfo._isContestTimeLeft = true;
				}
				else
				{
					GCInfo._isContestTimeLeft = false;
				}
			}
			else
			{
				errorMsg = www.error.ToString();
			errorPopup = true;
			}
	}
	
	/// <summary>
	/// Each entry of the "gameList" array is appended to gameList, which this method doesn't clear;
	/// itemScore holds the Google store link, and entries without a name get "No Data" and the logo
	/// image.
	/// </summary>
	IEnumerator GetGameList()
	{
		MakeCall(APICall.None);
		WWW www = new WWW(_listURL);
		yield return www;
		if(www.isDone && www.error == null)
		{
		Debug.Log(www.text);
		GCInfo.testScrMsg= www.text;
			GCJSONObjects jsonObj= new GCJSONObjects(www.text);
			jsonObj = RequestJasonObject(jsonObj, "gameList");
			
				if(jsonObj.type == GCJSONObjects.Type.ARRAY){
					for(int i = 0; i<jsonObj.list.Count; i++){
					GCJSONObjects tempObj= jsonObj.list[i] ;
					GameChangerItem tempItem;
					 tempItem = new GameChangerItem();
					
					if(RequestData(tempObj, "name") != "null"){
						tempItem.itemName = RequestData(tempObj,"name");
						tempItem.itemScore= RequestData(tempObj,"storeLinkGoogle");
						tempItem.imageURL = RequestData(tempObj, "icon");
					
						gameList.Add(tempItem);
					}else{
						tempItem.itemName = "No Data";
						
						tempItem.itemScore= "www.publisher.example";
					
						tempItem.imageURL = _gcLogo;
					
						gameList.Add(tempItem);
					}
				}
			}
				
				// Sized after appending so every index loadImage visits in gameList has a slot.
				wwwList = new WWW[gameList.Count];
				_imageCallType = LoadImageCall.GameListImages;
		}
		else
		{
			errorMsg = www.error.ToString();
			errorPopup = true;
		}
	}
	
	/// <summary>
	/// Same parsing pattern as GetGameList over "rewardList", with itemScore holding the points
	/// required and link holding the store link.
	/// </summary>
	IEnumerator RewardCall()
	{
		MakeCall(APICall.None);
		loading = true;
		WWW www = new WWW(_rewardURL);
		yield return www;
		if(www.isDone && www.error == null)
		{
			GCInfo.testScrMsg= www.text;
			GCJSONObjects jsonObj= new GCJSONObjects(www.text);
			jsonObj = RequestJasonObject(jsonObj, "rewardList");
			
				if(jsonObj.type == GCJSONObjects.Type.ARRAY){
					for(int i = 0; i<jsonObj.list.Count; i++){
					GCJSONObjects tempObj= jsonObj.list[i] ;
					GameChangerItem tempItem;
					 tempItem = new GameChangerItem();
					
					if(RequestData(tempObj, "name") != "null"){
						tempItem.itemName = RequestData(tempObj,"name");
						
						
						tempItem.itemScore= RequestData(tempObj,"reward_points_required");
						
						tempItem.link = RequestData(tempObj,"gc_store_link");
						string url = RequestData(tempObj, "icon");
						tempItem.imageURL = url;
					
						rewardList.Add(tempItem);
					}else{
						tempItem.itemName = "No Data";
						
					
						tempItem.link = "www.publisher.example";
						tempItem.imageURL = _gcLogo;
					
						rewardList.Add(tempItem);
					}
					}
				}
				wwwList = new WWW[rewardList.Count];
				_imageCallType = LoadImageCall.RewardListImages;
		}
	}

	/// <summary>
	/// Clears leaderBoardReady and fills weeklyList from "high_scores", using login as name, score,
	/// and avatar as image URL; rows without a login become "No Data" with score "0".
	/// </summary>
	IEnumerator LeaderWeekCall(){
		MakeCall(APICall.None);
		loading =true;
		leaderBoardReady = false;
		WWW www = new WWW("http://203.0.113.10/GSCommonBoardDev/leaderboard.php?app_token="+app_token+"&days=7");
		yield return www;
		if(www.isDone && www.error == null){
		GCInfo.testScrMsg= www.text;
		Debug.Log(www.text);
		GCJSONObjects jsonObj = new GCJSONObjects(www.text);
			jsonObj = RequestJasonObject(jsonObj, "high_scores");
			
				if(jsonObj.type == GCJSONObjects.Type.ARRAY){
					for(int i = 0; i<jsonObj.list.Count; i++){
					GCJSONObjects tempObj= jsonObj.list[i] ;
					GameChangerItem tempItem;
					 tempItem = new GameChangerItem();
					
					if(RequestData(tempObj, "gs_login") != "null"){
						tempItem.itemName = RequestData(tempObj,"gs_login");
						
						
						tempItem.itemScore= RequestData(tempObj, "score");
						string url = RequestData(tempObj, "avatar");
						tempItem.imageURL = url;
					
						weeklyList.Add(tempItem);
					}else{
						tempItem.itemName = "No Data";
					
					
						tempItem.itemScore= "0";
					
						tempItem.imageURL = _gcLogo;
					
						weeklyList.Add(tempItem);
					}
				}
			}
				wwwList = new WWW[weeklyList.Count];
				_imageCallType = LoadImageCall.LeaderWeeklyImages;

			}
	}

	/// <summary>
	/// Same parsing as LeaderWeekCall, filling monthlyList and polling its images afterwards.
	/// </summary>
	IEnumerator LeaderMonthCall(){
		MakeCall(APICall.None);
		loading =true;
		WWW www = new WWW("http://203.0.113.10/GSCommonBoardDev/leaderboard.php?app_token="+app_token+"&days=1");
		yield return www;
		if(www.isDone && www.error == null){
			GCJSONObjects jsonObj = new GCJSONObjects(www.text);
				 jsonObj = RequestJasonObject(jsonObj, "high_scores");
			
				if(jsonObj.type == GCJSONObjects.Type.ARRAY){
					for(int i = 0; i<jsonObj.list.Count; i++){
					GCJSONObjects tempObj= jsonObj.list[i] ;
					GameChangerItem tempItem;
					 tempItem = new GameChangerItem();
					
					if(RequestData(tempObj, "gs_login") != "null"){
						tempItem.itemName = RequestData(tempObj,"gs_login");
						
						
						tempItem.itemScore= RequestData(tempObj, "score");
						string url = RequestData(tempObj, "avatar");
						tempItem.imageURL = url;
					
						monthlyList.Add(tempItem);
					}else{
						tempItem.itemName = "No Data";
					
					
						tempItem.itemScore= "0";
					
						tempItem.imageURL = _gcLogo;
					
						monthlyList.Add(tempItem);
					}
					}
				}
				
			wwwList = new WWW[monthlyList.Count];
			
				_imageCallType = LoadImageCall.LeaderMonthlyImages;

			}
	}
	
	/// <summary>
	/// Same parsing as LeaderWeekCall without a day filter, filling alltimeList.
	/// </summary>
	IEnumerator LeaderAllTimeCall(){
		MakeCall(APICall.None);
			loading =true;
		WWW www = new WWW("http://203.0.113.10/GSCommonBoardDev/leaderboard.php?app_token="+app_token+"&days=");
		yield return www;
		if(www.isDone && www.error == null){
			GCInfo.testScrMsg= www.text;
			GCJSONObjects jsonObj = new GCJSONObjects(www.text);
			jsonObj = RequestJasonObject(jsonObj, "high_scores");
			
				if(jsonObj.type == GCJSONObjects.Type.ARRAY){
					for(int i = 0; i<jsonObj.list.Count; i++){
					GCJSONObjects tempObj= jsonObj.list[i] ;
					GameChangerItem tempItem;
					 tempItem = new GameChangerItem();
					
					if(RequestData(tempObj, "gs_login") != "null"){
						tempItem.itemName = RequestData(tempObj,"gs_login");
					
					
						tempItem.itemScore= RequestData(tempObj, "score");
					
						string url = RequestData(tempObj, "avatar");
						tempItem.imageURL = url;
					
						alltimeList.Add(tempItem);
					}else{
						tempItem.itemName = "No Data";
					
					
						tempItem.itemScore= "0";
					
						tempItem.imageURL = _gcLogo;
					
						alltimeList.Add(tempItem);
					}
					}
					}
				
					wwwList = new WWW[alltimeList.Count];
					_imageCallType = LoadImageCall.LeaderAllTimeImages;

			}
	}
	
	
	/// <summary>
	/// Fills alltimeList from the contest reply and then appends six "No Data" rows, so three
	/// returned rows give nine entries; no image polling is started and leaderBoardReady is raised
	/// directly.
	/// </summary>
	IEnumerator LeaderContestCall(){
		MakeCall(APICall.None);
		loading =true;
		WWW www = new WWW("http://203.0.113.10/GSCommonBoardDev/contestleaderboard.php?app_token="+app_token+"&fid=&rangeFids=0-50");
		yield return www;
		if(www.isDone && www.error == null){
			GCInfo.testScrMsg= www.text;
			GCJSONObjects jsonObj = new GCJSONObjects(www.text);
			jsonObj = RequestJasonObject(jsonObj, "high_scores");
			GameChangerItem tempItem;
			tempItem = new GameChangerItem();
			
				if(jsonObj.type == GCJSONObjects.Type.ARRAY){
					for(int i = 0; i < jsonObj.list.Count; i++){
					GCJSONObjects tempObj= jsonObj.list[i] ;
					if(RequestData(tempObj, "gs_login") != "null"){
						tempItem.itemName = RequestData(tempObj,"gs_login");
					
					
						tempItem.itemScore= RequestData(tempObj, "score");
					
						string url = RequestData(tempObj, "avatar");
						tempItem.imageURL = url;
					
					  // tempItem is reused, but List.Add stores a copy of the struct, so earlier
					  // entries are not changed by later rows.
					  alltimeList.Add(tempItem);
					}else{
						
						tempItem.itemName = "No Data";
					
					
						tempItem.itemScore= "0";
					
						tempItem.imageURL = _gcLogo;
					
					    alltimeList.Add(tempItem);
					}
					}
					 for (int z = 0; z < 6; z++)
					 {
						tempItem = new GameChangerItem();
						
						tempItem.itemName = "No Data";
						tempItem.itemScore= "0";
						tempItem.imageURL = _gcLogo;
						alltimeList.Add(tempItem);
					 }
				}
					leaderBoardReady = true;

			}
	}
	
	
	private IEnumerator getYourContestRank()
    {
			MakeCall(APICall.None);
			string temp="http://203.0.113.10/GSCommonBoardDev/contestplayerRankRange.php?app_token="+app_token+"&uid="+gc_token+"&rangeFids=0-50";
            WWW www = new WWW(temp);
            yield return www;
            if (www.isDone && www.error == null)
            {
                Debug.Log(www.text);
				// Any reply text containing "-1" is treated as the player having no rank: an empty
				// rank and a score of "0" are shown with the player's name.
				if(!www.text.Contains("-1"))
            {
				
				GCJSONObjects jsonObj = new GCJSONObjects(www.text);
				GCContestLeaderBoard.Myrank=RequestData(jsonObj, "RANK");
				GCContestLeaderBoard.score=RequestData(jsonObj, "SCORE");
				GCContestLeaderBoard.name=GCUserDetails.GetInstance().GetName();
				
			}
			else
			{
				GCContestLeaderBoard.Myrank=string.Empty;
				GCContestLeaderBoard.score="0";
				GCContestLeaderBoard.name=GCUserDetails.GetInstance().GetName();

			}
            }
			
	}
	
	/// <summary>
	/// These three only pop the pending call without sending a request.
	/// </summary>
	private IEnumerator getYourContestRankForLevel()
			{
				MakeCall(APICall.None);
				yield return null;
			}
			
			private IEnumerator getYourGSRank()
			{
				MakeCall(APICall.None);
				yield return null;
			}
			
			private IEnumerator getYourGSRankForLevel()
			{
				MakeCall(APICall.None);
				yield return null;
			}

	
	IEnumerator GetImage(string path){
		Texture2D imageResult = null;
		WWW www = new WWW(path);
		yield return www.texture;
		while(!www.isDone)
		{
			if(!www.isDone && www.error != null){
				Debug.LogError("Load Failed imageURL:"+ path);
				catImage = gcIcon;
			}
			if(www.isDone)
			{
				catImage = www.texture;
			}
		}
	}
	 
	/// <summary>
	/// Called once per frame from Update; the first pass starts a download for every item and later
	/// passes lock items whose download finished at full progress, or whose download failed, which
	/// get gcIcon. With three items, the first frame returns false, and the frame on which the
	/// third item locks reaches count 3 and returns true.
	/// </summary>
	public bool loadImage(List<GameChangerItem> list){
		
			int count = 0;
			// On the test page no images are loaded: the overlay is cleared and true is returned
			// without resetting _imageCallType.
			if(currentPage != PageName.TestSample_Page){
			// An empty list finishes at once and stops polling.
			if (list.Count == 0) {
				_imageCallType = LoadImageCall.None;
				return true;
			}
		 	for (int i = 0; i < list.Count; i++) {
				
				GameChangerItem tempItem = list[i];
				
			if (!tempItem.wwwCalled) {
					
					WWW www = new WWW(tempItem.imageURL);
					wwwList[i] = www;
					tempItem.wwwCalled = true;
					list[i]= tempItem;
				}
			else
			{
				if(tempItem.wwwCalled  && !tempItem.locked){
						if (wwwList[i].isDone &&  wwwList[i].progress == 1) {
		
						tempItem.itemImage = wwwList[i].texture;
						tempItem.locked = true;
						list[i]= tempItem;
					}
					else if(wwwList[i].error != null)
					{
					
						tempItem.itemImage = gcIcon;
						tempItem.locked = true;
						list[i]= tempItem;
					}
					}
			}
				if ( tempItem.locked )
				{
				count++;
				}
				Debug.Log(count);
				// count can only equal list.Count on the last index, after every item has been
				// checked as locked in this pass.
				if (count == list.Count){
					if(_imageCallType == LoadImageCall.NotifiImage)
					{
						GCInfo._notifImage = list[0].itemImage;

						GCInfo._notifyLink = list[0].link;
						
					}
					_imageCallType = LoadImageCall.None;

					return true;
				}
			}
			return false;
		}
	else
	{
		loading = false;
		 return true;
	} 
		}

	/// <summary>
	/// Dictionary overload, used for SubmitDetail: it does nothing unless the user is logged in,
	/// pushes the call, and stores the data for SubmitUserDetail.
	/// </summary>
	public static void MakeCall(APICall call, Dictionary<string, string> details){
		if(GCUserDetails.GetInstance().isLoggedIn){
		if(call != APICall.None){
			CheckInternet();
			if(!apiList.Contains(call))
			{
			apiList.Add(call);
			}
		}else{
			apiList.RemoveAt(apiList.Count -1);
			if(apiList.Count > 0){ 
				MakeCall(apiList[apiList.Count - 1 ]);
			}
			}
		switch(call){
		case APICall.SubmitDetail:
			submitParams = details;
			_callType = APICall.SubmitDetail;
			break;
		}
	}
		Debug.Log("Jumped");
	}
	/// <summary>
	/// Pushes a new call and makes it current, requesting a connection check too. For None, the
	/// last entry is removed and the new top is re-armed by recursion; with an empty stack the
	/// default case sets _callType to None, which stops dispatch. Stack [IsContestOn,
	/// IsContestTimeExpired] after a None becomes [IsContestOn] with IsContestOn current.
	/// </summary>
	public static void MakeCall(APICall call, params string[] arglist){
		// SubmitDetail is routed to the popping branch here, so it has to be queued through the
		// dictionary overload.
		if(call != APICall.None && call != APICall.SubmitDetail){
			CheckInternet();
			if(!apiList.Contains(call))
			{
			apiList.Add(call);
			}
		}else{
			apiList.RemoveAt(apiList.Count -1);
			if(apiList.Count > 0){
				MakeCall(apiList[apiList.Count - 1 ]);
				Debug.Log("Jumped");
				return;
			}
			}
		switch(call){
		case APICall.LoginUser:
				_callType = APICall.LoginUser;
				callParams = arglist;
				break;
		case APICall.RegisterUser:
				_callType = APICall.RegisterUser;
				callParams = arglist;
			break;
			case APICall.ResetPassword:
				_callType = APICall.ResetPassword;
				callParams = arglist;
			break;
			default:
				if(call != APICall.SubmitDetail)
				{
				 _callType = call;
				}
				break;
		}
		Debug.Log("Jumped");
	}

	/// <summary>
	/// Only flags the check; CheckConnection runs on the next Update.
	/// </summary>
	public static void CheckInternet(){

		internetCheckDone = false;
	}


	/// <summary>
	/// Depth-first search for refKey that returns the first match as text, or "null" if none is
	/// found; {"a":{"UID":"7"}} with "UID" gives "7". The key being examined is kept in the shared
	/// field key, so a leaf that matches returns its value and each enclosing object sees the same
	/// match and returns it unchanged.
	/// </summary>
	private string RequestData(GCJSONObjects obj, string refKey){
		string value = "null";
	switch (obj.type) {
	case GCJSONObjects.Type.OBJECT:
			for(int i = 0; i <obj.list.Count; i++){
				key = obj.keys[i];
					GCJSONObjects temp = obj.list[i];
					
					value = RequestData(temp, refKey);
					if (key== refKey) {
						return value;
					}
			}
		break;
		
	case GCJSONObjects.Type.ARRAY:
		
		foreach (GCJSONObjects obj2 in obj.list) {
			value = RequestData(obj2, refKey);
			}
		break;
		
	case GCJSONObjects.Type.STRING:
			
			
			jSonTxt = obj.str;
			value = jSonTxt;
			if (key== refKey) {
				Debug.Log("Requested text:"+jSonTxt);
				return value;

		}
		break;
	case GCJSONObjects.Type.NUMBER:
			
			jSonTxt = Convert.ToString(obj.n);
			value = jSonTxt;
			
			if (key==refKey) {
				Debug.Log("requested numb:"+jSonTxt);
			return value;
			}
		break;
		
	case GCJSONObjects.Type.BOOL:
		
		// Booleans come back as "True" or "False", which Convert.ToBoolean in the callers accepts.
		value = obj.b.ToString();
		if (key== refKey) {
			Debug.Log(obj.b);
			return value;
			}
		break;
	case GCJSONObjects.Type.NULL:
		Debug.Log("Requested NULL");
		break;
		}
		if (key == refKey) {
			return value;
		}
		return "null";
	
	}

	/// <summary>
	/// Looks only at the top-level keys of an object and returns the matching child node; any other
	/// root type or a missing key gives null.
	/// </summary>
	private GCJSONObjects RequestJasonObject(GCJSONObjects obj, string refKey){
		GCJSONObjects.Type _jsonType = obj.type;
		switch (_jsonType) {
		case GCJSONObjects.Type.OBJECT:
			for(int i = 0; i <obj.list.Count; i++){
				key = obj.keys[i];
				GCJSONObjects temp = obj.list[i];
				if (key== refKey) {
					return temp;
				}
				
			}
			break;
		}
		return null;
	}

	/// <summary>
	/// Empties the leaderboard and reward lists so the next request starts fresh; gameList and
	/// notifyImage are left as they are.
	/// </summary>
	public static void ResetLeader(){
		leaderBoardReady = false;
		rewardList = new List<GameChangerItem>();
		alltimeList = new List<GameChangerItem>();
		weeklyList = new List<GameChangerItem>();
		monthlyList = new List<GameChangerItem>();
	}

	/// <summary>
	/// The score is always stored locally; it is queued for sending only when online and logged in.
	/// </summary>
	public static void SetGameScore(int score){
		GCUserDetails.GetInstance().SetScore(score);
		if(GCInfo._internetAvailable &&GCUserDetails.GetInstance().isLoggedIn){
			MakeCall(APICall.Score);
		}
	}
	
	public static void SetContestScore(int score){
		GCUserDetails.GetInstance().SetScore(score);
		if(GCInfo._internetAvailable &&GCUserDetails.GetInstance().isLoggedIn){
			MakeCall(APICall.ScoreForContest);
		}
	}

	/// <summary>
	/// Stores the tally values locally and queues TallyPoints when online and logged in; otherwise
	/// they wait in GCUserDetails.
	/// </summary>
	public static void TallyUpGCPoints(int tallyscore,float minutes,float dollars) {
		GCUserDetails.GetInstance().SetTallyScore(tallyscore);
		GCUserDetails.GetInstance().SetMinutesSpent(minutes);
		GCUserDetails.GetInstance().SetDollars(dollars);
		
		if(GCInfo._internetAvailable && GCUserDetails.GetInstance().isLoggedIn) {
			MakeCall(APICall.TallyPoints);
		}
	}

	/// <summary>
	/// Stores the amount locally and queues AddCurrency when online and logged in.
	/// </summary>
	public static void CurrencyUpdater(int currency){
		
		GCUserDetails.GetInstance().SetCurrency(currency);
		
	  if(GCInfo._internetAvailable && GCUserDetails.GetInstance().isLoggedIn){
		   MakeCall(APICall.AddCurrency);
		   }
		}
		
		/// <summary>
		/// Stores the spent amount and queues SpendCurrency when online and logged in;
		/// UserDetailCall calls it with 0.
		/// </summary>
		public static void CurrencySpender(int currency){
		GCUserDetails.GetInstance().SetCurrencySpent(currency);
		if(GCInfo._internetAvailable && GCUserDetails.GetInstance().isLoggedIn){
		   MakeCall(APICall.SpendCurrency);
		}
	}
}
