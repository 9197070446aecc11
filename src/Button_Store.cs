/*
 * Store-screen buttons follow the same pattern: Start attaches handlers to Back, Upgrades and
 * Weapons buttons by type, and OnGUI draws all buttons under the custom skin. Each handler then
 * calls the Store component on this GameObject to go back or switch screens.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class Button_Store : MonoBehaviour
{
	public List<Buttons> m_ButtonList;
	public GUISkin m_CustomSkin;

	#region MonoBehaviour Callbacks
	void Start ()
	{
		// Adding delegates to all buttons
		foreach (Buttons currentButton in m_ButtonList) {
			switch (currentButton.m_ButtonType) {
			case ButtonType.eBT_Back:
				currentButton.onTouched += OnTouchedBack;
				break;
			case ButtonType.eBT_Upgrades:
				currentButton.onTouched += OnTouchedUpgrades;
				break;
			case ButtonType.eBT_Weapons:
				currentButton.onTouched += OnTouchedWeapons;
				break;
			}
		}
	}
	
	void Update ()
	{
		
	}
	
	void OnGUI ()
	{
		GUI.skin = m_CustomSkin;
		
		// Drawing all buttons
		foreach (Buttons currentButton in m_ButtonList) {
			currentButton.Draw ();
		}
	}
	#endregion
	
	#region Buttons Delegates
	void OnTouchedBack (Buttons button)
	{
		// The Store component is looked up on every touch and must sit on this GameObject.
		gameObject.GetComponent<Store>().GoBack();
	}
	
	void OnTouchedUpgrades (Buttons button)
	{
		gameObject.GetComponent<Store>().SwitchTo(ScreenType.eST_Upgrades);
	}
	
	void OnTouchedWeapons (Buttons button)
	{
		gameObject.GetComponent<Store>().SwitchTo(ScreenType.eST_Weapons);
	}
	#endregion
}
