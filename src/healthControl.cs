/*
 * Sets the shared static health at level start from the saved health-upgrade level, then redraws
 * the health bars from it on each unpaused frame. Other code changes health directly, and Update
 * notices by comparing it with lastHealth. At 100 or below, the red bar follows health exactly
 * while the yellow bar eases toward it. Above 100, the white bar shows the amount over 100.
 */
using UnityEngine;
using MeldeLia;

public class healthControl : MonoBehaviour {
	//Helth Checker/////////////
	public static float health = 200;
	//HEALTH STATUS BARS///////////
	public Transform redBar;
	public Transform yellbar;
	public Transform whitebar;
	public Transform scarObj;
	public Transform armbase;
	public Renderer armbaseRender;
	public Renderer scarRender;
	public GameObject anyObj;
	public GameObject maincam;
	float reduceTime = 0.03f;
	float lastTime = 0;
	float reduce = 0;
	
	float lastHealth;
	public Material redHealthMat;
	public Material yelloHealthMat;
	
	
	
	void Start(){
		int health_UPG = PlayerPrefs.GetInt("healthUpgrade",0); 
		maincam = Camera.main.gameObject;
		
		// Upgrade levels outside 0–3 leave health at its previous static value: 200 from the
		// initializer, or whatever an earlier scene left.
		switch(PlayerPrefs.GetInt("healthUpgrade",0))
		{
			case 0:
				health = 100;
			break;
			
			case 1:
				health = 125;
			break;
			
			case 2:
				health = 150;
			break;
			
			case 3:
				health = 200;
			break;
		}
		
		if(health>100)
		{
			armbaseRender.enabled = true;
			float extraPig = health - 100f;
			// Only the part above 100 is drawn here, at 0.01 per point: health 150 gives an x
			// scale of 0.5.
			armbase.localScale = new Vector3(( extraPig * 0.01f),1,1);
		}
		
		
		// Syncing here stops the starting value from counting as a change and shaking anyObj on
		// the first frame.
		lastHealth = health;
		textureScaler(redHealthMat, redBar, 1);
		textureScaler(yelloHealthMat, yellbar, 1);
		
		EconomyVisual.collectedCoins = 0;
		
		
		// The flag is only set to 1 after this check, so the first load of a level logs nothing
		// and each later load logs a replay count.
		if (PlayerPrefs.GetInt(Application.loadedLevelName + "_Replays", 0) == 1 && PrivadorAnalytics.GetInstance() != null) {
			PrivadorAnalytics.GetInstance().LogEvent(Application.loadedLevelName + "_Replays_Count");
		}
		
		PlayerPrefs.SetInt (Application.loadedLevelName + "_Replays", 1);
	}
	
	
	
	
	// Update is called once per frame
	void Update () {
		if(GameStateManager.GetInstance().IsGamePaused()){
			return;
		}
		
		
		if(lastHealth != health)
		{
			lastHealth = health;
			iTween.ShakePosition(anyObj, new Vector3(0.1f, 0.1f, 0.05f), 0.3f);
		}
		
		
		
		
		// Health is clamped to 0 and the bars are hidden. The early return skips both drawing
		// branches.
		if(health<0||health ==0)
		{
			health = 0;
			scarRender.enabled = false;
			yellbar.localScale = Vector3.zero;
			redBar.localScale = Vector3.zero;
			
			return;
		}
		
		
		if(health <= 100 && health != 0)
		{
			armbaseRender.enabled = false;
			scarRender.enabled = true;
			
			whitebar.localScale = Vector3.zero;
			
			// Bar width is health/100, and the marker follows it at 0.1344 per point: health 60
			// gives width 0.6 and marker x 8.064.
			redBar.localScale = new Vector3((health *0.01f),1,1);
			scarObj.transform.localPosition = new Vector3((health *0.1344f), 1.810059f, -1.03418f);
			
			// The yellow bar moves 3% of its remaining gap each frame, so it trails the red bar
			// after damage. For example, 1.0 toward 0.6 becomes 0.988. The speed depends on frame
			// rate.
			reduce = Mathf.Lerp(yellbar.localScale.x,(health *0.01f), reduceTime);
			
			yellbar.localScale = new Vector3(reduce,1,1);
			textureScaler(redHealthMat, redBar, health * 0.01f);
			textureScaler(yelloHealthMat, yellbar, reduce);
		}
		
		
		else if(health >100)
		{
			scarRender.enabled = false;
			armbaseRender.enabled = true;
			
			
			// This branch only resizes the white bar; red and yellow keep their last sizes.
			float extraPig = health - 100f;
			whitebar.localScale = new Vector3((extraPig*0.01f), 1, 1);
		}
		
		
	}
	
	/// <summary>
	/// The third argument is a 0–1 fraction. Setting offset 1−x and scale x makes the bar show the
	/// right-hand x of its texture instead of squashing the whole texture: 0.6 gives offset 0.4 and
	/// scale 0.6. Clamp stops the texture from repeating at the edges.
	/// </summary>
	void textureScaler(Material mat, Transform scaler, float health) {
		scaler.localScale = new Vector3(health, scaler.localScale.y, scaler.localScale.z);
		mat.mainTexture.wrapMode = TextureWrapMode.Clamp;
		mat.mainTextureOffset = new Vector2(1 - health, 0);
		mat.mainTextureScale = new Vector2(health, 1);
	}
	
}
