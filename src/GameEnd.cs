/*
 * End-of-game screen: SwitchTo loads the main menu scene or reloads the current one for a retry.
 * Update destroys any "New Game Object".
 */
using UnityEngine;

public class GameEnd : MonoBehaviour 
{
	void Start () 
	{
	
	}
	
	void Update () 
	{
		if(GameObject.Find ("New Game Object") != null)
		{
			Destroy (GameObject.Find ("New Game Object")); 
		}
	}

	public void SwitchTo(ScreenType screenType)
	{
		switch (screenType) 
		{
		case ScreenType.eST_MainMenu:
			Application.LoadLevel ("MainMenu");
			break;
		case ScreenType.eST_Retry:
			Application.LoadLevel(Application.loadedLevelName);
			break;
		}
	}
}
