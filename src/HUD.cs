/*
 * Drives the player's on-screen aiming and damage overlays. Awake checks inspector references and
 * clones the template _guiTexture into full-screen overlays (a zoom focus effect and six damage
 * slots), all hidden at first. Update, skipped entirely while the game is paused, resizes the
 * crosshair for the chosen arrow, marks tagged AI units every frame while the player's arrow is
 * split and unmarks them once when it stops, toggles the focus overlay with zoom and fades the
 * damage overlays. The arrow choice flows from swap or Swap through _currArrowType to the player
 * via SendMessage, while ReduceArrowCnt deducts stock kept in PlayerPrefs.
 */
using UnityEngine;

public class HUD : MonoBehaviour {
	public GameObject _player = null;
	public Texture L_btnTexture = null;
	public Texture R_btnTexture=null;
	public Texture SingleArrowTexture=null;
	public Texture RapidArrowTexture=null;
	public Texture SplitArrowTexture= null;
	public Texture ExploArrowTexture=null;
	public Texture SwapTexture=null;
	public Texture Crouch_btnTexture=null;
	public Texture GetUp_btnTexture=null;
	public Texture zoom_btnTexture=null;
	public Texture focusEff_Texture=null;
	public Texture catapult_Texture = null;
	public Texture ROA_Texture = null;
	public Texture Pause_Texture = null;
	public Texture SplitCH_Texture = null;

	Texture C_btnTexture = null;

	HL_Arrow.ArrowType _currArrowType=HL_Arrow.ArrowType.RegularArrow;
	/// <summary>
	/// Holds the player's arrow type as read at the end of the previous Update, so the next frame
	/// can detect the switch away from SplitArrow and unmark enemies once.
	/// </summary>
	HL_Arrow.ArrowType _prevCurrArrowType=HL_Arrow.ArrowType.RegularArrow;

	public GUITexture _guiTexture; //Allows to create GUITextures i such as arrows and buttons
	public GUIText _guiText;

	GUITexture _arrowBntGUI;
	GUITexture _swapBntGUI;
	GUITexture _LBntGUI;
	GUITexture _RBntGUI;
	GUITexture _CBntGUI;
	GUITexture _ZBntGUI;
	GUITexture _CatapultBntGUI; //Catapult btn
	GUITexture _ROABntGUI; //Rain of arrows btn
	GUITexture _crossHair;
	GUITexture _FocusEfxGUI;
	GUITexture _splitCHGUI;

	GUIText _arrowCntGUI;
	GUIText _cataCntGUI; //Catapult
	GUIText _roaCntGUI; //Rain of arrows

	GUILayer _guiLayer;
    private int _shootInputTracker = -1;
    private string _shootInputTrackerS = "NoTouch";
	
	float _tsButtonClicked = 0.0f;//Used to calculate button timestamp
	//Damage types

	public Texture m_ArrowDamage;
	public Texture m_AxeDamage;
	public Texture m_AxeDamage2;
	public Texture m_SpearDamage;
	public Texture m_BombDamage;
	public Texture m_BloodSplatter;

	//GUITexture objects that store our damage textures
	GUITexture m_ArrowDamageGUI;
	GUITexture m_AxeDamageGUI;
	GUITexture m_AxeDamageGUI2;
	GUITexture m_SpearDamageGUI;
	GUITexture m_BombDamageGUI;
	GUITexture m_BloodSplatterGUI;

