/*
 * Draws a level-selection screen with immediate-mode GUI. Start sets m_InGame to true, so OnGUI
 * draws a background, a shadowed title and ten level buttons in two columns, plus a Main Menu
 * button. The splash branch only draws while m_InGame is false, and Update switches it back on a
 * space key or any touch. Clicking a button disables this component, activates every object in
 * m_LoadObjects and loads the scene named at the matching index of m_LevelNames through
 * customApplication.LoadLevel; Escape loads MainMenu at any time.
 */
using UnityEngine;

public class Intro_Temp : MonoBehaviour
{
    public Texture m_Background;
    public Texture m_Splash;

    GUIContent m_ContentToMeasure;
	Vector2 m_TitleSize;
	string m_Title;
	Rect m_TitleRect;

	/// <summary>
	/// Vertical step between button rows; Start sets it to 20, but OnGUI overwrites it with 60 on
	/// every draw.
	/// </summary>
	float m_OffsetY;


	bool m_InGame;

	/// <summary>
	/// Indices 0 to 4 back the Palace buttons and 5 to 9 the Courtroom buttons, so the array needs
	/// at least ten entries.
	/// </summary>
	public string[] m_LevelNames;
	public GameObject[] m_LoadObjects;
    // Use this for initialization
    void Start ()
    {
        m_OffsetY = 20;
		m_InGame = true;
    }
	
	// Update is called once per frame
	void Update ()
	{
		// Escape is checked before anything else and works on both the splash and the menu.
		if (Input.GetKeyDown (KeyCode.Escape))
        {
            customApplication.LoadLevel("MainMenu");
        }

		if (!m_InGame)
		{
			// Any touch or the space key leaves the splash; there is no way back to it here.
			if (Input.GetKeyDown (KeyCode.Space) || (Input.touchCount > 0))
			{
				m_InGame = true;
			}
		}
	}

