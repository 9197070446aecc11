/*
 * Base for immediate-mode widgets. ChangeFontSize sets the style's size to screen width / 40 using
 * integer division, for example 32 at 1280.
 */
using UnityEngine;

public abstract class UIwidget  {
	public Rect Definedrect;
	public string Identifier = "Button 1";
	public string Name = string.Empty;
	public bool isActive = true;
	public bool useAspectRatio =true;
	public GUIStyle style;
	public  bool Stylize; 
	public abstract void Draw();

	public virtual void ChangeFontSize() {
		if(style!=null) {
			style.fontSize = Mathf.Abs(Screen.width/40);
		}
	}
}
