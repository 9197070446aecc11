/*
 * Victory screen. While m_Show is set, OnGUI saves head shots once, unlocks a scene-based
 * achievement, refreshes accuracy, and draws the background, titles, navigation buttons, share
 * button, score labels and ticking numbers. Public rects hold normalized centre and size values,
 * converted on every draw. Update rescales fonts to the screen width and advances the
 * TickingManager only while m_Show is true. Scores accumulate through AddScoreCardData, with index
 * 1 holding head shots.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class VictoryScreen : MonoBehaviour 
{
	public Texture m_BackGround, m_BloodSmear , m_ObtevioLogo, m_FBLogo ;
	public Font m_Font;
	public GUIStyle m_ButtonStyle;

	private GUIStyle m_Title, m_SubTitle;
	private GUIStyle[] m_ScoreCardFieldsGUIStyle, m_ScoreCardDataGUIStyle;
	private string[] m_ScoreFields;
	private int[] m_ScoreData;
	private int m_FontSize;


	private Rect m_BackgroundRect, m_ObtevioLogoRect, m_MasterRatingRect;
	private Rect[] m_Buttons;
	
	public bool m_Show;
	public Rect m_MainMenuButton, m_RestartButton, m_NextlevelButton, m_facebookRect, m_facebookShareRect;
	public GUIStyle FaceBookBUttonStyle;
	
	public Rect m_victoryTitle;
	public Rect m_TitleRect, m_SubTitleRect;
	public Rect m_FirstScoreTextRect;
	public float heightOffsetForScore;
	public Rect m_FirstScoreNumberRect;
	
	private TickingManager m_tickingManager;
	public Texture m_MedalTexture;
	
	private bool SaveheadShotData;
	
	
	///<summary>
	/// To Get the rect in Screen space from the normalized units
	///</summary>
	public static Rect ConvertRectToScreenSpace(float x, float y, float width, float height)
	{
		// x and y are the centre as screen fractions. On a 1000x500 screen, (0.5, 0.5, 0.2, 0.1)
		// gives a 200x50 rect at (400, 225).
		float newX = x * Screen.width;
		float newY = y * Screen.height;

		float newWidth = width * Screen.width;
		float newHeight = height * Screen.height;
		return (new Rect(newX - newWidth/2, newY - newHeight/2, newWidth, newHeight));
	}

	public static Rect ConvertRectToScreenSpace(Rect rect)
	{
		// Same conversion for a Rect whose x and y hold the centre, as used by every layout field
		// and the TickingManager.
		float newX = rect.x * Screen.width;
		float newY = rect.y * Screen.height;

		float newWidth = rect.width * Screen.width;
		float newHeight = rect.height * Screen.height;

		return (new Rect(newX - newWidth/2, newY - newHeight/2, newWidth, newHeight));
	}

	/// <summary>
	/// Counts consecutive levels won without a health potion: reset to 0 when the StatTracker on
	/// the HUD-tagged object reports one was used, otherwise incremented. This needs that tagged
	/// object to exist.
	/// </summary>
	void OnEnable()
	{
		if(GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().IsUsedHealthPotion())
		{
			PlayerPrefs.SetInt("LevelsWithoutHealth", 0);
		}
		else
		{
			PlayerPrefs.SetInt("LevelsWithoutHealth", PlayerPrefs.GetInt("LevelsWithoutHealth") + 1);
		}

	}
	void Start () 
	{
		// The loops below and in OnGUI run to these lengths, so only the first three entries of
		// m_ScoreFields are shown.
		m_ScoreCardFieldsGUIStyle = new GUIStyle[3];
		m_ScoreCardDataGUIStyle = new GUIStyle[3];


		m_BackgroundRect = new Rect(0,0,Screen.width,Screen.height);
		m_ScoreFields = new string[] {"accuracy","headshots","coins earned","multi kills"};
		// AddScoreCardData indexes this array directly, so ScoreCardValues casts must fall in
		// 0..2.
		m_ScoreData = new int[3];


		m_Buttons = new Rect[]{
			new Rect(Screen.width/2 - Screen.width/4 -m_BloodSmear.width/2, Screen.height/2 + Screen.height/4 + Screen.height/8, m_BloodSmear.width, m_BloodSmear.height),
			new Rect(Screen.width/2 + Screen.width/4 - m_BloodSmear.width/2, Screen.height/2 + Screen.height/4 + Screen.height/8, m_BloodSmear.width, m_BloodSmear.height)
		};

		InitScoreCardText();

		m_Show = false;
		SaveheadShotData = false;
		m_tickingManager = new TickingManager(m_MedalTexture);
	}

	void InitScoreCardText()
	{
		GUIStyleState gUIStateNormal = new GUIStyleState();
		gUIStateNormal.textColor = Color.white;
		
		// These sizes are only initial, since ChangeFontSize overwrites every style from the
		// screen width on each Update.
		m_FontSize = 70;
		m_Title = new GUIStyle();
		m_Title.active = gUIStateNormal; 
		m_Title.normal = gUIStateNormal;
		m_Title.alignment = TextAnchor.MiddleCenter;
		m_Title.font = m_Font;
		m_Title.fontSize = m_FontSize;
		m_Title.fontStyle = FontStyle.Bold;

		m_FontSize = 20;
		m_SubTitle = new GUIStyle();
		m_SubTitle.active = gUIStateNormal; 
		m_SubTitle.normal = gUIStateNormal;
		m_SubTitle.alignment = TextAnchor.MiddleCenter;
		m_SubTitle.font = m_Font;
		m_SubTitle.fontSize = m_FontSize;

		for(int i = 0; i < m_ScoreCardFieldsGUIStyle.Length; i++)
		{
			m_FontSize = 25;
			m_ScoreCardFieldsGUIStyle[i] = new GUIStyle();
			m_ScoreCardFieldsGUIStyle[i].active = gUIStateNormal;
			m_ScoreCardFieldsGUIStyle[i].normal = gUIStateNormal;
			m_ScoreCardFieldsGUIStyle[i].alignment = TextAnchor.MiddleRight;
			m_ScoreCardFieldsGUIStyle[i].font = m_Font;
			m_ScoreCardFieldsGUIStyle[i].fontSize = m_FontSize;
		}

		for(int i = 0; i < m_ScoreCardDataGUIStyle.Length; i++)
		{
			m_FontSize = 25;
			m_ScoreCardDataGUIStyle[i] = new GUIStyle();
			m_ScoreCardDataGUIStyle[i].active = gUIStateNormal;
			m_ScoreCardDataGUIStyle[i].normal = gUIStateNormal;
			m_ScoreCardDataGUIStyle[i].alignment = TextAnchor.MiddleLeft;
			m_ScoreCardDataGUIStyle[i].font = m_Font;
			m_ScoreCardDataGUIStyle[i].fontSize = m_FontSize;
		}
	}

	public void AddScoreCardData(ScoreCardValues valueType, int data)
	{
		// Values add to any earlier total for that type instead of replacing it.
		m_ScoreData[(int)valueType] += data;
	}

	public int ScorecardData()
	{
		// Index 1 is the head-shot count, the same value saved and uploaded below.
		return m_ScoreData[1];
	}

	void SaveHeadShotInPlayerPrefs() {
		// OnGUI calls this on every event while shown; the flag ensures the PlayerPrefs total is
		// added to once and the upload starts once.
		if(!SaveheadShotData)
		{
			PlayerPrefs.SetInt("HeadShots", PlayerPrefs.GetInt("HeadShots") +  m_ScoreData[1]);
			SaveheadShotData = true;

			StartCoroutine("SendDailyData");
		}
	}

	IEnumerator SendDailyData()
	{

		// Sends the head-shot count and GCManager.gc_token as query parameters; the coroutine
		// waits for the request, and only a failure is logged.
		WWW senddata = new WWW("http://203.0.113.10/GSCommonBoardDev/scoreManager.php?action=update&app_token=YOUR_APP_TOKEN&fid=0&uid="+GCManager.gc_token+"&value="+m_ScoreData[1]+"&time=0&money=0&daily=true&weekly=true&monthly=true");
		yield return senddata;
		if (senddata.error == null)
		{
		}
		else
		{
			Debug.Log("Sending daily data failed");
		}
	}

	void OnGUI () 
	{
		if(m_Show == true)
		{
			SaveHeadShotInPlayerPrefs();
			// The achievement is picked by scene name: CourtRoom or PalaceGrounds scenes
			// containing "05", or any Tutorial scene. The unlock is called on every OnGUI pass
			// while shown.
			if(Application.loadedLevelName.Contains("CourtRoom"))
			{
				if(Application.loadedLevelName.Contains("05"))
				{
					Achivement.unlock(Achivement.achivements.Allthekingsmen);
				}
			}
			else if(Application.loadedLevelName.Contains("PalaceGrounds"))
			{
				if(Application.loadedLevelName.Contains("05"))
				{
					Achivement.unlock(Achivement.achivements.Enemyatthegates);
				}
			}
			else if(Application.loadedLevelName.Contains("Tutorial"))
			{
				Achivement.unlock(Achivement.achivements.DronaTutelage);
			}
		


			// Accuracy is re-read on every call, overwriting anything added at index 0.
			m_ScoreData[0] = (int)gameObject.GetComponent<StatTracker>().GetAccuracy();

			GUI.DrawTexture(m_BackgroundRect, m_BackGround);
			GUI.DrawTexture(ConvertRectToScreenSpace(m_TitleRect), m_BloodSmear);
			GUI.Label(ConvertRectToScreenSpace(m_victoryTitle), "VICTORY!", m_Title);
			GUI.Label(ConvertRectToScreenSpace(m_SubTitleRect), "your enemies tremble in fear!", m_SubTitle);


			if(GUI.Button(ConvertRectToScreenSpace(m_MainMenuButton), "Main Menu" , m_ButtonStyle))
			{
				Application.LoadLevel("MainMenu");
			}
			
			if(GUI.Button(ConvertRectToScreenSpace(m_RestartButton), "Retry" , m_ButtonStyle))
			{
				Application.LoadLevel(Application.loadedLevel);
			}
			if(GUI.Button(ConvertRectToScreenSpace(m_NextlevelButton), "Next Level" , m_ButtonStyle))
			{
				// Loads the next scene by build index after the current one.
				Application.LoadLevel(Application.loadedLevel + 1);
			}

			if(GUI.Button(ConvertRectToScreenSpace(m_facebookRect), string.Empty, FaceBookBUttonStyle)){
			}

			GUI.Label(ConvertRectToScreenSpace(m_facebookShareRect), "Share", FaceBookBUttonStyle);

			for(int i = 0; i < m_ScoreCardFieldsGUIStyle.Length ; i++)
			{
				// Rows are stacked by heightOffsetForScore in normalized units; an offset of 0.1
				// puts the third row at y + 0.2.
				Rect rect = new Rect(m_FirstScoreTextRect.x, m_FirstScoreTextRect.y + (heightOffsetForScore * i), m_FirstScoreTextRect.width, m_FirstScoreTextRect.height);
				GUI.Label(ConvertRectToScreenSpace(rect), m_ScoreFields[i],m_ScoreCardFieldsGUIStyle[i]);
			}
			
			m_tickingManager.TickerManagerDraw(m_FirstScoreNumberRect, m_ScoreCardFieldsGUIStyle, heightOffsetForScore);
		}
	}

	void ChangeFontSize()
	{
		// All sizes follow screen width. At 1280 wide, 1/35 gives 36, the title at 5% gives 64 and
		// the subtitle at 2.5% gives 32.
		FaceBookBUttonStyle.fontSize = (int)(1.0f/35.0f * Screen.width);
		m_ButtonStyle.fontSize = (int)(1.0f/35.0f * Screen.width);

		foreach(GUIStyle guiStyle in m_ScoreCardDataGUIStyle)
		{
			guiStyle.fontSize = (int)(1.0f/35.0f * Screen.width);
		}

		foreach(GUIStyle guiStyle in m_ScoreCardFieldsGUIStyle)
		{
			guiStyle.fontSize = (int)(1.0f/35.0f * Screen.width);
		}

		m_Title.fontSize = (int)(50.0f/1000.0f * Screen.width);
		m_SubTitle.fontSize = (int)(25.0f/1000.0f * Screen.width);
	}

	void Update () 
	{
		ChangeFontSize();

		// m_Show acts as startUpdate, so the tick delay and counting begin only once the screen is
		// shown.
		m_tickingManager.TickerManagerUpdate(m_ScoreData, m_Show);
	}
}