    void OnGUI ()
    {
        if (m_InGame) 
		{
			// Draws the background at twice its pixel size, centred on screen. A 512x256 texture
			// on 1920x1080 gives the rect (448, 284, 1024, 512).
			GUI.DrawTexture (new Rect((Screen.width/2) - m_Background.width*1.0f, (Screen.height/2) - m_Background.height*1.0f, m_Background.width*2.0f, m_Background.height*2.0f), m_Background);
			
			//Title Shadow
			m_Title = "Level Selection";
			m_ContentToMeasure = new GUIContent (m_Title);
			m_TitleSize = GUI.skin.label.CalcSize( m_ContentToMeasure );
			// The top edge is Screen.height/2 - Screen.height/2.2, about 4.5% of the height, minus
			// half the label height: about 49 px on a 1080-high screen, before that offset. Ten
			// extra pixels are added to the height.
			m_TitleRect =  new Rect (Screen.width/2 - m_TitleSize.x/2.0f, Screen.height/2 - Screen.height/2.2f - m_TitleSize.y/2.0f, m_TitleSize.x, m_TitleSize.y + 10 );

			// The title is drawn in black and the colour reset to white, so later controls are not
			// tinted.
			GUI.contentColor = Color.black;
			GUI.Label (m_TitleRect, m_Title);
			GUI.contentColor = Color.white;

			//Title 
			m_Title = "      \t\t\t\tLevel Selection\t\t\t\t      ";
			m_ContentToMeasure = new GUIContent (m_Title);
			m_TitleSize = GUI.skin.label.CalcSize( m_ContentToMeasure );
			m_TitleRect =  new Rect (Screen.width/2 - m_TitleSize.x/2.0f, Screen.height/2 - Screen.height/2.2f - m_TitleSize.y/2.0f, m_TitleSize.x, m_TitleSize.y + 10 );

			//First Column
			m_OffsetY = 60;
			float startY = 0;
			// Columns sit Screen.width/8 left and right of the title's x, so 240 px on a 1920-wide
			// screen; rows sit 60 px apart.
			float leftX = 8;
			Rect buttonRect;
			startY += m_OffsetY;
			buttonRect = new Rect (m_TitleRect.x - Screen.width/leftX, m_TitleRect.y + startY, m_TitleRect.width, m_TitleRect.height + 10);
			if (GUI.Button(buttonRect, "Palace 1"))
			{
				// Disabling the component stops further OnGUI calls, so the buttons are not drawn
				// or clicked again while the level loads.
				enabled = false;
				for (int i = 0; i < m_LoadObjects.Length; ++i)
				{
					m_LoadObjects[i].SetActive(true);
				}
				customApplication.LoadLevel(m_LevelNames[0]);
			}
			startY += m_OffsetY;
			buttonRect = new Rect (m_TitleRect.x - Screen.width/leftX, m_TitleRect.y + startY, m_TitleRect.width, m_TitleRect.height + 10);
			if (GUI.Button(buttonRect, "Palace 2"))
			{
				enabled = false;
				for (int i = 0; i < m_LoadObjects.Length; ++i)
				{
					m_LoadObjects[i].SetActive(true);
				}
				customApplication.LoadLevel(m_LevelNames[1]);
			}		
			startY += m_OffsetY;
			buttonRect = new Rect (m_TitleRect.x - Screen.width/leftX, m_TitleRect.y + startY, m_TitleRect.width, m_TitleRect.height + 10);
			if (GUI.Button(buttonRect, "Palace 3"))
			{
				enabled = false;
				for (int i = 0; i < m_LoadObjects.Length; ++i)
				{
					m_LoadObjects[i].SetActive(true);
				}
				customApplication.LoadLevel(m_LevelNames[2]);
			}
			startY += m_OffsetY;
			buttonRect = new Rect (m_TitleRect.x - Screen.width/leftX, m_TitleRect.y + startY, m_TitleRect.width, m_TitleRect.height + 10);
			if (GUI.Button(buttonRect, "Palace 4"))
			{
				enabled = false;
				for (int i = 0; i < m_LoadObjects.Length; ++i)
				{
					m_LoadObjects[i].SetActive(true);
				}
				customApplication.LoadLevel(m_LevelNames[3]);
			}		
			startY += m_OffsetY;
			buttonRect = new Rect (m_TitleRect.x - Screen.width/leftX, m_TitleRect.y + startY, m_TitleRect.width, m_TitleRect.height + 10);
			if (GUI.Button(buttonRect, "Palace 5"))
			{
				enabled = false;
				for (int i = 0; i < m_LoadObjects.Length; ++i)
				{
					m_LoadObjects[i].SetActive(true);
				}
				customApplication.LoadLevel(m_LevelNames[4]);
			}
			
			// The second column restarts at the first row so it lines up beside the first column.
			startY = 0;//Reset height just for the second column
			startY += m_OffsetY;
			buttonRect = new Rect (m_TitleRect.x + Screen.width/leftX, m_TitleRect.y + startY, m_TitleRect.width, m_TitleRect.height + 10);
			if (GUI.Button(buttonRect, "Courtroom 1"))
			{
				enabled = false;
				for (int i = 0; i < m_LoadObjects.Length; ++i)
				{
					m_LoadObjects[i].SetActive(true);
				}
				customApplication.LoadLevel(m_LevelNames[5]);
			}
			startY += m_OffsetY;
			buttonRect = new Rect (m_TitleRect.x + Screen.width/leftX, m_TitleRect.y + startY, m_TitleRect.width, m_TitleRect.height + 10);
			if (GUI.Button(buttonRect, "Courtroom 2"))
			{
				enabled = false;
				for (int i = 0; i < m_LoadObjects.Length; ++i)
				{
					m_LoadObjects[i].SetActive(true);
				}
				customApplication.LoadLevel(m_LevelNames[6]);
			}		
			startY += m_OffsetY;
			buttonRect = new Rect (m_TitleRect.x + Screen.width/leftX, m_TitleRect.y + startY, m_TitleRect.width, m_TitleRect.height + 10);
			if (GUI.Button(buttonRect, "Courtroom 3"))
			{
				enabled = false;
				for (int i = 0; i < m_LoadObjects.Length; ++i)
				{
					m_LoadObjects[i].SetActive(true);
				}
				customApplication.LoadLevel(m_LevelNames[7]);
			}
			startY += m_OffsetY;
			buttonRect = new Rect (m_TitleRect.x + Screen.width/leftX, m_TitleRect.y + startY, m_TitleRect.width, m_TitleRect.height + 10);
			if (GUI.Button(buttonRect, "Courtroom 4"))
			{
				enabled = false;
				for (int i = 0; i < m_LoadObjects.Length; ++i)
				{
					m_LoadObjects[i].SetActive(true);
				}
				customApplication.LoadLevel(m_LevelNames[8]);
			}		
			startY += m_OffsetY;
			buttonRect = new Rect (m_TitleRect.x + Screen.width/leftX, m_TitleRect.y + startY, m_TitleRect.width, m_TitleRect.height + 10);
			if (GUI.Button(buttonRect, "Courtroom 5"))
			{
				enabled = false;
				for (int i = 0; i < m_LoadObjects.Length; ++i)
				{
					m_LoadObjects[i].SetActive(true);
				}
				customApplication.LoadLevel(m_LevelNames[9]);
			}		

			startY += m_OffsetY;
			// Two steps leave an empty row before the Main Menu button, which is aligned with the
			// title's x rather than with either column.
			startY += m_OffsetY;
			buttonRect = new Rect (m_TitleRect.x, m_TitleRect.y + startY, m_TitleRect.width, m_TitleRect.height + 10);
			if (GUI.Button(buttonRect, "Main Menu"))
			{
				enabled = false;
				for (int i = 0; i < m_LoadObjects.Length; ++i)
				{
					m_LoadObjects[i].SetActive(true);
				}
				customApplication.LoadLevel("MainMenu");
			}			
		} 
		else 
		{            
            // The splash is stretched over the full screen regardless of its aspect ratio.
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), m_Splash);
        }
    }
}