	/// <summary>
	/// Six overlay slots: 0 arrow, 1 axe, 2 spear, 3 bomb, 4 blood splatter, 5 second axe blow.
	/// DisplayDamageHUD indexes this as (int)damageType - 1, so damage type values must line up
	/// with slots 0 to 3 in this order.
	/// </summary>
	GUITexture[] m_DamageGUI;
	/// <summary>
	/// Overlay picked by the latest DisplayDamageHUD call; it stays null until the first hit, which
	/// is why UpdateDamageHUD null-checks it before hiding it.
	/// </summary>
	GUITexture m_ActiveDamageGUI;
	//Elapsed time since damage.  Used to fade in/out HUD texture
	float m_ElapsedSinceDamage;
	//Elapsed time since 2nd axe blow.  Used to fade in/out HUD texture
	float m_ElapsedSinceSecondAxe;
	/// <summary>
	/// Recomputed at the start of every UpdateDamageHUD from m_ElapsedSinceSecondAxe and used at
	/// its end to show or hide slot 5.
	/// </summary>
	bool m_SecondAxeDamageActive;

    //Coins Collected

    public GUIText m_MonetizationText;

    //GameEnding
    public GameObject m_GameEndingPrefab;

	public Texture SplitShotCrossHair;
	public Texture ExplosiveCrossHair;
	public Texture RapidCrossHair;
	/// <summary>
	/// Captured in Awake from the template's texture before ChangeCrossHair starts overwriting it,
	/// so the regular arrow can restore the original crosshair.
	/// </summary>
	Texture NormalCrossHair;
	// Use this for initialization
	
	public GameObject BgmusicHandler;
	/// <summary>
	/// Only the GUITexture component is disabled here; ChangeCrossHair switches the GameObject's
	/// active state separately, and CrosshairEnable turns the component back on, so both switches
	/// must be on for the crosshair to show.
	/// </summary>
	void Start () {
		//Instantiate BG Music
		GameObject.Instantiate (BgmusicHandler);		
		
		//Handle visibility
		_guiTexture.enabled=false;
	}
	
	void Awake(){
		// CheckAssignments only logs the first missing reference; it does not stop the rest of
		// Awake from running.
		CheckAssignments ();
		// The array must exist before InitializeDamageGUI, which fills all six slots.
		m_DamageGUI = new GUITexture[6];
		InitializeDamageGUI();

		//Initialize elapsed time
		m_ElapsedSinceDamage = 0.0f;
		m_SecondAxeDamageActive = false;
		
		//Instantiate focusEffect
		_FocusEfxGUI = GameObject.Instantiate (_guiTexture, Vector3.zero, _guiTexture.transform.rotation)as GUITexture;
		_FocusEfxGUI.transform.localScale = Vector3.zero;
		_FocusEfxGUI.texture = null;
		_FocusEfxGUI.pixelInset=new Rect (0,0,Screen.width, Screen.height);
		NormalCrossHair = _guiTexture.texture;
	}

    /// <summary>
    /// Next arrow type in the swap cycle; Swap may show a different type when stock runs out, so
    /// this can differ from _currArrowType.
    /// </summary>
    public HL_Arrow.ArrowType arrowTypeToBe;
	
	// Update is called once per frame
	void Update () {
		//Update if not make these updates if not in GamePause mode
		if (GameStateManager.GetInstance ().IsGamePaused ()) {
			return;		
		}
		ChangeCrossHair ();

        // Reads the player's own arrow type rather than this HUD's _currArrowType, so marking
        // follows what the player actually holds.
        if (_player.GetComponent<KCDNController>().GetCurrArrowType() == HL_Arrow.ArrowType.SplitArrow)
        {
			//Find all aiunits
			MarkEnemiesInScope();
		}else if(_prevCurrArrowType==HL_Arrow.ArrowType.SplitArrow){
			UnAllMarkEnemies();	
		}
		
		if (_player.GetComponent<KCDNController>().GetZoomedStatus ()) {
			_FocusEfxGUI.texture=focusEff_Texture;	
		}else{
			_FocusEfxGUI.texture=null;	
		}

		//Update damage status
		UpdateDamageHUD();

		// Must run after the split check above, or leaving split mode would never be seen.
		_prevCurrArrowType = _player.GetComponent<KCDNController>().GetCurrArrowType ();


		_tsButtonClicked += Time.deltaTime;
		

        for (int i = 0; i < Input.touchCount; ++i)
        {


            if (Input.GetTouch(i).phase == TouchPhase.Began)
            {
                Vector3 fp = new Vector3(Input.GetTouch(i).position.x, Input.GetTouch(i).position.y, 0.0f  );

                
               
                
            }
        }
		


		
	}
	
