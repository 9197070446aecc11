/*
 * Tracks attackers in three parallel lists (attacker, texture, alpha) that AddAttacker grows
 * together, so an index refers to the same entry in each. For every attacker outside a central
 * box, OnGUI draws the indicator rotated about the screen centre toward it and lowers its alpha by
 * Time.deltaTime / 3 per call. Once alpha reaches zero, the entry is removed. Nothing is drawn
 * while timeScale is not 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class DamageIndicator : MonoBehaviour 
{
	public Texture m_DamageIndicatorTexture;
	List<Texture> m_DamageIndicator;
	List<GameObject> m_Attackers;
	List<float> m_Transparancy;
	void Start () 
	{
		m_DamageIndicator = new List<Texture>();
		m_Attackers = new List<GameObject>();
		m_Transparancy = new List<float>();
	}

	void OnGUI()
	{
		if(Time.timeScale != 1)
		{
			return;
		}
		for(int i = 0; i < m_DamageIndicator.Count; i++)
		{
			if(m_Attackers[i] != null)
			{	
				Vector3 position = Camera.main.WorldToScreenPoint(m_Attackers[i].transform.position);
				Texture texture = m_DamageIndicator[i];

				// The angle is in degrees from the centre offset (screen y runs bottom-up). For an
				// attacker directly right of centre, Atan2(-d, 0) is -90, so the rotation of 270 -
				// angle is 360 and the texture sits unrotated to the right.
				float angle = Mathf.Atan2(Screen.width/2 - position.x, position.y - Screen.height/2) * 180/Mathf.PI;

				// The box spans an eighth of the width and height on each side of centre; entries
				// inside it neither fade nor get removed.
				if(position.x < Screen.width/2 - Screen.width/8 || position.x > Screen.width/8 + Screen.width/2 || position.y < Screen.height/2 - Screen.height/8 || position.y > Screen.height/8 + Screen.height/2)
				{
					if(m_Transparancy[i] > 0)
					{
						Matrix4x4 matrix = GUI.matrix;
						Color guiColor, color = GUI.color;
						guiColor = GUI.color;
						guiColor.a = m_Transparancy[i];
						GUI.color = guiColor;
						GUIUtility.RotateAroundPivot( 270 - angle, new Vector2(Screen.width/2, Screen.height/2));
						GUI.DrawTexture(new Rect(Screen.width/2 + Screen.width/8 - texture.width/2, Screen.height/2 - texture.height/2, texture.width, texture.height), texture);
						// Restoring the matrix and colour keeps the rotation and alpha from
						// affecting later GUI drawing.
						GUI.matrix = matrix;
						GUI.color = color;
						m_Transparancy[i] -= Time.deltaTime/3;
					}
					else
					{
						m_DamageIndicator.RemoveAt(i);
						m_Attackers.RemoveAt(i);
						m_Transparancy.RemoveAt(i);
					}
				}
					
			}
		}
	}

	public void AddAttacker(GameObject Attacker)
	{
		m_Attackers.Add(Attacker);
		m_Transparancy.Add(1);
		m_DamageIndicator.Add(m_DamageIndicatorTexture);
	}
}
