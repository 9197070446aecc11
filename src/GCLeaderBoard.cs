/*
 * Shows a leaderboard screen with two tabs: ranked players for three periods (today, weekly, all
 * time) and a list of rewards, all drawn with Unity's immediate-mode GUI. Start loads textures and
 * styles, lays out rects for the current orientation and asks GCManager for the first list. Update
 * polls GCManager.leaderBoardReady and, once data arrives, copies every manager list into
 * positioned rows. Draw uses GUI calls, so it belongs in an OnGUI pass, and it renders only after
 * that first copy; its tab buttons request missing lists through GCManager.MakeCall and then wait
 * for the next ready flag. Scroll turns touch drags inside the panel into scroll offsets with
 * decaying inertia.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[ExecuteInEditMode]
public class GCLeaderBoard : ScriptableObject {
	
	/// <summary>
	/// Panel rect passed through GCInfo.Converter; Scroll refreshes it on every call, and in this
	/// class it only tests whether a touch falls on the panel.
	/// </summary>
	public Rect panelTemplate = new Rect ();
	/// <summary>
	/// One drawable row, holding its text, score, link, image and a layout rect in unconverted
	/// units; the rect is fixed when the row is built.
	/// </summary>
	private struct LBItem{
		public string itemName;
		public string itemScore;
		public string link;
		public Texture2D itemImage;
		public Rect itemPos;
		public bool locked;
	}
	/// <summary>
	/// These are portrait defaults; Start calls SetRect, which replaces them with the set for the
	/// current orientation before anything is drawn.
	/// </summary>
	public Rect panelRect = new Rect(119f,390f,562f,640f);
	public Rect leaderButRect = new Rect(120f,390f,275f,58f);
	public Rect achieveButRect = new Rect(395f,390f,275f,58f);
	public Rect startPos = new Rect(120f,230f,550f,110f);
	public Rect logoRect = new Rect(90f,140f,645f,242f);
	public Rect gcPointRect = new Rect(100f,155f,250f,50f);
	public Rect tabsPanelRect = new Rect(120f,460f,555f,75f);
	public Rect todayTabRect = new Rect(165f,475f,115f,45f);
	public Rect weeklyTabRect = new Rect(345f,475f,115f,45f);
	public Rect alltimeTabRect = new Rect(520f,475f,115f,45f);
	public Rect okRect = new Rect(278f,1040f,212,68f);
	
	private float scrollVelocity = 0;
	private float timeTouchPhaseEnded = 0;
	const float inertiaDuration =0.5f;
	
	private Vector2 scrollPosition;
	
	/// <summary>
	/// Monthly is the period shown under the TODAY tab.
	/// </summary>
	private enum LeaderType { Monthly, Week, AllTime };
	private enum State {leaderBoard,achievementList};
	
	/// <summary>
	/// Besides choosing cList when data arrives, this decides which period tab gets the highlighted
	/// style.
	/// </summary>
	private LeaderType _leaderType = LeaderType.AllTime;
	private State currentTab;
	
	private Rect scrollRect;
	
	/// <summary>
	/// Stays false until Update first copies manager data, so Draw shows nothing while the first
	/// request is pending.
	/// </summary>
	private bool readyToDisplay = false;	
	
	private Texture2D bgImage = null;	
	private Texture2D logo = null;	
	private Texture2D textFrame = null;	
	private Texture2D loginBG = null;	
	private Texture2D panel = null;	
	private Texture2D leaderTabActive = null;	
	private Texture2D achievTabActive = null;
	private Texture2D tabsPanel = null;
	
	private GUIStyle buttonStyle;
	private GUIStyle redStyle;
	private GUIStyle emptyStyle;
	private GUIStyle scoreStyle;
	private GUIStyle okButton;
	private GUIStyle leaderButton;
	private GUIStyle achieveButton;
	private GUIStyle empty;
	/// <summary>
	/// Touch scroll state: _Y is the last touch y in top-down pixels, diff is the offset applied to
	/// scrollPosition each frame, _speed is the release speed that decays during inertia, and acc
	/// is the capped per-frame step.
	/// </summary>
	private float _Y;
	private float diff;
	private float _speed;
	private float acc;
	private bool _autoSlide = false;
	
	/// <summary>
	/// itemList holds reward rows, and the next three lists hold leaderboard rows per period; cList
	/// refers to one of those three and is not a copy.
	/// </summary>
	private List<LBItem> itemList;
	private List<LBItem> allTime;
	private List<LBItem> weeklyList;
	private List<LBItem> monthlyList;
	
	private List<LBItem> cList;
	/// <summary>
	/// Placeholder rows built by SetList; only their positions are read, to size the scroll
	/// content.
	/// </summary>
	private List<LBItem> posList;
	/// <summary>
	/// Must run before Update or Draw, because it creates the lists and styles they use.
	/// </summary>
	public void Start () {
		bgImage = Resources.Load("GcLogin/BG") as Texture2D;
		logo =  Resources.Load("GcLogin/GC_logo")as Texture2D;
		textFrame = Resources.Load("GcLeader/Box_outline")as Texture2D;
		panel = Resources.Load("GcLeader/Achievement_LB_BG")as Texture2D;
		loginBG = Resources.Load("GcLogin/Text_BG")as Texture2D;
		leaderTabActive = Resources.Load("GcLeader/Leaderboard_on")as Texture2D;
		achievTabActive = Resources.Load("GcLeader/Achievement_on")as Texture2D;
		tabsPanel = Resources.Load("GcLeader/Monthly_BG")as Texture2D;
		
		itemList = new List<LBItem> ();
		allTime = new List<LBItem> ();
		monthlyList = new List<LBItem> ();
		weeklyList = new List<LBItem> ();
		cList = new List<LBItem> ();
		posList = new List<LBItem> ();
		
		okButton = new GUIStyle ();
		okButton.normal.background = Resources.Load("GcLogin/ok_off")as Texture2D;
		okButton.active.background = Resources.Load("GcLogin/ok_on")as Texture2D;
		okButton.hover.background = Resources.Load("GcLogin/ok_on")as Texture2D;

		leaderButton = new GUIStyle ();
		leaderButton.normal.background = Resources.Load("GcLeader/Leaderboard_off")as Texture2D;
		leaderButton.active.background = Resources.Load("GcLeader/Leaderboard_on")as Texture2D;
		leaderButton.hover.background = Resources.Load("GcLeader/Leaderboard_on")as Texture2D;

		achieveButton = new GUIStyle ();
		achieveButton.normal.background = Resources.Load("GcLeader/Reward_off")as Texture2D;
		achieveButton.active.background = Resources.Load("GcLeader/Reward_on")as Texture2D;
		achieveButton.hover.background = Resources.Load("GcLeader/Reward_on")as Texture2D;

		redStyle = new GUIStyle();
		redStyle.normal.background = Resources.Load("GcLeader/Thisweek_btn")as Texture2D;
		redStyle.normal.textColor = Color.white;
		redStyle.alignment = TextAnchor.MiddleCenter;

		emptyStyle = new GUIStyle();
		emptyStyle.alignment = TextAnchor.MiddleCenter;

		empty = new GUIStyle();
		empty.normal.textColor = Color.white;
		empty.active.textColor = Color.white;
		empty.alignment = TextAnchor.MiddleCenter;

		buttonStyle = new GUIStyle();
		buttonStyle.normal.textColor = Color.white;
		buttonStyle.alignment = TextAnchor.MiddleLeft;

		scoreStyle = new GUIStyle();
		scoreStyle.normal.textColor = Color.white;
		scoreStyle.alignment = TextAnchor.MiddleRight;

		scrollPosition = new Vector2 ();

		diff = 0f;
		_speed = 0f;
		acc = 0f;

		// SetRect runs while currentTab still holds its default leaderBoard value, so the rewards
		// path below sets the scroll rect again.
		SetRect ();

		// A leaderTab of 0 opens on the all-time leaderboard; any other value opens on the reward
		// list.
		if (GCInfo.leaderTab == 0)
		{
			GCManager.MakeCall (GCManager.APICall.LeaderAllTime);
			_leaderType = LeaderType.AllTime;
			currentTab = State.leaderBoard;
		}
		else 
		{
			GCManager.MakeCall (GCManager.APICall.RewardList);
			currentTab = State.achievementList;
			if (GCInfo.portraitMode)
				scrollRect = new Rect (0, 450, 900, 580);
			else
				scrollRect = new Rect (0, 120, 1300, 580);

		}
	}

	/// <summary>
	/// Lays out every rect for portrait or landscape in unconverted units. The scroll rect depends
	/// on currentTab because the leaderboard tab has the period tabs above its rows. Landscape
	/// hides the logo with an empty rect and swaps in a landscape background.
	/// </summary>
	void SetRect()
	{
		if (GCInfo.portraitMode) 
		{
			panelRect = new Rect (119f, 390f, 562f, 640f);
			leaderButRect = new Rect (120f, 390f, 275f, 58f);
			achieveButRect = new Rect (395f, 390f, 275f, 58f);
			startPos = new Rect (120f, 120f, 550f, 110f);
			logoRect = new Rect (90f, 140f, 645f, 242f);
			gcPointRect = new Rect (100f, 155f, 250f, 50f);
			tabsPanelRect = new Rect (120f, 460f, 555f, 75f);
			todayTabRect = new Rect (119f, 475f, 185f, 45f);
			weeklyTabRect = new Rect (305f, 475f, 185f, 45f);
			alltimeTabRect = new Rect (490, 475f, 185f, 45f);
			okRect = new Rect (278f, 1040f, 212, 68f);

			if (currentTab == State.leaderBoard)
				scrollRect = new Rect (0, 535, 900, 480);
			else
				scrollRect = new Rect (0, 450, 900, 580);
		} 
		else 
		{
			panelRect = new Rect (290, 80, 700, 640);
			leaderButRect = new Rect (290, 80, 350, 58);
			achieveButRect = new Rect (640, 80, 350, 58);


			startPos = new Rect (295, 140, 690, 110);
			logoRect = new Rect(0,0,0,0);
			gcPointRect = new Rect (5, 80, 250, 50);
			tabsPanelRect = new Rect (295, 160, 695, 75);
			todayTabRect = new Rect (290, 175, 232f, 45);
			weeklyTabRect = new Rect (523, 175, 232f, 45);
			alltimeTabRect = new Rect (756, 175, 232f, 45);
			okRect = new Rect (1021f, 706f, 171f, 72f);
			
			if (currentTab == State.leaderBoard)
				scrollRect = new Rect (0, 230, 1300, 460);
			else
				scrollRect = new Rect (0, 120, 1300, 580);
			
			bgImage = Resources.Load("GcLogin/BGLS") as Texture2D;
		
		}
	}
	/// <summary>
	/// Scrolls every frame. When GCManager raises leaderBoardReady, it rebuilds the rows from all
	/// four manager lists and returns to the top; clearing the flag afterwards means each response
	/// is handled once.
	/// </summary>
	public void Update () {
		Scroll ();
		if (GCManager.leaderBoardReady)
		{
			// Fresh lists are allocated here because SetLeaderList appends to its destination.
			allTime =  new List<LBItem> ();
			monthlyList = new List<LBItem> ();
			weeklyList = new List<LBItem> ();
			cList = new List<LBItem> ();
			scrollPosition.y = 0;
			SetList ();
			SetLeaderList(GCManager.alltimeList, allTime);
			SetLeaderList(GCManager.weeklyList, weeklyList);
			SetLeaderList(GCManager.monthlyList, monthlyList);
			SetLeaderList(GCManager.rewardList, itemList);
			// cList follows _leaderType, so a period tab clicked before its data arrived is shown
			// once the response lands.
			if (_leaderType == LeaderType.Monthly)
				cList = monthlyList;
			else if (_leaderType == LeaderType.AllTime)
				cList = allTime;
			else 
				cList = weeklyList;
			GCManager.leaderBoardReady = false;
			readyToDisplay = true;
			GCManager.loading = false;
		}
	}
	public void Draw()
	{
		if (readyToDisplay)
		{
			GCGUIExt.DrawTexture(new Rect(0,0,GCInfo.MAX_WIDTH,GCInfo.MAX_HEIGHT),bgImage);
			GCGUIExt.DrawTexture(logoRect,logo);
			GCGUIExt.DrawTexture(panelRect,panel);
			buttonStyle.padding.left = 5;
			GCGUIExt.Label(gcPointRect,"GS: "+GCUserDetails.GetInstance().gcPoints,buttonStyle);

			// Leaderboard rows are drawn only when the chosen period has rows; otherwise the else
			// branch runs and draws the reward rows, even while the leaderboard tab is selected.
			if (currentTab == State.leaderBoard && cList.Count > 0)
			{
				// Content height is the bottom of the placeholder row at the last index. In
				// portrait with 10 rows, row 9 sits at 120 + 9*115 = 1155, so the content ends at
				// 1155 + 110 = 1265.
				scrollPosition = GUI.BeginScrollView(GCInfo.Converter( scrollRect),scrollPosition,
				                                     GCInfo.Converter(new Rect(0, 
				                                                               100, 
				                                                               760, 	
				                                                posList[cList.Count -1].itemPos.y+posList[cList.Count -1].itemPos.height)));

				// These texture picks are drawn over the two top tab buttons near the end of Draw.
				leaderTabActive = leaderButton.active.background;
				achievTabActive = achieveButton.normal.background;

				for (int i =0; i <cList.Count; i++)
				{
					LBItem item = cList[i];
					
					// The left padding keeps the name clear of the 70 px image drawn at x+20.
					buttonStyle.padding.left = GCInfo.ConverterWidth(100);
					buttonStyle.normal.background = textFrame;
					GCGUIExt.Button (item.itemPos,item.itemName,buttonStyle);
					
					// The score is right-aligned in the row rect shortened by 50, which leaves a
					// 50 px right margin.
					Rect scorePost = new Rect(item.itemPos.x,item.itemPos.y,item.itemPos.width-50,item.itemPos.height);
					GCGUIExt.Label(scorePost,item.itemScore,scoreStyle);
					
					Rect imagePos = new Rect(item.itemPos.x+20f,item.itemPos.y+20f,70f,70f);
					if (item.itemImage != null)
						GCGUIExt.DrawTextureAspect(imagePos,item.itemImage);
				}
				GUI.EndScrollView();
			}
			else
			{
				// Mathf.Max keeps the index at 0 when the reward list is empty, so a single
				// placeholder row sizes the content.
				scrollPosition = GUI.BeginScrollView(GCInfo.Converter(scrollRect),scrollPosition,
				                                     GCInfo.Converter(new Rect(0, 
				                                                               100, 
				                                                               760, 	
				                                                posList[Mathf.Max(GCManager.rewardList.Count -1, 0)].itemPos.y+posList[Mathf.Max(GCManager.rewardList.Count -1, 0)].itemPos.height)));
				
				leaderTabActive = leaderButton.normal.background;
				achievTabActive = achieveButton.active.background;
				
				for (int i =0; i <itemList.Count; i++)
				{
					LBItem item = itemList[i];
					
					// Rows whose name is the literal text "null" are skipped.
					if (item.itemName != "null")
					{
						buttonStyle.normal.background = textFrame;

						buttonStyle.padding.left = GCInfo.ConverterWidth(100);
						if (GCGUIExt.Button (item.itemPos,item.itemName,buttonStyle))
						{
							Application.OpenURL(item.link);
						}
						
						Rect scorePost = new Rect(item.itemPos.x,item.itemPos.y,item.itemPos.width-50,item.itemPos.height);
						GCGUIExt.Label(scorePost,item.itemScore,scoreStyle);
						
						Rect imagePos = new Rect(item.itemPos.x+20f,item.itemPos.y+15f,70f,70f);
						if (item.itemImage != null)
							GCGUIExt.DrawTextureAspect(imagePos,item.itemImage);
					}
				}
				GUI.EndScrollView();
			}

			// Each period tab shows cached rows at once. If the period is not already selected and
			// its list is empty, the tab requests the list instead. _leaderType is set in both
			// cases, so Update shows the rows when they arrive.
			if (currentTab == State.leaderBoard)
			{
				if (GCGUIExt.ButtonSmall (todayTabRect,"TODAY",empty))
				{
					if (_leaderType != LeaderType.Monthly && monthlyList.Count == 0)
					{
						GCManager.MakeCall(GCManager.APICall.LeaderMonthly);
						_leaderType = LeaderType.Monthly;
					}
					else 
					{
						cList = monthlyList;
						_leaderType = LeaderType.Monthly;
					}
				}
				else if (GCGUIExt.ButtonSmall (weeklyTabRect,"WEEKLY",empty))
				{
					if (_leaderType != LeaderType.Week && weeklyList.Count == 0)
					{

						GCManager.MakeCall(GCManager.APICall.LeaderWeekly);
						_leaderType = LeaderType.Week;
					}
					else 
					{
						_leaderType = LeaderType.Week;
						cList = weeklyList;
					}
				}
				else if (GCGUIExt.ButtonSmall (alltimeTabRect,"ALL TIME",empty))
				{
					if (_leaderType != LeaderType.AllTime && allTime.Count == 0)
					{

						GCManager.MakeCall(GCManager.APICall.LeaderAllTime);
						_leaderType = LeaderType.AllTime;
					}
					else 
					{
						_leaderType = LeaderType.AllTime;
						cList = allTime;
					}
				}

				// The selected period is drawn again in the highlighted style, on top of its plain
				// button.
				if (_leaderType == LeaderType.Monthly)
					GCGUIExt.ButtonSmall (todayTabRect,"TODAY",redStyle);
				else if (_leaderType == LeaderType.Week)
					GCGUIExt.ButtonSmall (weeklyTabRect,"WEEKLY",redStyle);
				else if (_leaderType == LeaderType.AllTime)
					GCGUIExt.ButtonSmall (alltimeTabRect,"ALL TIME",redStyle);
			}

			// Switching back from rewards always opens the weekly period, and it requests that
			// list only when it holds no rows.
			if (GCGUIExt.Button (leaderButRect," ",empty))
			{
				if (currentTab != State.leaderBoard)
				{
					_leaderType = LeaderType.Week;
					if (weeklyList.Count == 0)
					{
						GCManager.leaderBoardReady = false;
						GCManager.MakeCall(GCManager.APICall.LeaderWeekly);
					}
					else 
					{
						cList = weeklyList;
					}
				}
				currentTab = State.leaderBoard;
				if (GCInfo.portraitMode)
					scrollRect = new Rect (0, 535, 900, 480);
				else
					scrollRect = new Rect (0,230,1300, 460);
				
			}

			// Rewards are requested only when switching in while no reward rows exist. This tab
			// gets a taller scroll rect that starts higher, because the period tabs are not drawn
			// on it.
			if (GCGUIExt.Button (achieveButRect," ",empty))
			{
				if (currentTab != State.achievementList && itemList.Count == 0)
					GCManager.MakeCall(GCManager.APICall.RewardList);
				currentTab = State.achievementList;
				if (GCInfo.portraitMode)
					scrollRect = new Rect (0, 450, 900, 580);
				else
					scrollRect = new Rect (0, 120, 1300, 580);
			}

			// Drawn after the buttons so that the on or off texture chosen in the scroll branch
			// covers them.
			GCGUIExt.DrawTexture(leaderButRect, leaderTabActive);
			GCGUIExt.DrawTexture(achieveButRect, achievTabActive);

			// OK clears the leaderboard data in GCManager and moves on to the next scene.
			if (GCGUIExt.Button(okRect," ",okButton))
			{
				GCManager.ResetLeader();
				GCManager.GoToPage(GCManager.PageName.NextScene);
			}
		}
	}
	/// <summary>
	/// Appends one row per manager item to destList, stacking the rows from startPos 115 units
	/// apart (110 high plus a 5 gap). In portrait the rows land at y 120, 235, 350 and so on.
	/// </summary>
	private void SetLeaderList(List<GCManager.GameChangerItem> refList, List<LBItem> destList)
	{
		Rect pos = startPos;

		for (int i = 0; i < refList.Count; i++)
		{
			if (i < refList.Count)
			{
				LBItem item = new LBItem();
				item.itemName = refList[i].itemName;
				item.itemImage = refList[i].itemImage;
				item.itemPos = pos;
				item.itemScore = refList[i].itemScore;
				item.link = refList[i].link;
				pos.y+=115;
				destList.Add(item);
			}
		}
	}

	/// <summary>
	/// Adds a placeholder row for each entry of the longest list, at least 25, on the same 115 px
	/// grid; only their positions are read, to size the scroll content.
	/// </summary>
	private void SetList()
	{
		Rect pos = startPos;
		posList.Clear();
		int rows = Mathf.Max(25, GCManager.alltimeList.Count, GCManager.weeklyList.Count, GCManager.monthlyList.Count, GCManager.rewardList.Count);

		for (int i = 0; i < rows; i++)
		{
			LBItem item = new LBItem();
			
			item.itemName = "null";
			item.itemImage = loginBG;
			item.itemPos = pos;
			item.itemScore = (i*100).ToString();
			pos.y +=115; 
			posList.Add(item);
		}
	}
	/// <summary>
	/// Turns touches inside the panel into a vertical offset, which is subtracted from
	/// scrollPosition.y at the end of each call. A drag sets diff to the finger's travel since the
	/// last frame. On release, speed is |diff| / deltaTime, and a non-zero integer part starts an
	/// inertial slide. Example: a final 10 px move in a 0.02 s frame gives a speed of 500. On the
	/// next frame acc is 500 / 2 = 250, capped at 25, so the content moves 25 px in diff's
	/// direction, and the speed decays by 0.8 each frame.
	/// </summary>
	private void Scroll()
	{
		if (_autoSlide) 
		{
			if (Time.deltaTime == 0)
				Time.timeScale = 1.0f;
			
			acc = _speed / (Time.deltaTime * 100f); 
			if (acc > 25)
				acc = 25;
			_speed *= 0.8f;
			if (diff < 0) 
				diff = -acc;
			else
				diff = acc;
			// Once the speed is below 1, a second decay step runs and also leaves it below 1, so
			// the slide ends on this frame.
			if (_speed < 1f) {
				acc = _speed / (Time.deltaTime * 100f); 
				if (acc > 25)
					acc = 25;
				_speed *= 0.8f;
				if (diff < 0) 
					diff = -acc;
				else
					diff = acc;
				if (_speed < 1f) 
				{
					_autoSlide = false;
					_speed = 0f;
					diff = 0f;
				}
			}
		}
		panelTemplate = GCInfo.Converter (panelRect);
		foreach (Touch touch in Input.touches) {
			if (panelTemplate.Contains(touch.position)) {		
				
				
				if(touch.phase == TouchPhase.Began) 
				{
					_autoSlide = false;
					// Touch y counts up from the bottom of the screen; subtracting it from
					// Screen.height gives GUI's top-down y.
					_Y = Screen.height - touch.position.y;
				} 
				else if(touch.phase == TouchPhase.Moved) 
				{
					// Dragging up makes diff negative, and subtracting it below raises
					// scrollPosition.y, which moves toward later rows.
					diff = Screen.height - touch.position.y - _Y ;
					_Y = Screen.height - touch.position.y;
				}
				else if(touch.phase == TouchPhase.Stationary) 
				{
					// Holding still zeroes the step, so a release after a pause gives a speed of 0
					// and starts no slide.
					diff = 0f;
				}
				else if(touch.phase == TouchPhase.Ended) 
				{
					_speed = Mathf.Abs(diff)  / Time.deltaTime;
					if ((int)_speed != 0)
						_autoSlide = true;
					else
						diff = 0f;
				}
			}
		}
		scrollPosition.y -= diff;
	}
}