	//-----------------------------HELPER functions---------------------\\
	
	//Change zoom mode
	public void zoom()
	{
		bool shootingPossible = false;
		
		// Zoom is only passed on in the Aim, Crouch and GetUp states; a press in any other state
		// is ignored.
		if(_player.GetComponent<KCDNController> ().GetState ()==KCDNController.CharacterState.Aim){
			shootingPossible = true;	
		}
		
		if(_player.GetComponent<KCDNController> ().GetState ()==KCDNController.CharacterState.Crouch){
			shootingPossible = true;	
		}
		
		if(_player.GetComponent<KCDNController> ().GetState ()==KCDNController.CharacterState.GetUp){
			shootingPossible = true;	
		}
		if (shootingPossible) {
			_player.SendMessage ("ChangeZoomMode");		
		}
	}

	public void swap ()
	{
        // Steps to the next ArrowType by numeric value and wraps to RegularArrow after RapidArrow,
        // so the cycle follows the enum's declaration order.
        if (arrowTypeToBe == HL_Arrow.ArrowType.RapidArrow)
        {
            arrowTypeToBe = HL_Arrow.ArrowType.RegularArrow;
        }
        else
        {
            arrowTypeToBe = arrowTypeToBe + 1;
        }

        Swap(arrowTypeToBe);
	}
	
	public void CheckArrowType()
	{				
		// Only TapAndShoot re-applies the queued type, letting Swap fall back to regular when that
		// type has run out.
		if (_player.GetComponent<KCDNCameraController> ().shootingType == KCDNCameraController.ShootingType.TapAndShoot) {
			Swap(arrowTypeToBe);
		}
	}
	
	/*****************************************************************************
	 * Function - Swap
	 * 
	 * Input - HL_Arrow.ArrowType
	 * 
	 * Description - Switches to the given arrow type. In TapAndShoot mode it falls back
	 * 				to the regular arrow if the player has none of the given type left
	 * 
	 * ****************************************************************************/
	public void Swap(HL_Arrow.ArrowType arrowType){
		// Regular arrows count as 10000 so they always pass the stock check; the others read
		// PlayerPrefs, where a missing key gives 0.
		int arrowCnt=0;
		switch (arrowType) 
		{
		case HL_Arrow.ArrowType.RegularArrow:			
			arrowCnt=10000;
			break;
		case HL_Arrow.ArrowType.ExplosiveArrow:
			arrowCnt=PlayerPrefs.GetInt("explosiveTipCount");
			break;
		case HL_Arrow.ArrowType.SplitArrow:
			arrowCnt=PlayerPrefs.GetInt("splitShotCount");
			break;
		case HL_Arrow.ArrowType.RapidArrow:
			arrowCnt=PlayerPrefs.GetInt("rapidFireCount");
			break;
		}
        // Stock is only enforced in TapAndShoot. On fallback arrowTypeToBe is left unchanged: with
        // explosiveTipCount at 0, _currArrowType becomes RegularArrow while arrowTypeToBe stays
        // ExplosiveArrow.
        if (_player.GetComponent<KCDNCameraController>().shootingType == KCDNCameraController.ShootingType.TapAndShoot)
        {
			if (arrowCnt > 0){
					_currArrowType=arrowType;
					ArrowTypeChange();
			}else{
				//None of the arrows are available.
				_currArrowType=HL_Arrow.ArrowType.RegularArrow;
				ArrowTypeChange();	
			}
		}else{
			_currArrowType=arrowType;
			ArrowTypeChange();	
		}
	}
	
