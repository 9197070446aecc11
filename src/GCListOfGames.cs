/*
 * Shows up to three randomly chosen games from GCManager's game list as image buttons that open
 * each game's link, plus a continue button. Start lays out the landscape rects and requests the
 * list. Update waits for GCManager.listOfGamesDone, builds the rows once and requests user
 * details, and Draw renders only after that. The continue button shows a notification when the
 * device is online and the manager's notification check is done; otherwise it moves to the next
 * scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class GCListOfGames : ScriptableObject {
	private Rect GSPointsRect = new Rect(90,140,645,242);
	private Rect panelRect = new Rect(95,400,568,623);
	private Rect scrollRect = new Rect(170,460,475,550);
	private struct GameItem{
		public string gameName;
		public Texture2D gameImage;
		public string gameLink;
		public Rect itemPos;
		public Rect namePos;
	}
	
	private struct BannerItem
	{
		public string itemName;
		public Texture2D itemImage;
		public string itemScore;
	}
	
	private Rect gcPointRect = new Rect(100f,155f,250f,50f);
	
	private Texture2D bgImage= null;
	private Texture2D GSPointsBG= null;
	private Texture2D panel= null;
	private Texture2D button= null;	
	private Rect startPos;
	
	private Rect scrollEndRect;
	private Rect panelTemplate = new Rect();
	private GUIStyle buttonStyle;
	private GUIStyle scrollStyle;
	private GUIStyle gcStyle;
	private GUIStyle skipButton;
	
	
	private GCJSONObjects jObject;
	
	private List<GameItem> gameList;
	
	private float scrollVelocity = 0;
	private float timeTouchPhaseEnded = 0;
	const float inertiaDuration =0.5f;
	
	private Vector2 scrollPosition;
	
	private bool _done = false;

	private Rect skipRect = new Rect(278f,1040f,212,68f);
	private float _Y;
	private float diff;
	private float _speed;
	private float acc;
	private float lableSize;
	/// <summary>
	/// Games per row; SetList raises this to 3 in landscape.
	/// </summary>
	private int ObjectsPerRow = 2;
	private bool _autoSlide = false;
	/// <summary>
	/// Must run before Update or Draw, because it creates the list and the styles they use; SetRect
	/// then replaces the startPos set here.
	/// </summary>
	public void Start () {
		button =  Resources.Load("GcGameList/Bg_lower")as Texture2D;
		startPos = new Rect(200f,500f,150f,125f);
		gameList = new List<GameItem> ();
		buttonStyle = new GUIStyle ();
		scrollStyle = new GUIStyle();
		scrollPosition = new Vector2 ();
		diff = 0f;
		_speed = 0f;
		acc = 0f;
		lableSize = 45f;
		
		SetRect ();
		
		GCManager.MakeCall (GCManager.APICall.ShowGameList);
	}
	public void SetRect ()
	{
		startPos = new Rect (420f, 400, 150f, 125f);
		gcPointRect = new Rect (240f, 150f, 250f, 50f);
		GSPointsRect = new Rect (145f, 150f, 198f, 48f);
		panelRect = new Rect (145f, 250f, 990f, 473f);
		scrollRect = new Rect (220f, 330f, 1380f, 275f);
		// Centers the 214-wide continue button horizontally.
		skipRect = new Rect (GCInfo.MAX_WIDTH / 2f - 107f, 660f, 214, 69f);
		
		bgImage = Resources.Load ("GcLogin/BGL") as Texture2D;
		gcStyle = new GUIStyle ();
		gcStyle.normal.textColor = Color.black;
		gcStyle.alignment = TextAnchor.MiddleLeft;
		gcStyle.padding.left = 5;
		gcStyle.fontSize = 30;
	}
	public void Update () {
		// _done makes this run once, even if the manager flag stays set.
		if (GCManager.listOfGamesDone && !_done)
		{
			SetList();
			GCManager.loading = false;			
			
			GCManager.MakeCall (GCManager.APICall.RetrieveDetails);
			_done = true;
		}
	}
	public void Draw()
	{
		if (_done)
		{
			GCGUIExt.DrawTexture(new Rect(0,0,GCInfo.MAX_WIDTH,GCInfo.MAX_HEIGHT),bgImage);
			for (int i = 0; i < gameList.Count; i++)
			{
				GameItem item = gameList[i];
				
				// When a game has no image, the style keeps its last background, which after the
				// first game is the frame texture set below.
				if (item.gameImage != null)
				{
					buttonStyle.normal.background = item.gameImage;
				}
				
				
				buttonStyle.normal.textColor = Color.black;
				buttonStyle.alignment = TextAnchor.UpperCenter;
				
				if (GCGUIExt.AspectButton(item.itemPos," ",buttonStyle,button))
				{
					Application.OpenURL(item.gameLink);
				}
				
				
				// The name label sits just under the button's aspect-fitted rect, lableSize (45)
				// tall, with word wrapping.
				Rect aPos = GCGUIExt.GetAspectbuttonRect(item.itemPos);
				buttonStyle.normal.background = button;
				buttonStyle.font = GCGUIExt.getRightFont(GCGUIExt.FontType.Small);
				buttonStyle.wordWrap = true;
				
				GUI.Label(new Rect(aPos.x,aPos.y+aPos.height,aPos.width+5,lableSize),item.gameName,buttonStyle);
				
			}
			
			// skipButton is created in SetList, which Update runs before setting _done, so the
			// style already exists here.
			if(GCGUIExt.Button(skipRect," ",skipButton))
			{
				if (Application.internetReachability != NetworkReachability.NotReachable)
				{
					if (GCManager.notificationCheckDone)
					{
						GCManager.showNotificationAdd ();
					}
					else
					{
						GCManager.GoToPage(GCManager.PageName.NextScene);
					}
				}
				else
				{
					GCManager.GoToPage(GCManager.PageName.NextScene);
				}
			}
		}
	}
	
	private void SetList()
	{
		Rect pos = startPos;
		
		if (!GCInfo.portraitMode)
			ObjectsPerRow = 3;
		
		
		List<int> plist = new List<int>();
		
		for (int i = 0; i < GCManager.gameList.Count; i++)
		{
			plist.Add(i);
		}
		
		// The games are shuffled, and the first three are shown, or fewer when the manager's
		// list holds fewer games.
		plist.Shuffle();
		for (int i = 0; i < 3 && i < plist.Count; i++)
		{
			// Layout from startPos (420, 400): in portrait, game 1 moves 160 right to x 580, and
			// game 2 wraps back to x 420 at y 640. In landscape, 2 % 3 is not 0, so game 2 goes to
			// x 740 on the same row.
			if (i%ObjectsPerRow != 0)
			{
				pos.x += 160;;
			}
			else if (i!= 0 && i%2 == 0)
			{
				pos.x = startPos.x;
				pos.y += 240;
			}
			
			GameItem item = new GameItem();
			
			item.gameName = GCManager.gameList[plist[i]].itemName;
			// The link is carried in the manager item's itemScore field.
			item.gameLink = GCManager.gameList[plist[i]].itemScore;
			item.gameImage = GCManager.gameList[plist[i]].itemImage;
			
			item.itemPos = pos;
			gameList.Add(item);
		}
		
		// The scroll content ends at the last row's y plus the label height; this is skipped when
		// no games were added.
		if (gameList.Count > 0)
			scrollEndRect = new Rect(scrollRect.x,scrollRect.y-10,scrollRect.width-45,gameList[gameList.Count-1].itemPos.y+lableSize);


		skipButton = new GUIStyle ();
		skipButton.normal.background = Resources.Load ("GcGameList/Continue_on") as Texture2D;
		skipButton.active.background = Resources.Load ("GcGameList/Continue_off") as Texture2D;
		skipButton.hover.background = Resources.Load ("GcGameList/Continue_off") as Texture2D;

		scrollStyle.normal.background = Resources.Load ("GcGameList/Scrolling_bg") as Texture2D;
	}
}
