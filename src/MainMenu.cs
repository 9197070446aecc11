/*
 * Controls the main menu. It records itself as the previous screen and quits on Escape. It
 * switches screens by activating the target object and deactivating itself, and it tells the
 * Campaign and Store targets which screen came before them.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
	public ScreenType PreviousScreen
	{
		get{ return m_prevScreen; }
	}

	public GameObject m_Campaign;
	public GameObject m_Settings;
	public GameObject m_Leaderboards;
	public GameObject m_Achievements;
	public GameObject m_Store;
	ScreenType m_prevScreen;

	// Use this for initialization
	void Start () 
	{
		m_prevScreen = ScreenType.eST_MainMenu;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			Application.Quit();
		}

		// Destroys one object per frame with the default name Unity gives to new GameObject(),
		// such as the one SwitchTo creates.
		if (GameObject.Find ("New Game Object") != null)
			Destroy (GameObject.Find ("New Game Object"));
	}

	public void SwitchTo(ScreenType nextScreen)
	{
		// Each listed case replaces this empty object. A ScreenType with no case activates the
		// empty object instead.
		GameObject Next = new GameObject ();
		switch (nextScreen) 
		{
		case ScreenType.eST_Campaign :
		{
			Next = m_Campaign;
			Next.GetComponent<Campaign>().PreviousScreen = m_prevScreen;
			break;
		}
		case ScreenType.eST_Achievements :
		{
			Next = m_Achievements;
			break;
		}
		case ScreenType.eST_Leaderboards :
		{
			Next = m_Leaderboards;
			break;
		}
		case ScreenType.eST_Settings :
		{
			Next = m_Settings;
			break;
		}
		case ScreenType.eST_Store :
		{
			Next = m_Store;
			Next.GetComponent<Store>().PreviousScreen = m_prevScreen;
			break;
		}
		}
		Next.SetActive (true);
		this.gameObject.SetActive (false);
	}
}