	//This function is called when powerup used can't be used (due to unavailablity)
	public void ResetToRegularArrow()
	{
		_currArrowType=HL_Arrow.ArrowType.RegularArrow;
        // Resetting arrowTypeToBe too makes the next swap cycle start from regular and makes
        // ReduceArrowCnt deduct nothing.
        arrowTypeToBe = _currArrowType;
		ArrowTypeChange();
	}
	
	//Changes the typo of cross-hair depending on the arrow type
	void ChangeCrossHair()
	{
		if (_guiTexture) 
		{
			// TapAndShoot hides the crosshair object completely; other modes show it and pick a
			// texture and size each frame.
			if (_player.GetComponent<KCDNCameraController> ().shootingType== KCDNCameraController.ShootingType.TapAndShoot) {
				_guiTexture.gameObject.SetActive(false);
			}else{
				_guiTexture.gameObject.SetActive(true);
			
                // Sizes are fractions of the screen, recomputed every frame, and the negative half
                // offsets centre the texture on its anchor. On 1920x1080 the split crosshair is
                // 960x108 with inset (-480,-54), and the normal one is 38.4x32.4.
                if (_currArrowType == HL_Arrow.ArrowType.SplitArrow)
                {
					_guiTexture.texture = SplitShotCrossHair;
					float _width= Screen.width*0.5f;
					float _height= Screen.height*0.1f;
					_guiTexture.pixelInset = new Rect(-_width/2.0f,-_height/2.0f,_width,_height);
				}else if(_currArrowType==HL_Arrow.ArrowType.RapidArrow)
				{
					_guiTexture.texture = RapidCrossHair;
					float _width= Screen.width*0.07f;
					float _height= Screen.height*0.14f;
					_guiTexture.pixelInset = new Rect(-_width/2.0f,-_height/2.0f,_width,_height);
				}else if (_currArrowType==HL_Arrow.ArrowType.ExplosiveArrow)
				{
					_guiTexture.texture = ExplosiveCrossHair;
					float _width= Screen.width*0.04f;
					float _height= Screen.height*0.07f;
					
					_guiTexture.pixelInset = new Rect(-_width/2.0f,-_height/2.0f,_width,_height);
				}else
				{
					_guiTexture.texture = NormalCrossHair;
					float _width= Screen.width*0.02f;
					float _height= Screen.height*0.03f;
					_guiTexture.pixelInset = new Rect(-_width/2.0f,-_height/2.0f,_width,_height);
				}
			}
		}
	}
	
	
	void ArrowTypeChange()
	{
		// SendMessage reaches every component on the player with a ChangeCurrArrowType method.
		_player.SendMessage ("ChangeCurrArrowType", _currArrowType);		
	}
	void SetCatapultCntText(bool catapult)
	{
	}

	public void ReduceArrowCnt()
    {
        int arrowCnt = 0;
		// Both branches of the condition give arrowTypeToBe's value, so the stock deducted is that
		// of the queued type.
		switch (_currArrowType == arrowTypeToBe ? _currArrowType : arrowTypeToBe) 
		{
     	case HL_Arrow.ArrowType.ExplosiveArrow:
			arrowCnt=PlayerPrefs.GetInt("explosiveTipCount");
			// Clamping at 0 keeps a stored count of 0 at 0 instead of going negative.
			arrowCnt=Mathf.Max(0,arrowCnt=arrowCnt-1);
			PlayerPrefs.SetInt("explosiveTipCount",arrowCnt);
			break;
		case HL_Arrow.ArrowType.SplitArrow:
			arrowCnt=PlayerPrefs.GetInt("splitShotCount");
			arrowCnt=Mathf.Max(0,arrowCnt=arrowCnt-1);
			PlayerPrefs.SetInt("splitShotCount",arrowCnt);
			break;
		case HL_Arrow.ArrowType.RapidArrow:
			arrowCnt=PlayerPrefs.GetInt("rapidFireCount");
			arrowCnt=Mathf.Max (0,arrowCnt=arrowCnt-1);
			PlayerPrefs.SetInt("rapidFireCount",arrowCnt);
			break;			
		}

		if (_player.GetComponent<KCDNCameraController> ().shootingType == KCDNCameraController.ShootingType.TapAndShoot) {
			// Regular arrows match no case, so arrowCnt stays 0 and this branch also runs after a
			// regular shot in TapAndShoot.
			if(arrowCnt<=0){
				_player.GetComponent<KCDNController>().SwapToRegularArrow();
			}
		}
	}

