/*
 * Animates a ribbon texture at the bottom centre of the screen. Each OnGUI call widens the visible
 * slice by Time.deltaTime * 350 until it reaches the texture width, then fades alpha by
 * Time.deltaTime / 3 until it drops below zero and restarts.
 */
using UnityEngine;

public class Achievements_Ribbon : MonoBehaviour
{
	public Texture m_AchievementsRibbon;

	private float m_Scale;
	private float m_Transparency;

	void Start ()
	{
		m_Scale = 0;
		m_Transparency = 1.0f;
	}

	void OnGUI()
	{
		Color guiColor = GUI.color;

		// The ribbon is drawn at double size, and the texture coordinates crop to m_Scale / width,
		// so it unrolls instead of stretching.
		Rect rect = new Rect(Screen.width /2 - m_AchievementsRibbon.width, Screen.height - m_AchievementsRibbon.height * 2, m_Scale * 2, m_AchievementsRibbon.height * 2);

		if( m_Scale < m_AchievementsRibbon.width )
		{
			m_Scale += Time.deltaTime * 350;
		}
		else
		{
			Color col = GUI.color;
			col.a = m_Transparency;
			GUI.color = col;
			if(m_Transparency < 0)
			{
				m_Scale = 0;
				m_Transparency = 1.0f;
			}
			else
			m_Transparency -= Time.deltaTime / 3.0f;
		}
		
		GUI.DrawTextureWithTexCoords(rect, m_AchievementsRibbon, new Rect(0, 0, m_Scale / m_AchievementsRibbon.width, 1.0f));
		GUI.color = guiColor;
	}
}
