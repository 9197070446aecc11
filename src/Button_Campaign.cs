/*
 * Draws the campaign screen's buttons with a custom GUI skin and forwards touches to the Campaign
 * component on the same GameObject. Start subscribes a handler per button by type: store buttons
 * switch to the store screen and back buttons call GoBack. Buttons of any other type get no
 * handler.
 */
using UnityEngine;

using System.Collections.Generic;

[ExecuteInEditMode]
public class Button_Campaign : MonoBehaviour 
{	
	public List<Buttons> m_ButtonList;
	public GUISkin m_CustomSkin;
	
	//----------------------------
	
	void Start ()
	{	
		foreach (Buttons button in m_ButtonList)
		{				
			switch (button.m_ButtonType)
			{															
			case ButtonType.eBT_Store:
				button.onTouched += OnTouchedStore;
				break;
				
			case ButtonType.eBT_Back:
				button.onTouched += OnTouchedBack;
				break;
			}
		}
	}
	
	//----------------------------
	
	void Update () 
	{		
	}
	
	//----------------------------
	
	void OnGUI()
	{		
		// The skin is set on every OnGUI pass, before any button draws, so each button uses it.
		GUI.skin = m_CustomSkin;
		
		foreach (Buttons button in m_ButtonList)
		{
			button.Draw();
		}	
	}
	
	//----------------------------
	
	void OnTouchedStore(Buttons button)
	{	
		gameObject.GetComponent<Campaign>().SwitchTo(ScreenType.eST_Store);
	}
	
	//----------------------------
	
	void OnTouchedBack(Buttons button)
	{	
		gameObject.GetComponent<Campaign>().GoBack ();
	}
}