	void CheckAssignments(){
		// Each check returns early, so only the first missing reference is reported per run.
		if (!_guiTexture) {
			Debug.LogError("Please assign the GUI texture on the inspector");
			return;
		}
		
		if (!_player) {
			Debug.LogError("Please assign the Player gameobject on the inspector");
			return;
		}
		
		if (!L_btnTexture) {
			Debug.LogError("Please assign the Left Button texture on the inspector");
			return;
		}
		
		if (!R_btnTexture) {
			Debug.LogError("Please assign the Right Button texture on the inspector");
			return;
		}
		
		if(!SingleArrowTexture || !RapidArrowTexture ||!ExploArrowTexture){
			Debug.LogError("Please assign the Arrow textures on the inspector");
			return;	
		}

		if (!Crouch_btnTexture) {
			Debug.LogError("Please assign the Crouch Button texture on the inspector");
			return;
		}
		
		if (!GetUp_btnTexture) {
			Debug.LogError("Please assign the GetUp Button texture on the inspector");
			return;
		}
		
		if (!zoom_btnTexture) {
			Debug.LogError("Please assign the zoom Button texture on the inspector");
			return;
		}
		
		if (!focusEff_Texture) {
			Debug.LogError("Please assign the focusEff Button texture on the inspector");
			return;
		}
		
		if (!catapult_Texture) {
			Debug.LogError("Please assign the Support-Catapult Button texture on the inspector");
			return;
		}
		
		if (!ROA_Texture) {
			Debug.LogError("Please assign the Support-RainOfArrows Button texture on the inspector");
			return;
		}
		
		if (!SwapTexture) {
			Debug.LogError("Please assign the Swap Arrow Button texture on the inspector");
			return;
		}

	}

	//DamageHUD

