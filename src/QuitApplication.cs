/*
 * Shows a quit confirmation overlay when Home or Escape is held on the main menu. OnGUI fades in
 * the background, title, message and Yes/No buttons one after another. Update pauses the game
 * while the overlay is up. Once either button starts the fade-out and every alpha reaches zero,
 * Update hides the overlay, resumes the game and quits the application only if Yes was chosen.
 * CanShowQuitScreen is public and static, so other classes can read or set it.
 */
using UnityEngine;

public class QuitApplication : MonoBehaviour {

	private float alphaForTitle=0.0f;
	private float alphaForBg=0.0f;
	private float alphaForTextContent=0.0f;
	private float alphaForButton=0.0f;

	private bool canShowContent=false;
	private bool canShowButton=false;
	private bool canShowTitle=false;
	private bool canFadeOutCompletely=false;
	
	public Rect BgRect;
	public Rect TitleSmearRect;
	public Rect TitleRect;
	public Rect TextContentRect;
	public Rect ButtonRect;
	
	public Texture BgTexture;
	public Texture SmearTexture;
	
	public GUIStyle TitleStyle;
	public GUIStyle ContentStyle;
	public GUIStyle ButtonStyle;
	
	public static bool CanShowQuitScreen=false;
	
	private bool HasQuit=false;
	
	private void Start() {
	}

    private void Update() {
		// Keys count only on the main menu screen and only once mainMenuNew.time reaches 1.
		if(mainMenuNew.m_ActiveScreen==CurrentScreen.eCS_MainMenu){
			if(mainMenuNew.time>=1.0f){
				if(Input.GetKey(KeyCode.Home) || Input.GetKey(KeyCode.Escape)){

					CanShowQuitScreen=true;

				}
			}
		}
		// Font sizes follow screen width every frame: at 1280 pixels the title gets 32 and the
		// content and buttons get 25.
		float unit = Screen.width/40.0f;
		float Const = Screen.width*0.02f;
		TitleStyle.fontSize=(int)unit;
		ContentStyle.fontSize=(int)Const;
		ButtonStyle.fontSize=(int)Const;

		 
		// PauseGame is called on every frame the overlay is up, not just once.
		if(CanShowQuitScreen)
			GameStateManager.GetInstance().PauseGame(1);
		if(canFadeOutCompletely && alphaForBg==0){
		if(alphaForTextContent==0){
		if(alphaForButton==0){
			
			// OnGUI enables the camera's BoxCollider while the overlay is fading in, and it is
			// disabled here when the overlay closes.
			Camera.main.GetComponent<BoxCollider>().enabled=false;
			CanShowQuitScreen=false;
			GameStateManager.GetInstance().ResumeGame();
			canFadeOutCompletely=false;
			canShowTitle=false;
			canShowButton=false;
			canShowContent=false;
			if(HasQuit){
				Application.Quit();
				
			}
			
		}}}
		
		
	}
	
	private void OnGUI(){
		
		if(QuitApplication.CanShowQuitScreen){
			
			if(!canFadeOutCompletely){
				Camera.main.GetComponent<BoxCollider>().enabled=true;
			}
			
			if(!canFadeOutCompletely){
				if(ScorecardScreen.FadeInSemiTransparent(ref alphaForBg,0.5f,false)){
					canShowTitle=true;	
				}
				
			}else{
				ScorecardScreen.FadeOut(ref alphaForBg,0.5f);
			}
			
			
			GUI.DrawTexture(ScorecardScreen.ConvertRectToScreenSpace(BgRect), BgTexture);
			ScorecardScreen.ResetAlpha();

	// The title and the message share alphaForTextContent, so the message starts at whatever alpha
	// the title has already reached.
	if(canShowTitle){		
		if(!canFadeOutCompletely){
			if(ScorecardScreen.FadeIn(ref alphaForTextContent,0.5f,false)){
				canShowContent=true;
			}
		}else{
			ScorecardScreen.FadeOut(ref alphaForTextContent,0.5f);
		}
		GUI.DrawTexture(ScorecardScreen.ConvertRectToScreenSpace(TitleSmearRect), SmearTexture);
		GUI.Label(ScorecardScreen.ConvertRectToScreenSpace(TitleRect), "Quit Game", TitleStyle);
		ScorecardScreen.ResetAlpha();
		
		
			}	

	if(canShowContent){
			if(!canFadeOutCompletely){
				if(ScorecardScreen.FadeIn(ref alphaForTextContent,0.5f,false)){
					canShowButton=true;
				}
			}else{
				ScorecardScreen.FadeOut(ref alphaForTextContent,0.5f);
			}
		GUI.Label(ScorecardScreen.ConvertRectToScreenSpace(TextContentRect), "Confirm your quit", ContentStyle);							
		ScorecardScreen.ResetAlpha();
	
		
			}
			
	if(canShowButton){
		
				if(!canFadeOutCompletely){
					ScorecardScreen.FadeIn(ref alphaForButton,0.5f,false);
				}else{
					ScorecardScreen.FadeOut(ref alphaForButton,0.5f);
				}
				if(GUI.Button(ScorecardScreen.ConvertRectToScreenSpace(ButtonRect), "Yes", ButtonStyle)){
					canFadeOutCompletely=true;
					HasQuit=true;
				}
				Rect newButtonRect=ButtonRect;
				// No sits 0.3 to the right of Yes, in the units ConvertRectToScreenSpace takes.
				newButtonRect.x+=0.3f; 
				if(!canFadeOutCompletely){
					ScorecardScreen.FadeIn(ref alphaForButton,0.5f,false);
				}else{
					ScorecardScreen.FadeOut(ref alphaForButton,0.5f);
				}
				if(GUI.Button(ScorecardScreen.ConvertRectToScreenSpace(newButtonRect), "No", ButtonStyle)){
				canFadeOutCompletely=true;
				HasQuit=false;
				}
			ScorecardScreen.ResetAlpha();
			
			
	}
		}
		
}
}
