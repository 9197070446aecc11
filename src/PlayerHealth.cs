/*
 * Lays out screen-space GUI textures from inspector settings. UIPositions anchors a texture to a
 * screen corner or to the centre and adds pixel offsets to both position and size. PlayerHealth
 * holds a list of these and draws each texture at the rectangle it returns.
 */
using UnityEngine;

public class PlayerHealth : MonoBehaviour {

	public UIPositions[] m_HealthTextures;
	// Use this for initialization
	void Start () {
	
	}

	void Updates () {
		
	}

	void OnGUIs () {

		// Each entry's rectangle comes from its cached layout, so every pass draws at the same
		// position.
		for (int i =0; i< m_HealthTextures.Length; ++i)
		{
			GUI.DrawTexture(m_HealthTextures[i].GetPositionRect(), m_HealthTextures[i].Image);
		}
	}
}

[System.Serializable ]
public class UIPositions
{
	public Texture m_Texture;
	public float m_WidgetWidthOffset;
	public float m_WidgetHeightOffset;
	public float m_WidgetOffsetX;
	public float m_WidgetOffsetY;
	public UIPosition m_Position;
	float m_PositionX;
	float m_PositionY;
	float m_FillValue;
	/// <summary>
	/// GetPositionRect builds m_Rect only while this is true, so the layout uses the screen size at
	/// the first call.
	/// </summary>
	bool m_FirstTime = true;
	Rect m_Rect;

	public Rect GetPositionRect()
	{
		if (m_FirstTime) {

			Texture tempTexture = m_Texture;
			switch (m_Position)
			{
			case UIPosition.eUIP_TopLeft:
				m_Rect = new Rect(m_WidgetOffsetX, m_WidgetOffsetY, tempTexture.width + m_WidgetWidthOffset,
				                  tempTexture.height + m_WidgetHeightOffset);
				break;
				
			// Right and bottom anchors start at the screen edge, so a negative offset is needed to
			// place the widget on screen.
			case UIPosition.eUIP_TopRight:
				m_Rect = new Rect(Screen.width +m_WidgetOffsetX, m_WidgetOffsetY, tempTexture.width + m_WidgetWidthOffset,
				                  tempTexture.height + m_WidgetHeightOffset);
				break;
				
			case UIPosition.eUIP_BottomLeft:
				m_Rect = new Rect(m_WidgetOffsetX, Screen.height +m_WidgetOffsetY, tempTexture.width + m_WidgetWidthOffset,
				                  tempTexture.height + m_WidgetHeightOffset);
				break;
				
			case UIPosition.eUIP_BottomRight:
				m_Rect = new Rect(Screen.width +m_WidgetOffsetX, Screen.height +m_WidgetOffsetY, tempTexture.width + m_WidgetWidthOffset,
				                  tempTexture.height + m_WidgetHeightOffset);
				break;
				
			// Integer halves centre the texture: an 800 by 600 screen and a 64 by 64 texture give
			// (368, 268) before offsets.
			case UIPosition.eUIP_Center:
				m_Rect = new Rect(Screen.width/2 - tempTexture.width/2 + m_WidgetOffsetX, Screen.height/2 - tempTexture.height/2 +m_WidgetOffsetY, tempTexture.width + m_WidgetWidthOffset,
				                  tempTexture.height + m_WidgetHeightOffset);
				break;
			default:
				m_Rect = new Rect(m_WidgetOffsetX, m_WidgetOffsetY, tempTexture.width + m_WidgetWidthOffset,
				                  tempTexture.height + m_WidgetHeightOffset);
				break;
			}

			m_FirstTime = false;
		}

		return m_Rect;
	}

	public Texture Image
	{
		get
		{
			return m_Texture;
		}
	}

	/// <summary>
	/// Setters edit the cached rect, and the change lasts over later GetPositionRect calls once the
	/// first layout has been built; a value set before that first call is overwritten.
	/// </summary>
	public float RectWidth{
		get{return m_Rect.width;}
		set{ m_Rect.width = value;}
	}

	/// <summary>
	/// Full size from the texture plus offset, independent of any width set through RectWidth.
	/// </summary>
	public float MaxRectWidth{
		get{return m_Texture.width + m_WidgetWidthOffset;}
	}

	public float RectHeight{
		get{return m_Rect.height;}
		set{ m_Rect.height = value;}
	}

	public float MaxRectHeight{
		get{return m_Texture.height + m_WidgetHeightOffset;}
	}

}