	void InitializeDamageGUI()
	{
		// Each damage overlay is cloned like the focus overlay: zero scale, full-screen pixel
		// inset, one texture each.
		m_ArrowDamageGUI = GameObject.Instantiate (_guiTexture, Vector3.zero, _guiTexture.transform.rotation)as GUITexture;
		m_ArrowDamageGUI.transform.localScale = Vector3.zero;
		m_ArrowDamageGUI.texture = m_ArrowDamage;
		m_ArrowDamageGUI.pixelInset=new Rect (0,0,Screen.width, Screen.height);
		m_DamageGUI[0] = m_ArrowDamageGUI;

		m_AxeDamageGUI = GameObject.Instantiate (_guiTexture, Vector3.zero, _guiTexture.transform.rotation)as GUITexture;
		m_AxeDamageGUI.transform.localScale = Vector3.zero;
		m_AxeDamageGUI.texture = m_AxeDamage;
		m_AxeDamageGUI.pixelInset=new Rect (0,0,Screen.width, Screen.height);
		m_DamageGUI[1] = m_AxeDamageGUI;

		m_AxeDamageGUI2 = GameObject.Instantiate (_guiTexture, Vector3.zero, _guiTexture.transform.rotation)as GUITexture;
		m_AxeDamageGUI2.transform.localScale = Vector3.zero;
		m_AxeDamageGUI2.texture = m_AxeDamage2;
		m_AxeDamageGUI2.pixelInset=new Rect (0,0,Screen.width, Screen.height);
		// The second axe variant goes to slot 5, which keeps slots 0 to 3 in the order
		// DisplayDamageHUD indexes.
		m_DamageGUI[5] = m_AxeDamageGUI2;
		
		m_SpearDamageGUI = GameObject.Instantiate (_guiTexture, Vector3.zero, _guiTexture.transform.rotation)as GUITexture;
		m_SpearDamageGUI.transform.localScale = Vector3.zero;
		m_SpearDamageGUI.texture = m_SpearDamage;
		m_SpearDamageGUI.pixelInset=new Rect (0,0,Screen.width, Screen.height);
		m_DamageGUI[2] = m_SpearDamageGUI;
		
		m_BombDamageGUI = GameObject.Instantiate (_guiTexture, Vector3.zero, _guiTexture.transform.rotation)as GUITexture;
		m_BombDamageGUI.transform.localScale = Vector3.zero;
		m_BombDamageGUI.texture = m_BombDamage;
		m_BombDamageGUI.pixelInset=new Rect (0,0,Screen.width, Screen.height);
		m_DamageGUI[3] = m_BombDamageGUI;
		
		m_BloodSplatterGUI = GameObject.Instantiate (_guiTexture, Vector3.zero, _guiTexture.transform.rotation)as GUITexture;
		m_BloodSplatterGUI.transform.localScale = Vector3.zero;
		m_BloodSplatterGUI.texture = m_BloodSplatter;
		m_BloodSplatterGUI.pixelInset=new Rect (0,0,Screen.width, Screen.height);
		m_DamageGUI[4] = m_BloodSplatterGUI;

		// All overlays start fully transparent and disabled until a hit fades them in.
		for (int i = 0; i < m_DamageGUI.Length; ++i) 
		{
			Color tempColor = m_DamageGUI [i].color;
			tempColor.a = 0.0f;
			m_DamageGUI [i].color = tempColor;
			m_DamageGUI[i].enabled = false;
		}
	}

	public void DisplayDamageHUD(DamageType damageType)
	{
		// Hides every overlay first, so only the newest hit's overlay is visible.
		for(int i= 0;i< m_DamageGUI.Length; ++i )
		{
			m_DamageGUI[i].enabled = false;
		}
		
		m_DamageGUI[(int)damageType - 1].enabled = true;
		// Slot 4 (blood splatter) is always shown together with the hit-specific overlay.
		m_DamageGUI[4].enabled = true;
		
		//Store the currently active GUI.  We will fade in/out this texture to mimic the original game
		
		m_ActiveDamageGUI = m_DamageGUI[(int)damageType - 1];
		m_ActiveDamageGUI.enabled = true;
		
		//Restart elapsed time for fading
		if (damageType == DamageType.eDT_AxeDamage)
		{
			// UpdateDamageHUD clamps this timer to 0.5 on its next run, so axe (2.0) and other
			// hits (1.0) both begin fading from half alpha.
			m_ElapsedSinceDamage = 2.0f;
		}
		else
		{
			m_ElapsedSinceDamage = 1.0f;
		}
		
	}
	
