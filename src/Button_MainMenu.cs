/*
 * Each listed main-menu button is wired to a handler by its button type in Start, then every
 * button is drawn on each GUI pass under the custom skin. Handlers either load another scene by
 * name or ask the MainMenu component on the same GameObject to switch screens.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class Button_MainMenu : MonoBehaviour
{
	public List<Buttons> m_ButtonList;
	public GUISkin m_CustomSkin;

	#region MonoBehaviour Callbacks
	void Start ()
	{
		// Adding delegates to all buttons
		foreach (Buttons currentButton in m_ButtonList) {
			// Button types without a case here get no handler, so they are drawn but do nothing
			// when touched.
			switch (currentButton.m_ButtonType) {
			case ButtonType.eBT_Campaign:
				currentButton.onTouched += OnTouchedCampaign;
				break;
			case ButtonType.eBT_Settings:
				currentButton.onTouched += OnTouchedSettings;
				break;
			case ButtonType.eBT_Leaderboards:
				currentButton.onTouched += OnTouchedLeaderboards;
				break;
			case ButtonType.eBT_Achievements:
				currentButton.onTouched += OnTouchedAchievements;
				break;
			case ButtonType.eBT_Store:
				currentButton.onTouched += OnTouchedStore;
				break;
			}
		}
	}

	void Update ()
	{

	}

	void OnGUI ()
	{
		// The skin is assigned before any Draw call so every button below renders with it.
		GUI.skin = m_CustomSkin;

		// Drawing all buttons
		foreach (Buttons currentButton in m_ButtonList) {
			currentButton.Draw ();
		}
	}
	#endregion
	
	#region Buttons Delegates
	void OnTouchedCampaign (Buttons button)
	{
		Application.LoadLevel("introAnim");
	}

	void OnTouchedSettings (Buttons button)
	{
		Debug.Log("level load is started");
		Application.LoadLevel("store");
	}

	void OnTouchedLeaderboards (Buttons button)
	{

	}

	void OnTouchedAchievements (Buttons button)
	{

	}

	void OnTouchedStore (Buttons button)
	{
		// This needs a MainMenu component on this same GameObject.
		gameObject.GetComponent<MainMenu>().SwitchTo(ScreenType.eST_Store);
	}
	#endregion
}
