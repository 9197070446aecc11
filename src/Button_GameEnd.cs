/*
 * Draws the game-end screen's buttons with a custom GUI skin and forwards touches to the GameEnd
 * component on the same GameObject. Start wires retry buttons to the retry screen and quit buttons
 * to the main menu. Buttons of any other type are drawn but do nothing when touched.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class Button_GameEnd : MonoBehaviour 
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
			case ButtonType.eBT_Retry:
				button.onTouched += OnTouchedRetry;
				break;

			case ButtonType.eBT_Quit:
				button.onTouched += OnTouchedQuit;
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
		// Set on every OnGUI pass so each button draws with this skin.
		GUI.skin = m_CustomSkin;
		
		foreach (Buttons button in m_ButtonList)
		{
			button.Draw();
		}	
	}
	
	//----------------------------
	
	void OnTouchedRetry(Buttons button)
	{	
		gameObject.GetComponent<GameEnd>().SwitchTo(ScreenType.eST_Retry);
	}
	
	//----------------------------
	
	void OnTouchedQuit(Buttons button)
	{	
		gameObject.GetComponent<GameEnd>().SwitchTo(ScreenType.eST_MainMenu);
	}


}
