/*
 * The upgrades screen's buttons are drawn under a custom skin on each GUI pass, and only Back-type
 * buttons are connected; touching one asks the Upgrades component here to go back.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class Button_Upgrades : MonoBehaviour
{
	public List<Buttons> m_ButtonList;
	public GUISkin m_CustomSkin;

	#region MonoBehaviour Callbacks
	void Start ()
	{
		// Adding delegates to all buttons
		foreach (Buttons currentButton in m_ButtonList) {
			// Buttons of any other type are drawn but react to nothing.
			switch (currentButton.m_ButtonType) {
			case ButtonType.eBT_Back:
				currentButton.onTouched += OnTouchedBack;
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
		gameObject.GetComponent<Upgrades>().GoBack();
	}
	#endregion
}
