/*
 * Queues text messages and shows them one at a time near the bottom of the screen. A texture is
 * first revealed left to right, then grows and fades while the text is drawn. Two seconds later
 * the message is dropped from the queue. Update starts the head message only while the state is
 * InitState and the KCDNController on the same object has a current cover point; plain messages
 * also wait for isObjectiveOver. Two parallel lists hold each text and whether it uses a custom
 * size, so they must always be added to and removed from together.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerGratification : MonoBehaviour
{
		public Texture		m_BloodSmearRef;
		private Texture		m_BloodSmearBase;
		private Texture 	m_BloodSmearGhost;
	
		private float m_BloodSmearBaseUV;
		private float		m_BloodSmearGhostScale;

		private int			m_FontSizeScaled;
		private GameObject m_TextObject;
		
		public GUISkin m_GUISkin;

		/// <summary>
		/// Index 0 is the message being shown or about to be shown; entries are removed only after
		/// their display finishes.
		/// </summary>
		private List<string> GratificationStack = new List<string>();
		/// <summary>
		/// Runs parallel to GratificationStack: true marks an entry added with a custom width and
		/// height.
		/// </summary>
		private List<bool> IsCustomGratification = new List<bool>();

		/// <summary>
		/// Set by AnimateText once the reveal has finished; from then on OnGUI counts the
		/// two-second hold.
		/// </summary>
		private bool 		m_IsDone;
		private bool		m_ShouldDo;
		private bool 		m_shouldDoCustom;

		/// <summary>
		/// Percentages of screen width and height. Each custom message overwrites them, including
		/// for a custom message that is still queued.
		/// </summary>
		private float customwidth;
		private float customheight;

		private float 		m_Elapsed;
		private string		m_Text;

		public bool isObjectiveOver;
	
		#region GratificationDisplayStates
		public enum GratificationDisplayStates {
			InitState,
			UpdateState,
			}
		private GratificationDisplayStates gratStates;
		#endregion

		// Use this for initialization
		void Start ()
		{
				m_BloodSmearBaseUV = 0;
				m_BloodSmearGhostScale = 0;
				
				m_BloodSmearBase = m_BloodSmearRef;
				m_BloodSmearGhost = m_BloodSmearRef;

				m_GUISkin.label.fontSize = 100;
		
				m_IsDone = false;
				m_ShouldDo = false;
				m_shouldDoCustom =false;

				m_Text = "CHECK";

				// Without an object named Catapult, plain messages are never held back by the
				// objective flag.
				if (GameObject.Find ("Catapult") == null)
					isObjectiveOver = true;

		}
	
		// Update is called once per frame
		void Update ()
		{

			if ((GratificationStack.Count > 0) && (gratStates == GratificationDisplayStates.InitState) && GetComponent<KCDNController>().GetCurrCoverPt() != null) {
				if (IsCustomGratification [0])
					CallCustomGratifyEvent (GratificationStack [0]);
				else if (isObjectiveOver == true)
					CallGratifyEvent (GratificationStack [0]);
			}
		}
	
		public GratificationDisplayStates GetDIsplayState ()
		{
				return gratStates;
		}
		public void GratificationMessage (string text)
		{
			GratificationStack.Add (text);
			IsCustomGratification.Add (false);
		}
		public void GratificationMessage (string text, float GratificationWidth, float GratificationHeight )
		{
			// While a message is on screen it sits at index 0, so the custom one is placed right
			// behind it instead of displacing it. Otherwise it goes to the front of the queue.
			// Setting isObjectiveOver also releases plain messages.
			int index = (gratStates == GratificationDisplayStates.UpdateState) ? 1 : 0;
			GratificationStack.Insert(index,text);
			IsCustomGratification.Insert(index,true);
			isObjectiveOver = true;
			customwidth = GratificationWidth;
			customheight = GratificationHeight;
		}

		void CallGratifyEvent (string text)
		{
				m_Text = text;
				m_ShouldDo = true;
				gratStates = GratificationDisplayStates.UpdateState;
		}
	void CallCustomGratifyEvent(string text)
	{
		m_Text = text;
		m_shouldDoCustom = true;
		gratStates = GratificationDisplayStates.UpdateState;

	}


		void OnGUI ()
			{
		// Nothing is drawn and no timer advances unless timeScale is exactly 1; the timers
		// advance on the repaint pass alone, as OnGUI runs more than once a frame.
		if (Time.timeScale != 1)
				return;
		
				if (m_ShouldDo) {
					
						Color actualColor = GUI.color;
						
						if (!m_IsDone) {
								AnimateBloodSmear();
						} else {
								if (Event.current.type == EventType.Repaint)
										m_Elapsed += Time.deltaTime;
								// Two seconds after the text first appears, everything resets and
								// the head entry is dropped, which lets Update start the next
								// message.
								if (m_Elapsed > 2) {
										m_IsDone = false;
										m_ShouldDo = false;
										m_Elapsed = 0;
										m_BloodSmearBaseUV = 0;
										m_BloodSmearGhostScale = 0;
										m_GUISkin.label.fontSize = 100;

										if (GratificationStack.Count > 0) {
											GratificationStack.RemoveAt(0);
											IsCustomGratification.RemoveAt(0);

							 						gratStates = GratificationDisplayStates.InitState;
							 				}
								}
								AnimateBloodSmear();
						}
						GUI.color = actualColor;
				}
				// Follows the same sequence as above for custom-sized messages, using the stored
				// percentages.
				if (m_shouldDoCustom) {
					Color actualColor = GUI.color;
					if(!m_IsDone)	{
						AnimateBloodSmear(customwidth, customheight);
					} else {
						if (Event.current.type == EventType.Repaint)
							m_Elapsed += Time.deltaTime;
						if (m_Elapsed > 2) {
							m_IsDone = false;
							m_shouldDoCustom = false;
							m_Elapsed = 0;
							m_BloodSmearBaseUV = 0;
							m_BloodSmearGhostScale = 0;
							m_GUISkin.label.fontSize = 100;
							if (GratificationStack.Count > 0) {
								GratificationStack.RemoveAt(0);
								IsCustomGratification.RemoveAt(0);
		 						gratStates = GratificationDisplayStates.InitState;
		 					}
						}
						AnimateBloodSmear(customwidth, customheight);
				}
					
					GUI.color = actualColor;
				}
		}
	
	/// <summary>
	/// Sizes are percentages of the screen. The default 50 by 25 on 1920x1080 gives a 960 by 270
	/// box at y 675, so its bottom sits half a height (135 px) above the screen edge.
	/// </summary>
	private void AnimateBloodSmear(float smearwidth = 50, float smearheight = 25)
	{
				float width = Screen.width * smearwidth / 100;
				float height = Screen.height * smearheight / 100;
		
				Color actualColor = GUI.color;
		
				Rect tempRect = new Rect (Screen.width / 2f - width / 2, Screen.height - height * 1.5f, width * (m_BloodSmearBaseUV / width), height);
				
				m_BloodSmearBaseUV = Mathf.Clamp (m_BloodSmearBaseUV, 0, width);
		
				// The texture coordinates use the same fraction as the rect width, so the texture
				// is cropped as it is revealed, not squashed.
				Rect uvRect	= new Rect (0, 0, (m_BloodSmearBaseUV / width), 1);
				
				GUI.DrawTextureWithTexCoords (tempRect, m_BloodSmearBase, uvRect);
		
				// The reveal runs at 2200 px per second, so a 960 px width takes about 0.44 s.
				if (m_BloodSmearBaseUV < width) {
						if (Event.current.type == EventType.Repaint)
								m_BloodSmearBaseUV += Time.deltaTime * 2200;
				
				} else {		
						float blurValue = 0.25f;

						// The ghost grows 200 px a second up to a quarter of the width: 240 px for
						// 960, in about 1.2 s. Its alpha falls to zero at that size.
						if  (m_BloodSmearGhostScale < width*blurValue && Event.current.type == EventType.Repaint) {
							m_BloodSmearGhostScale += Time.deltaTime * 200;
						}
				
						m_BloodSmearGhostScale = Mathf.Clamp (m_BloodSmearGhostScale, 0, width*blurValue);
				
						Color alphaColor = GUI.color;
				
						alphaColor.a = 1 - m_BloodSmearGhostScale / (width*blurValue);
				
						GUI.color = alphaColor;
				
						// Grows outward by the ghost amount on every side, so it stays centred on
						// the base rect.
						tempRect = new Rect (Screen.width / 2f - width / 2 - m_BloodSmearGhostScale,
				Screen.height - height * 1.5f - m_BloodSmearGhostScale, width * (m_BloodSmearBaseUV / width) + m_BloodSmearGhostScale * 2, height + m_BloodSmearGhostScale * 2);					   
			
						GUI.DrawTexture (tempRect, m_BloodSmearBase);		

						// Runs on every pass once the reveal is complete, and is what sets
						// m_IsDone.
						AnimateText (m_Text);
				}
				GUI.color = actualColor;
					
		}
	
	private void AnimateText (string Text)
	{
				Color actualColor = GUI.color;
				Color TextAlphaColor = GUI.color;
			
				// Font size is a thirtieth of screen width: 1920 gives 64 and alpha 0.36. The alpha
				// counts the size up to those 64 px, so wider screens keep 0.36.
				m_GUISkin.label.fontSize = (int)((0.033333335f) * Screen.width);
				
				TextAlphaColor.a = 1 - Mathf.Min(m_GUISkin.label.fontSize, 64) / 100f;
				
				GUI.color = TextAlphaColor;
				
				// The global skin is swapped only for this label and is restored afterward.
				GUISkin tempSkin = GUI.skin;
				
				m_IsDone = true;
	
				GUI.skin = m_GUISkin;				
		
				// The width and height match the default smear, but the top is computed from 24
				// percent, which places the text slightly lower than the smear.
				Rect temp = new Rect (Screen.width / 2f - Screen.width * 50f / 100f / 2f, Screen.height - Screen.height * 24f / 100f * 1.5f, 
				Screen.width * 50f / 100f, Screen.height * 25f / 100f);
						
				GUI.Label (temp, Text);
		
				GUI.skin = tempSkin;
			
				GUI.color = actualColor;
	}
}
