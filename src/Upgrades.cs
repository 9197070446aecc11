/*
 * Upgrades screen whose only exit is back to the store. Escape calls GoBack, which switches to
 * PreviousScreen as the store sets it.
 */
using UnityEngine;

public class Upgrades : MonoBehaviour 
{
	public GameObject m_Store;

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

		if (GameObject.Find ("New Game Object") != null) {
			Destroy(GameObject.Find ("New Game Object"));
		}
	}	
	
	public void SwitchTo(ScreenType nextScreen)
	{
		// Any target other than eST_Store leaves this empty object active, and Update destroys it
		// by name.
		GameObject goToScreen = new GameObject();
		
		switch (nextScreen) 
		{
		case ScreenType.eST_Store:
			goToScreen = m_Store;
			break;
		}
		
		goToScreen.SetActive(true);
		gameObject.SetActive(false);	
	}
	
	public void GoBack()
	{
		SwitchTo(m_prevScreen);
	}
}
