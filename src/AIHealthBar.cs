/*
 * Shows a health bar above its object. Update projects the object into screen space and
 * FixedUpdate clears m_Visible. OnGUI draws the frame and fill only if m_Visible was set true
 * again since that reset.
 */
using UnityEngine;
public class AIHealthBar:MonoBehaviour {
	public Vector3 m_ScreenPosition;
	public Texture m_HealthFrame;
	public Texture m_HealthFill;
	public float m_WidgetWidth;
	public float m_WidgetHeight;
	public float m_WidgetOffsetX;
	public float m_WidgetOffsetY;
	public float m_HealthValue;
	public bool m_Visible;
	void Start() {
		m_WidgetWidth=0.06f;
		m_WidgetHeight=0.02f;
		m_WidgetOffsetX=-20;
		m_WidgetOffsetY=-40;
	}
	void Update() {
		if(GameStateManager.GetInstance().IsGamePaused()) {
			return;
		}
		m_ScreenPosition=Camera.main.WorldToScreenPoint(this.gameObject.transform.position);
	}
	void FixedUpdate() {
		if(GameStateManager.GetInstance().IsGamePaused()) {
			return;
		}
		m_Visible=false;
	}
	void OnGUI() {
		if(m_Visible) {
			// GUI y grows downward while screen points grow upward, hence Screen.height minus y.
			// Sizes are screen fractions, so 0.06 on a 1920-pixel-wide screen gives 115.2 pixels.
			GUI.DrawTexture(new Rect(m_ScreenPosition.x+m_WidgetOffsetX,Screen.height-m_ScreenPosition.y+m_WidgetOffsetY,m_WidgetWidth*Screen.width,m_WidgetHeight*Screen.height),m_HealthFrame);
			GUI.DrawTexture(new Rect(m_ScreenPosition.x+m_WidgetOffsetX,Screen.height-m_ScreenPosition.y+m_WidgetOffsetY,m_HealthValue*Screen.width,m_WidgetHeight*Screen.height),m_HealthFill);
			m_HealthValue=Mathf.Clamp(m_HealthValue,0,m_WidgetWidth-0.001f);
		}
	}
}
