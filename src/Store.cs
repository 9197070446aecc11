/*
 * Store screen that moves between sibling screens by activating the target and deactivating
 * itself. Escape goes back to PreviousScreen, which holds the enum's zero value unless it is set
 * first.
 */
using UnityEngine;

public class Store : MonoBehaviour 
{
	public GameObject m_Campaign;
	public GameObject m_Settings;
	public GameObject m_Leaderboards;
	public GameObject m_Achievements;
	public GameObject m_MainMenu;
	public GameObject m_Weapons;
	public GameObject m_Upgrades;
	private ScreenType m_prevScreen;
	public ScreenType PreviousScreen
	{
		get { return m_prevScreen; }
		set { m_prevScreen = value; }
	}
		
	void Start () 
	{
	}
	
	void Update () 
	{
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			GoBack();
		}

		if (GameObject.Find ("New Game Object") != null) 
		{
			// Removes by name the empty object that SwitchTo creates, one per frame.
			Destroy(GameObject.Find ("New Game Object"));
		}
	}

	public void SwitchTo(ScreenType nextScreen)
	{
		GameObject goToScreen = new GameObject();
		
		// Each case replaces the freshly created empty object with the matching screen, which is
		// activated while the store is hidden.
		switch (nextScreen) 
		{
		case ScreenType.eST_Campaign:
			goToScreen = m_Campaign;
			break;
		case ScreenType.eST_Achievements:
			goToScreen = m_Achievements;
			break;
		case ScreenType.eST_Leaderboards:
			goToScreen = m_Leaderboards;
			break;
		case ScreenType.eST_Settings:
			goToScreen = m_Settings;
			break;
		case ScreenType.eST_Weapons:
			goToScreen = m_Weapons;
			// Setting the store as previous makes Escape on the weapons or upgrades screen come
			// back here.
			goToScreen.GetComponent<Weapons>().PreviousScreen = ScreenType.eST_Store;
			break;
		case ScreenType.eST_Upgrades:
			goToScreen = m_Upgrades;
			goToScreen.GetComponent<Upgrades>().PreviousScreen = ScreenType.eST_Store;
			break;
		case ScreenType.eST_MainMenu:
			goToScreen = m_MainMenu;
			break;
		}
		
		// A value with no case, such as eST_Store, activates only the empty object and still hides
		// the store.
		goToScreen.SetActive(true);
		gameObject.SetActive(false);	
	}
	
	public void GoBack()
	{
		SwitchTo(m_prevScreen);
	}
}