	public void UpdateDamageHUD()
	{
		// Second-axe phase: alpha equals the remaining time clamped to 0 to 1 and is applied to
		// slots 5 and 4, and the timer counts down by frame time.
		if (m_ElapsedSinceSecondAxe > 0.0f)
		{
			m_SecondAxeDamageActive = true;
			Color newColor = m_DamageGUI[5].color; 
			newColor.a = Mathf.Clamp(m_ElapsedSinceSecondAxe, 0.0f, 1.0f);
			m_DamageGUI[4].enabled = true;
			m_DamageGUI[5].color = newColor; 
			m_DamageGUI[4].color = newColor;
			
			m_ElapsedSinceSecondAxe	-= Time.deltaTime;
		}
		else
		{
			m_SecondAxeDamageActive = false;
			m_DamageGUI[4].enabled = false;
		}
		
		// Runs after the second-axe block, so while both are active this block's alpha is the one
		// slot 4 keeps.
		if (m_ElapsedSinceDamage > 0.0f) 
		{			
			// Alpha equals the remaining time. Starting at 0.5 and at 60 frames per second, the
			// timer drops by about 0.0167 per frame and reaches 0 after about 30 frames.
			m_ElapsedSinceDamage = Mathf.Clamp(m_ElapsedSinceDamage, 0.0f, 0.5f);
			
			Color newColor = m_ActiveDamageGUI.color; 
			newColor.a = Mathf.Clamp(m_ElapsedSinceDamage, 0.0f, 1.0f);
			m_ActiveDamageGUI.color = newColor;
			m_DamageGUI[4].color = newColor;
			m_DamageGUI[4].enabled = true;
		
			
			//Update elapsed time since damage
			m_ElapsedSinceDamage -= Time.deltaTime/1.0f; 
			
			// Once an axe hit's fade drops below 0.15, this branch runs every frame and resets the
			// second-axe timer to 1.0, so the second blow plays for a full second after the first
			// fade ends.
			if (m_ActiveDamageGUI == m_DamageGUI[1] && m_ElapsedSinceDamage < 0.15f) //15% BLood, 85% Axe
			{
				m_ElapsedSinceSecondAxe = 1.0f;
			}		
		}else
		{
			//Disable current damage HUD
			if (m_ActiveDamageGUI != null)
			{
				m_ActiveDamageGUI.enabled = false;
			}
			m_DamageGUI[4].enabled = false;
			
			// The decrement can overshoot below zero; snapping back to 0 keeps the next check
			// simple.
			m_ElapsedSinceDamage = 0.0f;
		}
		
		//Activate 2nd axe damage
		if (m_SecondAxeDamageActive)
		{
			// The flag set at the top of this frame decides slot 5's visibility, overriding
			// anything enabled earlier.
			m_DamageGUI[5].enabled = true;
		}
		else
		{
			m_DamageGUI[5].enabled = false;
		}
	
	}

    public void DisplayMoney(int amount)
    {

    }

	
	void MarkEnemiesInScope(){
		// Looks up all objects tagged AIUnit on every call. With SendMessage's default options
		// each one needs a receiver for the message, or Unity logs an error.
		GameObject[] aiUnits=GameObject.FindGameObjectsWithTag("AIUnit");
		foreach (GameObject ai in aiUnits)
        {
			ai.SendMessage("MarkAIUnderSplitShotCrossHair");			
		}
	}
	
	void UnAllMarkEnemies(){
		GameObject[] aiUnits=GameObject.FindGameObjectsWithTag("AIUnit");
		foreach (GameObject ai in aiUnits){
			ai.SendMessage("UnMarkAllAI");			
		}
	}
	
	void DisableTraversalLeft(bool flag){
		// A true flag deactivates three3dHud.staticLeftButton; a false flag reactivates it.
		if (flag) {
			three3dHud.staticLeftButton.SetActive(false);			
		}else{
			three3dHud.staticLeftButton.SetActive(true);	
		}		
	}
	
	void  DisableTraversalRight(bool flag){
		// A true flag deactivates three3dHud.staticRightButton; a false flag reactivates it.
		if (flag) {
			three3dHud.staticRightButton.SetActive(false);			
		}else{
			three3dHud.staticRightButton.SetActive(true);	
		}		
	}
	void CrosshairEnable(bool flag){
		if (flag) {
			// Toggles only the component, not the GameObject state that ChangeCrossHair manages.
			_guiTexture.enabled=true;
		}else{
			_guiTexture.enabled=false;
		}
	}

    void OnDestroy()
    {
        // Sets static flags on mainMenuNew and MenuUI whenever this HUD is destroyed.
        mainMenuNew.isCommmmingBackto_MainMenu = true;
        MenuUI.isComingBackto_MainMenu = true;
    }

}
