using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The contest leaderboard page: the contest's rows from GCManager's list, 115 canvas units apart in a scroll view,
/// and the player's own contest rank under them. OK goes back to the contest terms page.
/// </summary>
public class GCContestLeaderBoard : ScriptableObject
{
	/// <summary>
	/// The player's contest rank, score and name, set by GCManager's rank call; an empty rank is not shown.
	/// </summary>
	public static string Myrank = string.Empty;
	public static string score = "0";
	public static string name = string.Empty;

	private Rect scrollRect;
	private Rect rankRect;
	private Rect okRect;
	private Vector2 scrollPosition;
	private bool readyToDisplay = false;

	private Texture2D bgImage = null;
	private Texture2D textFrame = null;
	private GUIStyle buttonStyle;
	private GUIStyle scoreStyle;
	private GUIStyle okButton;

	private List<GCManager.GameChangerItem> cList;

	public void Start()
	{
		bgImage = Resources.Load("GcLogin/BGL") as Texture2D;
		textFrame = Resources.Load("GcLeader/Box_outline") as Texture2D;

		okButton = new GUIStyle();
		okButton.normal.background = Resources.Load("GcLogin/ok_off") as Texture2D;
		okButton.active.background = Resources.Load("GcLogin/ok_on") as Texture2D;
		okButton.hover.background = Resources.Load("GcLogin/ok_on") as Texture2D;

		buttonStyle = new GUIStyle();
		buttonStyle.normal.textColor = Color.white;
		buttonStyle.normal.background = textFrame;
		buttonStyle.alignment = TextAnchor.MiddleLeft;
		buttonStyle.padding.left = GCInfo.ConverterWidth(20);

		scoreStyle = new GUIStyle();
		scoreStyle.normal.textColor = Color.white;
		scoreStyle.alignment = TextAnchor.MiddleRight;

		cList = new List<GCManager.GameChangerItem>();
		scrollPosition = new Vector2();

		// Centred on the canvas, so one layout serves both orientations.
		scrollRect = new Rect(GCInfo.MAX_WIDTH / 2f - 350f, 80f, 700f, 500f);
		rankRect = new Rect(GCInfo.MAX_WIDTH / 2f - 350f, 590f, 700f, 60f);
		okRect = new Rect(GCInfo.MAX_WIDTH / 2f - 107f, 670f, 214f, 69f);

		GCManager.MakeCall(GCManager.APICall.ContestLeaderBoard);
		GCManager.MakeCall(GCManager.APICall.GetContestRank1);
	}

	public void Update()
	{
		if (GCManager.leaderBoardReady)
		{
			cList = new List<GCManager.GameChangerItem>(GCManager.alltimeList);
			scrollPosition.y = 0;
			GCManager.leaderBoardReady = false;
			readyToDisplay = true;
			GCManager.loading = false;
		}
	}

	public void Draw()
	{
		if (readyToDisplay)
		{
			GCGUIExt.DrawTexture(new Rect(0, 0, GCInfo.MAX_WIDTH, GCInfo.MAX_HEIGHT), bgImage);

			scrollPosition = GUI.BeginScrollView(GCInfo.Converter(scrollRect), scrollPosition,
			                                     GCInfo.Converter(new Rect(0, 0, scrollRect.width, cList.Count * 115f)));
			for (int i = 0; i < cList.Count; i++)
			{
				Rect itemPos = new Rect(0, i * 115f, scrollRect.width, 110f);
				GCGUIExt.Button(itemPos, cList[i].itemName, buttonStyle);
				GCGUIExt.Label(new Rect(itemPos.x, itemPos.y, itemPos.width - 50, itemPos.height), cList[i].itemScore, scoreStyle);
			}
			GUI.EndScrollView();

			if (Myrank != string.Empty)
			{
				GCGUIExt.Label(rankRect, Myrank + ".  " + name, buttonStyle);
				GCGUIExt.Label(new Rect(rankRect.x, rankRect.y, rankRect.width - 50, rankRect.height), score, scoreStyle);
			}

			if (GCGUIExt.Button(okRect, " ", okButton))
			{
				GCManager.ResetLeader();
				GCManager.GoToPage(GCManager.PageName.GSContestTC_Page);
			}
		}
	}
}
