/*
 * Shows a modal tutorial card about destroying catapults. Start records the ingameUI object, and
 * OnGUI hides it while the card is up. Update keeps the game paused every frame and scales the
 * fonts to screen width. OnGUI fades in the background, title, body text and Continue button in a
 * chain, each stage unlocking the next. Pressing Continue reverses the fades, and once they reach
 * zero Update re-enables the hidden object, resumes the game and destroys the card.
 */
using UnityEngine;
using System.Collections.Generic;
public class cataPultTutorialScreen:MonoBehaviour {
	public Rect BgRect;
	public Rect TitleSmearRect;
	public Rect TitleRect;
	public Rect TextContentRect;
	public Rect ButtonRect;
	private float alphaForTitle=0f;
	private float alphaForBg=0f;
	private float alphaForTextContent=0f;
	private float alphaForButton=0f;
	private bool canShowContent=false;
	private bool canShowButton=false;
	private bool canShowTitle=false;
	private bool canFadeOutCompletely=false;
	public Texture BgTexture;
	public Texture SmearTexture;
	public GUIStyle TitleStyle;
	public GUIStyle ContentStyle;
	public GUIStyle ButtonStyle;
	private List<GameObject> LisOfObjectsToDisable=null;
	void Start() {
		LisOfObjectsToDisable=new List<GameObject>();
		GameObject ingameUIObjRef=GameObject.Find ("ingameUI");
		LisOfObjectsToDisable.Add(ingameUIObjRef);
	}
	void Update() {
		// Fonts follow screen width: at 1920 pixels the title is 48 and the body and button are 38
		// after truncation.
		float DynamicFontSize=Screen.width/40f;
		float DynamicFontSizeForContent=Screen.width*0.02f;
		TitleStyle.fontSize=(int)DynamicFontSize;
		ContentStyle.fontSize=(int)DynamicFontSizeForContent;
		ButtonStyle.fontSize=(int)DynamicFontSizeForContent;
		GameStateManager.GetInstance ().PauseGame (GameState.Paused_InGameUI);
		// These are exact zero comparisons, so teardown needs FadeOut to land on 0.0f. The title
		// needs no check of its own because it fades through alphaForTextContent.
		if(canFadeOutCompletely==true&&alphaForBg==0.0f&&alphaForTextContent==0.0f&&alphaForButton==0.0f) {
			// GameObject.Find returns null when ingameUI is absent, so a null first entry skips
			// both hiding and restoring.
			if(LisOfObjectsToDisable[0]!=null){
				foreach(GameObject obj in LisOfObjectsToDisable){
					if(obj.activeSelf==false){
						obj.SetActive(true);
					}
				}
			}
			GameStateManager.GetInstance ().ResumeGame();
			Object.Destroy(this.gameObject);
		}
	}
	void OnGUI() {
		if(canFadeOutCompletely==false&&LisOfObjectsToDisable[0]!=null) {
			foreach(GameObject obj in LisOfObjectsToDisable){
				if(obj.activeSelf==true){
					obj.SetActive(false);
				}
			}
		}
		if(canFadeOutCompletely==false) {
			// The background fades only to a semi-transparent level, and finishing that fade sets
			// canShowTitle, which starts the chain.
			if(ScorecardScreen.FadeInSemiTransparent(ref alphaForBg,0.5f,false)) {
				canShowTitle=true;
			}
		} else {
			ScorecardScreen.FadeOut(ref alphaForBg,0.5f);
		}
		GUI.DrawTexture(ScorecardScreen.ConvertRectToScreenSpace(BgRect),BgTexture);
		ScorecardScreen.ResetAlpha();
		// Title and body text share alphaForTextContent, and each draw group ends with
		// ScorecardScreen.ResetAlpha().
		if(canShowTitle==true) {
			if(canFadeOutCompletely==false) {
				if(ScorecardScreen.FadeIn(ref alphaForTextContent,0.5f,false)) {
					canShowContent=true;
				}
			} else {
				ScorecardScreen.FadeOut(ref alphaForTextContent,0.5f);
			}
			GUI.DrawTexture(ScorecardScreen.ConvertRectToScreenSpace(TitleSmearRect),SmearTexture);
			GUI.Label(ScorecardScreen.ConvertRectToScreenSpace(TitleRect),"Destroying Catapults",TitleStyle);
			ScorecardScreen.ResetAlpha();
		}
		if(canShowContent==true) {
			if(canFadeOutCompletely==false) {
				if(ScorecardScreen.FadeIn(ref alphaForTextContent,0.5f,false)) {
					canShowButton=true;
				}
			} else {
				ScorecardScreen.FadeOut(ref alphaForTextContent,0.5f);
			}
			GUI.Label(ScorecardScreen.ConvertRectToScreenSpace(TextContentRect), "Use explosive arrows and catapult support to take down enemy siege units faster.", ContentStyle);
			ScorecardScreen.ResetAlpha();
		}
		if(canShowButton==true) {
			if(canFadeOutCompletely==false) {
				ScorecardScreen.FadeIn(ref alphaForButton,0.5f,false);
			} else {
				ScorecardScreen.FadeOut(ref alphaForButton,0.5f);
			}
			// Continue sets canFadeOutCompletely, which switches every stage to FadeOut and lets
			// Update tear the card down.
			if(GUI.Button(ScorecardScreen.ConvertRectToScreenSpace(ButtonRect),"Continue",ButtonStyle)) {
				canFadeOutCompletely=true;
			}
			ScorecardScreen.ResetAlpha();
		}
	}
}
