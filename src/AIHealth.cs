/*
 * Picks and draws a small health icon above an attached transform. Update chooses one of four
 * textures from the health ratio and the ultimate flag, FixedUpdate turns visibility on only while
 * ultimate or split-shot state is set, and OnGUI draws the chosen texture at the transform's
 * screen position. UnderSplitShot(false) returns texture and colour indices to their starting
 * values.
 */
using UnityEngine;

public class AIHealth : MonoBehaviour {

	public Texture[] m_Textures = new Texture[4];
	public Transform m_TransformToAttachTo;
	public float m_BoundingBoxOffset;
	public bool m_IsVisible;
	private float m_PlayerHealth;
	private float m_PlayerMaxHealth;
	private float m_Scale;
	private int m_ActiveHealthTexture;
	private bool m_Ultimate;
	/// <summary>
	/// Three RGB triples indexed by m_ActiveHeadShotColor; only index 2 is selected in this class.
	/// </summary>
	private Vector3[] m_ColorsForHeadshot = new Vector3[3];
	private int m_ActiveHeadShotColor;
	private bool m_UnderSplitShot;

	void Start () {
		m_ActiveHealthTexture = 0;
		m_ActiveHeadShotColor = 0;
		m_IsVisible = false;
		m_Ultimate = false;
		m_ColorsForHeadshot [0] = new Vector3 (154, 183, 3);
		m_ColorsForHeadshot [1] = new Vector3 (240, 207, 0);
		m_ColorsForHeadshot [2] = new Vector3 (239, 0, 0);
		m_Scale = 0.4f;
	}
	
	void Update () {

		// Thresholds are checked in order, so the lower one wins: with max 100, health 40 gives
		// texture 1 and health 20 gives texture 2.
		if (m_PlayerHealth < m_PlayerMaxHealth / 2)
						m_ActiveHealthTexture = 1;

		if (m_PlayerHealth < m_PlayerMaxHealth / 4)
			m_ActiveHealthTexture = 2;

		// Ultimate overrides the health textures and shrinks m_Scale from 0.4 by 1.5 per second
		// until it reaches 0.35 or less.
		if (m_Ultimate) {
			m_ActiveHealthTexture = 3;
			m_ActiveHeadShotColor = 2;
			if (m_Scale > 0.35f)
				m_Scale -= Time.deltaTime * 1.5f;
		}
	}

	void FixedUpdate(){
		if (!m_Ultimate && !m_UnderSplitShot) {
			m_IsVisible = false;
	
		} else {
			m_IsVisible = true;
		}
	}

	void OnGUI() 
	{
		
		// Skips drawing whenever time scale is not exactly 1, such as while paused.
		if (Time.timeScale != 1)
			return;
		
		if (m_IsVisible) {
			
			Vector3 screenSpace = Camera.main.WorldToScreenPoint(m_TransformToAttachTo.position);
			float width = Screen.width * 0.035f;
			float height =  Screen.width * 0.04f;
			// GUI y counts from the top, so flipping the screen y and subtracting height puts the
			// icon's bottom edge on the point; at width 1000 the box is 35 by 40.
			Rect rect = new Rect(screenSpace.x - width/2.0f, Screen.height - (screenSpace.y + height), width, height);
			if (m_Ultimate)
				GUI.color = new Color(m_ColorsForHeadshot[m_ActiveHeadShotColor].x,m_ColorsForHeadshot[m_ActiveHeadShotColor].y,m_ColorsForHeadshot[m_ActiveHeadShotColor].z);
			
			GUI.DrawTexture(rect, m_Textures[m_ActiveHealthTexture]);
		}
		
	}

	public float PlayerHealth
	{
		get {return m_PlayerHealth;}
		set {m_PlayerHealth = value; } 
	}

	public float PlayerMaxHealth
	{
		get {return m_PlayerMaxHealth;}
		set {m_PlayerMaxHealth = value; } 
	}

	public void SetUltimate()
	{
		m_Ultimate = true;
	}

	public void UnderSplitShot(bool val)
	{
		m_UnderSplitShot = val;

		if (!val) {
			m_ActiveHealthTexture = 0;
			m_ActiveHeadShotColor = 0;
		}
			
	}
	
	public bool GetUnderSplitShot()
	{
		return m_UnderSplitShot;
	}
}
