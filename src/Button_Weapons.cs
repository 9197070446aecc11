/*
 * Draws every configured button with a shared skin on each OnGUI pass. In Start, back-type buttons
 * are wired to call GoBack on the Weapons component of the same object.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode()]
public class Button_Weapons : MonoBehaviour {

	public List<Buttons> m_ButtonList;
	public GUISkin m_CustomSkin;

	void Start() {
		foreach(Buttons button in m_ButtonList) {
			switch(button.m_ButtonType) {
			case ButtonType.eBT_Back:
				button.onTouched += OnTouchedBack;
				break;
			}
		}
	}

	void Update () {

	}

	void OnGUI() {
		GUI.skin = m_CustomSkin;
		foreach(Buttons button in m_ButtonList) {
			button.Draw();
		}
	}

	void OnTouchedBack(Buttons button) {
		gameObject.GetComponent<Weapons>().GoBack();
	}
}
