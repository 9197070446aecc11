/*
 * A serializable widget that draws a GUI.Button at a GUIHelper screen rect, greyed out when
 * isActive is false and using its own style only when Stylize is set. When clicked, it raises
 * onTouched with itself.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Buttons : UIwidget {
	public ButtonType m_ButtonType;

	public event Action<Buttons> onTouched;
	public override void Draw() {
		ChangeFontSize();
		// GUI.enabled is left as set here, so it also applies to any GUI calls drawn after this
		// button.
		if(!isActive) {
			GUI.enabled = false;
		}else {
			GUI.enabled = true;
		}

		if(Stylize) {
			if(GUI.Button(GUIHelper.screenRect(Definedrect,useAspectRatio),Name,style)) {
				if(onTouched != null)
					onTouched (this);
			}
		}
		else {
			if(GUI.Button(GUIHelper.screenRect(Definedrect,useAspectRatio),Name)) {
				if(onTouched != null)
					onTouched (this);
			}
		}
	}
}
