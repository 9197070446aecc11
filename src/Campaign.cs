/*
 * Campaign page controller: Escape or GoBack switches to the screen stored in PreviousScreen.
 * SwitchTo activates the main menu or store object and deactivates this one.
 */
using UnityEngine;

public class Campaign : MonoBehaviour 
{
	public GameObject m_MainMenu;
	public GameObject m_Store;

	private ScreenType m_prevScreen;
	public ScreenType PreviousScreen
	{
		get{return m_prevScreen;}
		set{m_prevScreen = value;}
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
		if(GameObject.Find ("New Game Object") != null)
		{
			Destroy (GameObject.Find ("New Game Object")); 
		}
	}

	public void SwitchTo (ScreenType nextScreen) 
	{
		// Unity gives this placeholder the default name "New Game Object", which Update looks for
		// and destroys.
		GameObject nextPage = new GameObject();
		switch (nextScreen) 
		{
		case ScreenType.eST_MainMenu:
			nextPage = m_MainMenu;
			break;
		case ScreenType.eST_Store:
			nextPage = m_Store;
			// The store's own back navigation will return here.
			nextPage.GetComponent<Store>().PreviousScreen = ScreenType.eST_Campaign;
			break;
		}

		nextPage.SetActive (true);
		gameObject.SetActive(false);
	}

	public void GoBack()
	{
		SwitchTo(m_prevScreen);
	}
}
