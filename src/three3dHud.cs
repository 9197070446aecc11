using UnityEngine;
using System;
using System.Linq;

/// <summary>
/// MonoBehaviour that drives the in-game 3D HUD and pause menus. Each new touch is raycast from
/// targetCamera, and the hit collider's GameObject name picks the action. The open screen is
/// tracked in the static m_ActiveInGameScreen, and Escape walks back through the same screens. Coin
/// totals and item counts live in PlayerPrefs, mostly keyed by the names of the TextMesh objects
/// that display them.
/// </summary>
public class three3dHud : MonoBehaviour {



    public TextMesh coinsText;
    private Transform thisTrans;
    private Ray ray;
    private RaycastHit hit;
    private GameObject clickedObject;
    /// <summary>
    /// Material of the last raycast hit that had a Renderer. Reading Renderer.material gives that
    /// renderer its own material instance. If a later hit has no Renderer, this keeps the earlier
    /// object's material, and onHover and arrowPowerUpAction then compare and change that one.
    /// </summary>
    private Material clickedMat;

    /// <summary>
    /// Index 0 is the "armed" buy texture. Code checks whether a store button is armed by comparing
    /// its material's mainTexture reference against buyButton[0].
    /// </summary>
    public Texture[] buyButton;
    /// <summary>
    /// For each store item texture array, index 0 is the normal look and index 1 is the highlight
    /// applied in buttonClicksDown; resetTextures puts every button back to index 0.
    /// </summary>
    public Texture[] catapultButtonTex;
    public Texture[] explosiveTipButtonTex;
    public Texture[] healthpotionButtonTex;
    public Texture[] rapidFireButtonTex;
    public Texture[] reginoffireButtonTex;
    public Texture[] splitShotButtonTex;

    public GameObject catapultButton;
    public GameObject explosiveTipButton;
    public GameObject healthpotionButton;
    public GameObject rapidFireButton;
    public GameObject reginoffireButton;
    public GameObject splitShotButton;

    /// <summary>
    /// Store labels. Each TextMesh's GameObject name is also the PlayerPrefs key for that item's
    /// owned count, so renaming one in the scene changes which saved count it reads and writes.
    /// </summary>
    public TextMesh catapultButtonTextMesh;
    public TextMesh explosiveTipButtonTextMesh;
    public TextMesh healthpotionButtonTextMesh;
    public TextMesh rapidFireButtonTextMesh;
    public TextMesh reginoffireButtonTextMesh;
    public TextMesh splitShotButtonTextMesh;


    /// <summary>
    /// In-game HUD labels. The text "+" means nothing is owned, and the handlers treat a "+" label
    /// as a request to open the store instead of using the item.
    /// </summary>
    public TextMesh catapultButtonTextMeshHUD;
    public TextMesh explosiveTipButtonTextMeshHUD;
    public TextMesh healthpotionButtonTextMeshHUD;
    public TextMesh rapidFireButtonTextMeshHUD;
    public TextMesh reginoffireButtonTextMeshHUD;
    public TextMesh splitShotButtonTextMeshHUD;

    public TextMesh TotalCoinCntTxtMesh;

    public Camera targetCamera;

    /// <summary>
    /// Index into shootButtons of the button SwapArrow will show next. It cycles 1, 2, 3, 0, and
    /// resets to 1 whenever the regular arrow (index 0) is forced back on.
    /// </summary>
    private int arrowId = 1;

    private bool buyTexState;
    private GameObject _player;
    /// <summary>
    /// Only one entry is active at a time. Index 0 is the button restored for the regular arrow,
    /// and SwapArrow indexes up to 3, so at least four entries are needed.
    /// </summary>
    public GameObject[] shootButtons;
    /// <summary>
    /// Two cover buttons. Index 0 is shown after GetUp or any shot, and index 1 is shown after
    /// duck; the code always sets them as an opposite pair.
    /// </summary>
    public GameObject[] crounch;

    public GameObject inAppObject;
    private GameObject hud;
    public GameObject storeConfirmationPopup;

    public GameObject weaponContainer;
    public GameObject inGameUI;
    public GameObject forfiet;
    public GameObject optionsScreen;
    public GameObject zoomEffect;
    public GameObject powerContainer;

    public GameObject leftButton;
    public GameObject rightButton;
    public GameObject CatapultButon;
    public GameObject controlScreen;

    public GameObject NoCoinsIndicator;




    /// <summary>
    /// Static copies of the inspector references, assigned in Start, so code without a reference to
    /// this instance can reach them. They point at the most recently started instance.
    /// </summary>
    public static GameObject staticInGameUI;
    public static GameObject staticLeftButton;
    public static GameObject staticRightButton;
    public static GameObject staticCatapultButon;

    public TextMesh statusTextMesh;
    public Renderer[] bloodRenders;
    public GameObject uiContainer;


    public Texture[] musicTex;
    public Texture[] soundTex;

    public Texture[] gameModeTextures;




    /// <summary>
    /// Remaining display time of the no-coins indicator. It is set to 5.0 on a failed purchase, and
    /// AnimateNoCoinsIndicator counts it down by a fixed step every frame.
    /// </summary>
    private float _NoCoinsMsgTimer;
    private float _NoCoinsCntTimer;

    /// <summary>
    /// Lets Start request the interstitial only on its first run, even though Start is called again
    /// by updateCoins and by the back-to-pause paths.
    /// </summary>
    private bool showAd = true;

    /// <summary>
    /// Set when the in-app store was opened from the armory rather than the pause menu, so leaving
    /// the store returns to the weapons screen; it is cleared on that return.
    /// </summary>
    private bool goToWeapons;
    /// <summary>
    /// Time.time of the last accepted duck or GetUp tap. Both buttons share this stamp, so either
    /// one blocks the other for getupAndDuckDelay seconds.
    /// </summary>
    private float getupAndDuckButtonClickedTime;
    private float getupAndDuckDelay = 2f;

    /// <summary>
    /// Enabling the HUD restores normal time, so a timeScale of 0 left behind by a pause does not
    /// freeze the new session.
    /// </summary>
    void OnEnable()
    {
        Time.timeScale = 1;
        
    }


    /// <summary>
    /// Called by name through Invoke, so the method name must stay unchanged.
    /// </summary>
    public void resetStatusText()
    {
		statusTextMesh.text=string.Empty;
    }

    /// <summary>
    /// Cancelling the pending reset first makes each new message get its own full three-second
    /// window instead of being cleared early by an older Invoke. The delay runs on scaled time, so
    /// it stalls while timeScale is 0.
    /// </summary>
    public void showArrowMessage()
    {
        CancelInvoke("resetStatusText");
		statusTextMesh.text = string.Empty;

        GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerGratification>().GratificationMessage("No Arrows Available!");
        Invoke("resetStatusText", 3f);
    }


    /// <summary>
    /// Holds the result of the last touch that began in the most recent frame with a new touch;
    /// frames with no new touch leave it unchanged. Being static, it is shared by every instance.
    /// </summary>
    public static bool isAnyButtonClicked;

    /// <summary>
    /// Reuses Start to re-read every stored count and setting and refresh the labels, so calling
    /// this re-runs all of Start's lookups.
    /// </summary>
    public void updateCoins()
    {
        Start();
    }

    Animator inGameCatapultButton;
    Animator inGameReginOfFire;

    // Use this for initialization
    void Start() {

        // Refreshed on every call of Start, not just the first, so the statics always point at
        // this instance's objects.
        staticInGameUI = inGameUI;
        staticLeftButton = leftButton;
        staticRightButton = rightButton;
        staticCatapultButon = CatapultButon;


        // The HUD object is looked up by name only once; later calls keep the cached reference. It
        // receives the swap and arrow-reset messages.
        if (hud == null)
        {
            hud = GameObject.Find("HUD");
        }

        _player = GameObject.FindGameObjectWithTag("Player");
        // Support items show "+" when none are owned so a tap opens the store, while the arrow
        // types show "0" here. Update rewrites all of these labels every frame from the
        // TextMesh-name keys, so Start's values only last until the first Update.
        int currentItemCount = PlayerPrefs.GetInt("reginofFireCount");
        if (currentItemCount <= 0)
            reginoffireButtonTextMeshHUD.text = "+";
        else reginoffireButtonTextMeshHUD.text = string.Empty + currentItemCount;

        currentItemCount = PlayerPrefs.GetInt("catapultCount", 0);
        if (currentItemCount <= 0)
            catapultButtonTextMeshHUD.text = "+";
        else catapultButtonTextMeshHUD.text = string.Empty + currentItemCount;

        currentItemCount = PlayerPrefs.GetInt("healthPotionCount");
        if (currentItemCount <= 0)
            healthpotionButtonTextMeshHUD.text = "+";
        else healthpotionButtonTextMeshHUD.text = string.Empty + currentItemCount;

        currentItemCount = PlayerPrefs.GetInt("rapidFireCount");
        if (currentItemCount <= 0)
            rapidFireButtonTextMeshHUD.text = "0";
        else rapidFireButtonTextMeshHUD.text = string.Empty + currentItemCount;

        currentItemCount = PlayerPrefs.GetInt("explosiveTipCount");
        if (currentItemCount <= 0)
            explosiveTipButtonTextMeshHUD.text = "0";
        else explosiveTipButtonTextMeshHUD.text = string.Empty + currentItemCount;

        currentItemCount = PlayerPrefs.GetInt("splitShotCount");
        if (currentItemCount <= 0)
            splitShotButtonTextMeshHUD.text = "0";
        else splitShotButtonTextMeshHUD.text = string.Empty + currentItemCount;

        coinsText.text = string.Empty + PlayerPrefs.GetInt("TotalCoins");

        CheckSoundAndMusicButtons();

        // Flipping the flag before the call means the interstitial is requested once per instance,
        // no matter how many times Start runs.
        if (showAd)
        {
            showAd = false;
            PrivadorIntertitial.GetInstance().ShowInterstitial(false);
        }
        // Animators on the parents of the catapult and reginoffire HUD labels are cached here; a
        // label without an Animator on its parent yields null.
        inGameCatapultButton = catapultButtonTextMeshHUD.transform.parent.GetComponent<Animator>();
        inGameReginOfFire = reginoffireButtonTextMeshHUD.transform.parent.GetComponent<Animator>();
    }


    /// <summary>
    /// Runs every frame. It refreshes the labels from PlayerPrefs, advances the no-coins fade,
    /// handles Escape as a back button, and sends each newly began touch to buttonClicksUP.
    /// </summary>
    void Update()
    {

        // The coin label is re-read every frame, so any script that changes "TotalCoins" is
        // reflected within one frame.
        coinsText.text = string.Empty + PlayerPrefs.GetInt("TotalCoins");

        //ARROWS IN INAPP STORE
        catapultButtonTextMesh.text = string.Empty + PlayerPrefs.GetInt(catapultButtonTextMesh.name);
        // Each label reads the count stored under its own GameObject name and shows "+" when the
        // count is zero or negative, for example 0 gives "+" and 3 gives "3".
        if (PlayerPrefs.GetInt(catapultButtonTextMesh.name) <= 0)
            catapultButtonTextMesh.text = "+";

        healthpotionButtonTextMesh.text = string.Empty + PlayerPrefs.GetInt(healthpotionButtonTextMesh.name);
        if (PlayerPrefs.GetInt(healthpotionButtonTextMesh.name) <= 0)
            healthpotionButtonTextMesh.text = "+";

        reginoffireButtonTextMesh.text = string.Empty + PlayerPrefs.GetInt(reginoffireButtonTextMesh.name);
        if (PlayerPrefs.GetInt(reginoffireButtonTextMesh.name) <= 0)
            reginoffireButtonTextMesh.text = "+";
        //ARROWS IN INAPP HUD
        catapultButtonTextMeshHUD.text = string.Empty + PlayerPrefs.GetInt(catapultButtonTextMeshHUD.name);
        if (PlayerPrefs.GetInt(catapultButtonTextMeshHUD.name) <= 0)
            catapultButtonTextMeshHUD.text = "+";

        healthpotionButtonTextMeshHUD.text = string.Empty + PlayerPrefs.GetInt(healthpotionButtonTextMeshHUD.name);
        if (PlayerPrefs.GetInt(healthpotionButtonTextMeshHUD.name) <= 0)
            healthpotionButtonTextMeshHUD.text = "+";

        reginoffireButtonTextMeshHUD.text = string.Empty + PlayerPrefs.GetInt(reginoffireButtonTextMeshHUD.name);
        if (PlayerPrefs.GetInt(reginoffireButtonTextMeshHUD.name) <= 0)
            reginoffireButtonTextMeshHUD.text = "+";

        explosiveTipButtonTextMesh.text = string.Empty + PlayerPrefs.GetInt(explosiveTipButtonTextMesh.name);
        if (PlayerPrefs.GetInt(explosiveTipButtonTextMesh.name) <= 0)
            explosiveTipButtonTextMesh.text = "+";

        rapidFireButtonTextMesh.text = string.Empty + PlayerPrefs.GetInt(rapidFireButtonTextMesh.name);
        if (PlayerPrefs.GetInt(rapidFireButtonTextMesh.name) <= 0)
            rapidFireButtonTextMesh.text = "+";

        splitShotButtonTextMesh.text = string.Empty + PlayerPrefs.GetInt(splitShotButtonTextMesh.name);
        if (PlayerPrefs.GetInt(splitShotButtonTextMesh.name) <= 0)
            splitShotButtonTextMesh.text = "+";

        //ARROWS IN INAPP HUD
        explosiveTipButtonTextMeshHUD.text = string.Empty + PlayerPrefs.GetInt(explosiveTipButtonTextMesh.name);
        // The HUD labels for explosive, rapid fire and split shot read the store labels' names as
        // keys, so the store and HUD share one saved count for each arrow type.
        if (PlayerPrefs.GetInt(explosiveTipButtonTextMesh.name) <= 0)
            explosiveTipButtonTextMeshHUD.text = "+";

        rapidFireButtonTextMeshHUD.text = string.Empty + PlayerPrefs.GetInt(rapidFireButtonTextMesh.name);
        if (PlayerPrefs.GetInt(rapidFireButtonTextMesh.name) <= 0)
            rapidFireButtonTextMeshHUD.text = "+";

        splitShotButtonTextMeshHUD.text = string.Empty + PlayerPrefs.GetInt(splitShotButtonTextMesh.name);
        if (PlayerPrefs.GetInt(splitShotButtonTextMesh.name) <= 0)
            splitShotButtonTextMeshHUD.text = "+";

        // Holding P wipes every stored preference, including coins, item counts and sound, music
        // and shooting settings.
        if (Input.GetKey(KeyCode.P))
        {
            PlayerPrefs.DeleteAll();
        }

        // Called once per frame because the indicator's countdown is a fixed step per call, not a
        // time delta.
        AnimateNoCoinsIndicator();

        // The catapult and reginoffire lock objects are switched on every frame outside tutorial
        // scenes, or once the "Tutorial_Level_unLock" preference is 1.
        if (PlayerPrefs.GetInt("Tutorial_Level_unLock") == 1 || !Application.loadedLevelName.Contains("Tutorial"))
        {
            CatapultLock.SetActive(true);
            ROALock.SetActive(true);

        }

        if (GameStateManager.GetInstance().IsGamePaused())
        {
        }


        // Escape acts as a back button: from gameplay it pauses, from the pause menu it resumes,
        // and from any sub-screen it steps back one screen using m_ActiveInGameScreen.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Returning here leaves the rest of Update unrun, so while raycasts are blocked,
            // touches that begin in a frame with Escape pressed are not handled either.
            if (blockRaycast) return;
            if (pauseMenu.activeSelf == false&& CurrentScreen.eCS_InGame == m_ActiveInGameScreen)
            {
				// Pausing is refused once the player is in Victory or Defeated. This is the same
				// guard used by the pause button and OnApplicationPause.
				if (GameObject.FindGameObjectWithTag("Player").GetComponent<KCDNController>().GetState() != KCDNController.CharacterState.Victory  && GameObject.FindGameObjectWithTag("Player").GetComponent<KCDNController>().GetState() != KCDNController.CharacterState.Defeated)
				{
					m_ActiveInGameScreen = CurrentScreen.eCS_PauseMenu;
					GameStateManager.GetInstance().PauseGame(0);
					pauseMenu.SetActive(true);
					
					Time.timeScale = 0;
					
					inGameUI.SetActive(false);
					coinsContainer.SetActive(true);
				}
			}
            else if (m_ActiveInGameScreen == CurrentScreen.eCS_PauseMenu)
            {
                // Resuming mirrors the resume button, except that it does not call CheckArrowType.
                Debug.Log("escape pressed to ingame");
                m_ActiveInGameScreen = CurrentScreen.eCS_InGame;
                GameStateManager.GetInstance().ResumeGame();
                coinsContainer.SetActive(false);
                pauseMenu.SetActive(false);
                inGameUI.SetActive(true);
                Time.timeScale = 1;
                Debug.Log("resume is clicked");
            }
            else
            {
                switch (m_ActiveInGameScreen)
                {
                    case CurrentScreen.eCS_Settings:
                        m_ActiveInGameScreen = CurrentScreen.eCS_PauseMenu;
                        Debug.Log("backTopauseClicked");
                        // Start is re-run so counts, coins and the sound, music and mode buttons
                        // are refreshed before the pause menu shows again.
                        Start();

                        pauseMenu.SetActive(true);
                        weaponContainer.SetActive(false);
                        coinsContainer.SetActive(true);





                        optionsScreen.SetActive(false);

                        m_ActiveInGameScreen = CurrentScreen.eCS_PauseMenu;
                        break;
                    case CurrentScreen.eCS_InApp:
                        m_ActiveInGameScreen = CurrentScreen.eCS_PauseMenu;
                        // Leaving the store returns to the armory if the store was entered from
                        // there, otherwise to the pause menu. The eCS_EarnFree case below follows
                        // the same two paths.
                        if (goToWeapons)
                        {
                            m_ActiveInGameScreen = CurrentScreen.eCS_ArmoryWeapons;
                            inAppObject.SetActive(false);
                            weaponContainer.SetActive(true);

                            goToWeapons = false;


                        }
                        else
                        {
                            m_ActiveInGameScreen = CurrentScreen.eCS_PauseMenu;
                            inAppObject.SetActive(false);
                            pauseMenu.SetActive(true);
                            coinsContainer.SetActive(true);
                        }

                        break;
                    case CurrentScreen.eCS_EarnFree:
                        m_ActiveInGameScreen = CurrentScreen.eCS_InApp;
                        if (goToWeapons)
                        {
                            m_ActiveInGameScreen = CurrentScreen.eCS_ArmoryWeapons;
                            inAppObject.SetActive(false);
                            weaponContainer.SetActive(true);

                            goToWeapons = false;


                        }
                        else
                        {
                            m_ActiveInGameScreen = CurrentScreen.eCS_PauseMenu;
                            inAppObject.SetActive(false);
                            pauseMenu.SetActive(true);
                            coinsContainer.SetActive(true);

                        }

                        break;
                    case CurrentScreen.eCS_ArmoryWeapons:

                        // While the store confirmation popup is open, Escape only closes the popup
                        // and keeps the armory screen, returning before any other change.
                        if (storeConfirmationPopup.activeInHierarchy)
                        {
                            storeConfirmationPopup.SetActive(false);
                            return;
                        }



                        m_ActiveInGameScreen = CurrentScreen.eCS_PauseMenu;
                        Debug.Log("backTopauseClicked");
                        Start();

                        pauseMenu.SetActive(true);
                        weaponContainer.SetActive(false);
                        coinsContainer.SetActive(true);





                        optionsScreen.SetActive(false);

                        m_ActiveInGameScreen = CurrentScreen.eCS_PauseMenu;
                        break;
                    // Leaving the forfiet prompt returns to the pause menu; the same as the "no"
                    // button.
                    case CurrentScreen.eCS_QuitGame:

                        m_ActiveInGameScreen = CurrentScreen.eCS_PauseMenu;

                        m_ActiveInGameScreen = CurrentScreen.eCS_PauseMenu;

                        coinsContainer.SetActive(true);
                        pauseMenu.SetActive(true);
                        forfiet.SetActive(false);

                        break;
                    // Leaving controls returns to settings, matching the Back_Control_Options
                    // button.
                    case CurrentScreen.eCS_Controls:

                        m_ActiveInGameScreen = CurrentScreen.eCS_Settings;
                        optionsScreen.SetActive(true);
                        controlScreen.SetActive(false);
                        coinsContainer.SetActive(false);

                        m_ActiveInGameScreen = CurrentScreen.eCS_Settings;
                        break;

                }
            }

        }


        // Only touches in the Began phase are handled, so a held finger triggers one action rather
        // than one per frame.
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (Input.GetTouch(i).phase == TouchPhase.Began)
            {
                Vector3 pos = new Vector3(Input.GetTouch(i).position.x, Input.GetTouch(i).position.y, 0);
                // The touch index is passed along so a touch that hits no collider can be handed
                // to the player as swipe input.
                bool tempFlag = buttonClicksUP(pos, i);
                isAnyButtonClicked = tempFlag;
            }
        }


    }

    /// <summary>
    /// Highlights the store button under a touch by swapping in its index 1 texture through
    /// onHover. It always returns false and changes no counts or coins.
    /// </summary>
    bool buttonClicksDown(Vector3 touchPos)
    {
        ray = this.targetCamera.ScreenPointToRay(touchPos);

        if (Physics.Raycast(ray.origin, ray.direction, out hit))
        {
            string clickedObjectName = hit.collider.name;
            clickedObject = hit.collider.gameObject;
            if (clickedObject.GetComponent<Renderer>() != null)
            {
                clickedMat = clickedObject.GetComponent<Renderer>().material;
            }

            int amount = 0;
            switch (clickedObjectName)
            {
                case "catapultButton":
                    onHover(catapultButtonTex[1]);
                    break;
                case "explosiveTipButton":
                    onHover(explosiveTipButtonTex[1]);
                    break;
                case "healthpotionButton":
                    onHover(healthpotionButtonTex[1]);
                    break;
                case "rapidFireButton":
                    onHover(rapidFireButtonTex[1]);
                    break;
                case "reginoffireButton":
                    onHover(reginoffireButtonTex[1]);
                    break;
                case "splitShotButton":
                    onHover(splitShotButtonTex[1]);
                    break;
            }
        }
        return false;
    }

    /// <summary>
    /// Fades the no-coins indicator by lowering its material alpha to match the remaining timer,
    /// and hides the object once the timer reaches 0.
    /// </summary>
    private void AnimateNoCoinsIndicator()
    {
        if (_NoCoinsMsgTimer > 0)
        {
            NoCoinsIndicator.SetActive(true);
            Color objColor = NoCoinsIndicator.GetComponent<Renderer>().material.GetColor("_Color");
            // The step is fixed per frame, so the duration depends on frame rate. From 5.0 it
            // takes 152 calls to reach 0, which is about 2.5 seconds at 60 frames per second.
            _NoCoinsMsgTimer -= 0.033f;
            if (_NoCoinsMsgTimer <= 0)
                _NoCoinsMsgTimer = 0;

            // Alpha equals the remaining timer. It only falls below 1 during about the last 31
            // frames, so most of the five units pass at full strength before the visible fade.
            objColor.a = _NoCoinsMsgTimer;
            NoCoinsIndicator.GetComponent<Renderer>().material.SetColor("_Color", objColor);
        }
        else
        {
            NoCoinsIndicator.SetActive(false);
        }
    }

    private PlayerGratification gratifi;
    /// <summary>
    /// Shows a fixed test message through the PlayerGratification component on this HUD's own
    /// GameObject, not on the player.
    /// </summary>
    private void showMessage()
    {
        gratifi = this.gameObject.GetComponent<PlayerGratification>();
        gratifi.GratificationMessage(" HELLO THERE ");
    }

    /// <summary>
    /// Unity calls this when the application loses or regains focus on mobile; only the losing case
    /// (isPaused true) is handled.
    /// </summary>
    private void OnApplicationPause(bool isPaused)
    {
        if(!isPaused)
        {
            return;
        }
        // The game is only paused when it is not already paused and the player has neither won nor
        // lost, so the end screens are not covered by the pause menu.
        if(GameStateManager.GetInstance().IsGamePaused()==false&&
            GameObject.FindGameObjectWithTag("Player").GetComponent<KCDNController>().GetState() != 
            KCDNController.CharacterState.Victory&& 
            GameObject.FindGameObjectWithTag("Player").GetComponent<KCDNController>().GetState() != 
            KCDNController.CharacterState.Defeated)
        {
            m_ActiveInGameScreen = CurrentScreen.eCS_PauseMenu;
            GameStateManager.GetInstance().PauseGame(0);
            pauseMenu.SetActive(true);

            Time.timeScale = 0;

            inGameUI.SetActive(false);
            coinsContainer.SetActive(true);
        }

    }

    /// <summary>
    /// Which HUD screen is open; Escape and several buttons branch on it. As a static it keeps its
    /// value across scene loads, and the restartGame and yes handlers set it back to eCS_InGame
    /// before loading.
    /// </summary>
    public  static CurrentScreen m_ActiveInGameScreen = CurrentScreen.eCS_InGame;
    bool blockRaycast ;
    /// <summary>
    /// When true, Escape is ignored and tapped buttons do nothing, though taps that hit a collider
    /// still update the debounce stamp.
    /// </summary>
    public bool BlockRaycast{ get { return blockRaycast; }  set { blockRaycast = value; } }
    public GameObject pauseMenu;
    public GameObject coinsContainer;
    public GameObject DeafeatedScreen;
    public GameObject CatapultLock;
    public GameObject ROALock;

    /// <summary>
    /// Level time of the last accepted tap that hit a collider, used for the 0.3 second debounce.
    /// </summary>
    float lastClickTime;
    /// <summary>
    /// Handles a new touch. It raycasts from targetCamera and runs the action named by the hit
    /// collider's GameObject. It returns true when a collider was hit and the tap was not filtered
    /// out, and false on a miss, debounce, block or duck/GetUp cooldown.
    /// </summary>
    bool buttonClicksUP(Vector3 touchPos, int touchCnt)
    {
        ray = this.targetCamera.ScreenPointToRay(touchPos);
        if (Physics.Raycast(ray.origin, ray.direction, out hit))
        {
            // Debounce applies only while time runs. Time.timeSinceLevelLoad is scaled time and
            // does not advance at timeScale 0, so paused menus skip the check. Example: taps at
            // 4.10 and 4.25 seconds, the second is dropped.
            if (Time.timeScale != 0) if (Time.timeSinceLevelLoad - lastClickTime < 0.3f) return false;
            lastClickTime = Time.timeSinceLevelLoad;

            string clickedObjectName = hit.collider.name;
            clickedObject = hit.collider.gameObject;
            if (clickedObject.GetComponent<Renderer>() != null)
            {
                clickedMat = clickedObject.GetComponent<Renderer>().material;
            }



            int amount = 0;
            // The check comes after the debounce stamp and material capture, so a blocked tap
            // still updates lastClickTime and clickedMat.
            if (blockRaycast) return false;
            // Actions are matched on exact collider GameObject names, so renaming an object in the
            // scene silently disconnects it from its action.
            switch (clickedObjectName)
            {

                case "pause":

                // Same pause sequence as Escape and OnApplicationPause. GameStateManager, the
                // pause menu, timeScale 0 and the UI swap are applied together.
                if (GameObject.FindGameObjectWithTag("Player").GetComponent<KCDNController>().GetState() != KCDNController.CharacterState.Victory  && GameObject.FindGameObjectWithTag("Player").GetComponent<KCDNController>().GetState() != KCDNController.CharacterState.Defeated)
				{
						m_ActiveInGameScreen = CurrentScreen.eCS_PauseMenu;
						GameStateManager.GetInstance().PauseGame(0);
						pauseMenu.SetActive(true);

						Time.timeScale = 0f;

						inGameUI.SetActive(false);
						coinsContainer.SetActive(true);
					}

                    break;


                case "resume":
                    m_ActiveInGameScreen = CurrentScreen.eCS_InGame;
                    GameStateManager.GetInstance().ResumeGame();
                    coinsContainer.SetActive(false);
                    pauseMenu.SetActive(false);
                    inGameUI.SetActive(true);

                    Time.timeScale = 1;

                    // After resuming, the HUD object is asked to check the arrow type again
                    // through SendMessage.
                    CheckArrowType();

                    break;


                case "restartGame":
                    Debug.Log("restart");
                    
                    m_ActiveInGameScreen = CurrentScreen.eCS_InGame;
                    coinsContainer.SetActive(false);
                    pauseMenu.SetActive(false);
                    inGameUI.SetActive(true);
                    
                    Time.timeScale = 1;
                    
                    
                    // The scene to reload is stored in loadingControl before switching to the
                    // scene named "loading".
                    loadingControl.levelToLoadName = Application.loadedLevelName;


                    Application.LoadLevel("loading");
                    
                    break;

                case "weapons":
                    
                    Debug.Log("weapons");
                    
                    
                    m_ActiveInGameScreen = CurrentScreen.eCS_ArmoryWeapons;



                    // Fades the store buttons by what the player can currently afford and
                    // refreshes their count labels before the armory opens.
                    startUnfitBuy();
                    
                    pauseMenu.SetActive(false);
                    
                    // Start is re-run through updateCoins so the HUD labels and settings buttons
                    // match the stored values.
                    updateCoins();
                    
                    weaponContainer.SetActive(true);
                    coinsContainer.SetActive(true);
                    
                    break;
                case "options":
                    m_ActiveInGameScreen = CurrentScreen.eCS_Settings;
                    coinsContainer.SetActive(false);
                    optionsScreen.SetActive(true);
                    pauseMenu.SetActive(false);
                    break;
                    

                case "Controls":
                    m_ActiveInGameScreen = CurrentScreen.eCS_Controls;
                    optionsScreen.SetActive(false);
                    controlScreen.SetActive(true);
                    coinsContainer.SetActive(false);
                    break;
                case "Back_Control_Options":
                    m_ActiveInGameScreen = CurrentScreen.eCS_Settings;
                    optionsScreen.SetActive(true);
                    controlScreen.SetActive(false);
                    coinsContainer.SetActive(false);

                    break;

                case "CoinsIcon":
                    GoToInAppStore();
                    break;

                case "backtoPause":
                    m_ActiveInGameScreen = CurrentScreen.eCS_PauseMenu;
                    Debug.Log("backTopauseClicked");
                    // Start refreshes the labels before the pause menu returns. The confirmation
                    // popup is closed as well so it cannot stay open behind the menu.
                    Start();

                    pauseMenu.SetActive(true);
                    weaponContainer.SetActive(false);
                    storeConfirmationPopup.SetActive(false);
                    coinsContainer.SetActive(true);





                    optionsScreen.SetActive(false);

                    break;

                case "GameMode":

                    // ShootingType 0 is shown as SWIPE with gameModeTextures[0], and 1 as TAP with
                    // gameModeTextures[1]; each tap flips between the two.
                    if (PlayerPrefs.GetInt("ShootingType") == 0)
                    {
                        clickedObject.GetComponent<Renderer>().material.mainTexture = gameModeTextures[1];
                        clickedObject.transform.Find("Text").GetComponent<TextMesh>().text = "TAP";
                        PlayerPrefs.SetInt("ShootingType", 1);
                    }
                    else
                    {
                        clickedObject.GetComponent<Renderer>().material.mainTexture = gameModeTextures[0];
                        clickedObject.transform.Find("Text").GetComponent<TextMesh>().text = "SWIPE";
                        PlayerPrefs.SetInt("ShootingType", 0);
                    }
                    // The stored integer is cast straight to KCDNCameraController.ShootingType, so
                    // that enum's values must line up with 0 and 1 as used here.
                    _player.GetComponent<KCDNCameraController>().shootingType = (KCDNCameraController.ShootingType) PlayerPrefs.GetInt("ShootingType");

                    break;


                case "Muzik":
                    // The texture decides the toggle: musicTex[0] matches a stored 0 and
                    // musicTex[1] a stored 1. If the material shows neither texture, the tap
                    // changes nothing. Sound below works the same way.
                    if (clickedObject.GetComponent<Renderer>().material.mainTexture == musicTex[0])
                    {
                        clickedObject.GetComponent<Renderer>().material.mainTexture = musicTex[1];
                        PlayerPrefs.SetInt("music", 1);
                    }
                    else if (clickedObject.GetComponent<Renderer>().material.mainTexture == musicTex[1])
                    {
                        clickedObject.GetComponent<Renderer>().material.mainTexture = musicTex[0];
                        PlayerPrefs.SetInt("music", 0);
                    }
                    break;


                case "Sound":
                    if (clickedObject.GetComponent<Renderer>().material.mainTexture == soundTex[0])
                    {
                        clickedObject.GetComponent<Renderer>().material.mainTexture = soundTex[1];
                        PlayerPrefs.SetInt("sound", 1);
                    }
                    else if (clickedObject.GetComponent<Renderer>().material.mainTexture == soundTex[1])
                    {
                        clickedObject.GetComponent<Renderer>().material.mainTexture = soundTex[0];
                        PlayerPrefs.SetInt("sound", 0);
                    }
                    break;







                case "backToGame":
                    Debug.Log("back to game");


                    // Same two return paths as leaving the store with Escape: back to the armory
                    // if goToWeapons is set, otherwise back to the pause menu.
                    if (goToWeapons)
                    {
                        m_ActiveInGameScreen = CurrentScreen.eCS_ArmoryWeapons;
                        inAppObject.SetActive(false);
                        weaponContainer.SetActive(true);
                        
                        goToWeapons = false;

                        
                    }
                    else
                    {
                        m_ActiveInGameScreen = CurrentScreen.eCS_PauseMenu;
                        inAppObject.SetActive(false);
                        pauseMenu.SetActive(true);
                        coinsContainer.SetActive(true);
                        
                    }
                    break;
                case "quit":
                    m_ActiveInGameScreen = CurrentScreen.eCS_QuitGame;
                    coinsContainer.SetActive(false);
                    pauseMenu.SetActive(false);
                    forfiet.SetActive(true);



                    break;
                case "no":
                    m_ActiveInGameScreen = CurrentScreen.eCS_PauseMenu;
                    coinsContainer.SetActive(true);
                    pauseMenu.SetActive(true);
                    forfiet.SetActive(false);

                    break;
                case "yes":
                    
                    Debug.Log("yes");




                    // Time is restarted and the player's PlayerGratification is turned off before
                    // leaving for the main menu through the loading scene.
                    m_ActiveInGameScreen = CurrentScreen.eCS_InGame;
                    
                    Time.timeScale = 1;
                    
                    GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerGratification>().enabled = false;
                    
                    loadingControl.levelToLoadName = "MainMenu";
                    
                    Application.LoadLevel("loading");
                    break;
                case "quitToMM":
                    
                    Time.timeScale = 1;
                    DeafeatedScreen.SetActive(false);
                    
                    GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerGratification>().enabled = false;
                    
                    loadingControl.levelToLoadName = "MainMenu";
                    
                    Application.LoadLevel("loading");
                    
                    break;
                case "Retry":
                    // Health is set to 200 before reloading the current level through the loading
                    // scene. healthControl.health is a static value, so it is still set when the
                    // scene reloads.
                    healthControl.health = 200f;
                    Time.timeScale = 1;
                    DeafeatedScreen.SetActive(false);
                    loadingControl.levelToLoadName = Application.loadedLevelName;
                    
                    Application.LoadLevel("loading");
                    break;


                case "sound":
                    // Toggles the stored setting without changing any texture. A missing "sound"
                    // key reads as 1, so the first tap stores 0.
                    if (PlayerPrefs.GetInt("sound", 1) == 1)
                    {
                        PlayerPrefs.SetInt("sound", 0);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("sound", 1);
                    }
                    break;
                case "music":
                    // A missing "music" key reads as 0 here, so the first tap stores 1.
                    if (PlayerPrefs.GetInt("music") == 1)
                    {
                        PlayerPrefs.SetInt("music", 0);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("music", 1);
                    }
                    break;

                case "catapultButtonHUD":
                    CatapultHUDButtonHandler();
                    break;
                case "healthpotionButtonHUD":
                    amount = PlayerPrefs.GetInt(healthpotionButtonTextMeshHUD.name);
                    // A "+" label opens the store. The label is compared rather than the stored
                    // count, so a label and count that disagree follow the label.
                    if (healthpotionButtonTextMeshHUD.text == "+") { openInApp(); }
                    else
                    {
                        if (amount > 0)
                        {
                            // A potion is spent only when health is below 100; at full health the
                            // tap uses nothing and only refreshes the label.
                            if (healthControl.health < 100)
                            {
                                GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().UsedHealthPotion();


                                // Heals 25 and caps at 100. For example, 90 becomes 115 and is
                                // clamped to 100, costing one potion.
                                healthControl.health += 25;
                                if (healthControl.health > 100)
                                {
                                    healthControl.health = 100;
                                }
                                amount--;
                                PlayerPrefs.SetInt(healthpotionButtonTextMeshHUD.name, amount);

                                MeldeLia.PrivadorAnalytics.GetInstance().LogEvent("Health_Potion_utilized_count_Total");
                                MeldeLia.PrivadorAnalytics.GetInstance().LogEvent("Health_Potion_utilized_count_in_" + Application.loadedLevelName);


                            }
                            // After a potion is used, a count of 0 switches the label to "+", so
                            // the next tap opens the store.
                            if (amount <= 0)
                            {
                                healthpotionButtonTextMeshHUD.text = "+";
                            }
                            else
                            {
                                healthpotionButtonTextMeshHUD.text = string.Empty + amount;
                            }
                        }
                        else
                        {
                            healthpotionButtonTextMeshHUD.text = "+";
                        }
                    }
                    break;
                case "reginoffireButtonHUD":
                    ReginOfFireHUDButtonHandler();
                    break;
                case "swap":
                    SwapArrow();
                    break;

                case "ShootCatapult":
                    // The catapult shot is fired the same way as a normal shot, with no count
                    // check and no change to the cover buttons.
                    _player.SendMessage("FireShootLaunch");

                    break;
                case "ShootNormal":
                    _player.SendMessage("FireShootLaunch");

                    // Firing puts the cover buttons in the standing layout, the same as after
                    // GetUp.
                    crounch[0].SetActive(true);
                    crounch[1].SetActive(false);

                    iTween.PunchScale(clickedObject, new Vector3(0.77f, 0.77f, 0.77f), 0.3f);

                    break;
                case "ShootExpTip":
                    // The shot is fired only if the stored explosive count is above zero;
                    // otherwise the store opens and the label is punched. The count is not
                    // decremented here. SendMessage runs synchronously, so the label re-read
                    // afterwards shows any change FireShootLaunch made. The split and rapid fire
                    // cases below follow the same pattern.
                    amount = PlayerPrefs.GetInt(explosiveTipButtonTextMesh.name);
                    if (amount > 0)
                    {
                        _player.SendMessage("FireShootLaunch");




                        MeldeLia.PrivadorAnalytics.GetInstance().LogEvent("Explosive_Arrows_utilized_count");

                    }
                    else
                    {
                        openInApp();
                        iTween.PunchScale(explosiveTipButtonTextMeshHUD.gameObject, new Vector3(0.2f, 0.2f, 0), 0.6f);
                        Debug.Log("Punching expl ");
                    }
                    explosiveTipButtonTextMeshHUD.text = string.Empty + PlayerPrefs.GetInt(explosiveTipButtonTextMesh.name);

                    crounch[0].SetActive(true);
                    crounch[1].SetActive(false);

                    break;
                case "ShootTriple":
                    amount = PlayerPrefs.GetInt(splitShotButtonTextMesh.name);
                    if (amount > 0)
                    {
                        _player.SendMessage("FireShootLaunch");

                        if (MeldeLia.PrivadorAnalytics.GetInstance() != null)
                        {
                            MeldeLia.PrivadorAnalytics.GetInstance().LogEvent("Split_Arrows_utilized_count");
                        }
                    }
                    else
                    {
                        openInApp();

                        iTween.PunchScale(splitShotButtonTextMeshHUD.gameObject, new Vector3(0.2f, 0.2f, 0), 0.6f);
                    }
                    splitShotButtonTextMeshHUD.text = string.Empty + PlayerPrefs.GetInt(splitShotButtonTextMesh.name);
                    crounch[0].SetActive(true);
                    crounch[1].SetActive(false);

                    break;
                case "ShootrapidFire":
                    amount = PlayerPrefs.GetInt(rapidFireButtonTextMesh.name);
                    if (amount > 0)
                    {
                        _player.SendMessage("FireShootLaunch");


                        MeldeLia.PrivadorAnalytics.GetInstance().LogEvent("Rapid_Fire_Arrows_utilized_count");
                    }
                    else
                    {
                        openInApp();
                        iTween.PunchScale(rapidFireButtonTextMeshHUD.gameObject, new Vector3(0.2f, 0.2f, 0), 0.6f);
                    }
                    rapidFireButtonTextMeshHUD.text = string.Empty + PlayerPrefs.GetInt(rapidFireButtonTextMesh.name);
                    crounch[0].SetActive(true);
                    crounch[1].SetActive(false);
                    break;




                case "right":
                    iTween.PunchScale(clickedObject, new Vector3(1, 1, 1), 1f);
                    _player.SendMessage("ChangePlayerState", KCDNController.CharacterState.RunRight);
                    break;
                case "left":
                    _player.SendMessage("ChangePlayerState", KCDNController.CharacterState.RunLeft);
                    iTween.PunchScale(clickedObject, new Vector3(1, 1, 1), 1f);
                    break;


                case "duck":
                    // Duck and GetUp share a two-second cooldown on scaled time. For example, a
                    // duck at t=10.0 blocks GetUp at 11.5, and GetUp is accepted again at 12.0.
                    if (Time.time - getupAndDuckButtonClickedTime < getupAndDuckDelay)
                    {
                        return false;
                    }
                    getupAndDuckButtonClickedTime = Time.time;
                    crounch[1].SetActive(true);
                    crounch[0].SetActive(false);
                    _player.SendMessage("ChangePlayerState", KCDNController.CharacterState.Crouch);
                    break;

                case "GetUp":

                    if (Time.time - getupAndDuckButtonClickedTime < getupAndDuckDelay)
                    {
                        return false;
                    }
                    getupAndDuckButtonClickedTime = Time.time;
                    crounch[0].SetActive(true);
                    crounch[1].SetActive(false);

                    _player.SendMessage("ChangePlayerState", KCDNController.CharacterState.GetUp);
                    break;
                case "zoom":

                    bool overrideState = false;

                    // Zoom is toggled only while the player is in Aim, Crouch or GetUp; in every
                    // other state the tap is ignored.
                    if (_player.GetComponent<KCDNController>().GetState() == KCDNController.CharacterState.Aim) overrideState = true;
                    if (_player.GetComponent<KCDNController>().GetState() == KCDNController.CharacterState.Crouch) overrideState = true;
                    if (_player.GetComponent<KCDNController>().GetState() == KCDNController.CharacterState.GetUp) overrideState = true;

                    if(overrideState)
                     _player.SendMessage("ChangeZoomMode");

                    break;
                case "catapultButton":
                    // Arguments are the scene button, its normal texture, its coin price and the
                    // store label whose name is the count key. The price here is the value checked
                    // against TotalCoins.
                    arrowPowerUpAction(catapultButton, catapultButtonTex[0], 700, catapultButtonTextMesh);
                    break;
                case "explosiveTipButton":
                    arrowPowerUpAction(explosiveTipButton, explosiveTipButtonTex[0], 150, explosiveTipButtonTextMesh);

                    break;
                case "healthpotionButton":
                    arrowPowerUpAction(healthpotionButton, healthpotionButtonTex[0], 150, healthpotionButtonTextMesh);
                    break;
                case "rapidFireButton":
                    arrowPowerUpAction(rapidFireButton, rapidFireButtonTex[0], 100, rapidFireButtonTextMesh);
                    break;
                case "reginoffireButton":
                    arrowPowerUpAction(reginoffireButton, reginoffireButtonTex[0], 500, reginoffireButtonTextMesh);
                    break;
                case "splitShotButton":
                    arrowPowerUpAction(splitShotButton, splitShotButtonTex[0], 200, splitShotButtonTextMesh);
                    break;
                // Closing the popup before opening the store means Escape from the store does not
                // land on a leftover popup.
                case "storeConfrYes":
                    storeConfirmationPopup.SetActive(false);
                    GoToInAppStore();
                    break;
                case "storeConfrNo":
                    storeConfirmationPopup.SetActive(false);
                    break;
            }

            // Every collider hit that passes the filters above returns true, even when its name
            // matches no case.
            return true;
        }
        else
        {
            // A touch that hits no collider is handed to the player as swipe input, identified by
            // its touch index.
            _player.SendMessage("SetSwipeInputNum", touchCnt);
        }

        return false;
    }
    /// <summary>
    /// Hides all shoot buttons and shows the one at arrowId, then advances arrowId. Starting from
    /// 1, successive swaps show buttons 1, 2, 3 and 0. The HUD object is then told to swap as well.
    /// </summary>
    public void SwapArrow()
    {
        // A zero delay still runs through Invoke, so the status text clears from the Invoke queue
        // rather than inside this call.
        Invoke("resetStatusText", 0f);
        foreach (GameObject bt in shootButtons)
        {
            bt.SetActive(false);
        }

        shootButtons[arrowId].SetActive(true);

        arrowId++;
        if (arrowId > 3)
        {
            arrowId = 0;
        }
        hud.SendMessage("swap");

        // clickedObject is the swap button hit by the current tap, so calling SwapArrow from
        // outside a tap rotates whichever object was last hit.
        iTween.RotateAdd(clickedObject, new Vector3(0, 0, -180), 0.8f);
    }
    /// <summary>
    /// Uses one stored reginoffire support item. It forces the regular arrow back on, puts the
    /// player in SupportRainofArrows and decrements the count stored under the HUD label's name.
    /// </summary>
    public void ReginOfFireHUDButtonHandler()
    {
        int amount = PlayerPrefs.GetInt(reginoffireButtonTextMeshHUD.name);
        // As with the potion, a "+" label opens the store regardless of the stored count.
        if (reginoffireButtonTextMeshHUD.text == "+") { openInApp(); }
        else
        {
            if (amount > 0)
            {
                if (MeldeLia.PrivadorAnalytics.GetInstance() != null)
                {
                    MeldeLia.PrivadorAnalytics.GetInstance().LogEvent("regin_of_Arrows_support_count");

                }
                foreach (GameObject bt in shootButtons)
                {
                    bt.SetActive(false);
                }

                // Resetting to 1 with index 0 shown matches ResetShootBtnToRegularArrow, so the
                // next swap moves on to button 1.
                arrowId = 1;

                shootButtons[0].SetActive(true);
                // The HUD object is told to reset to the regular arrow so its arrow state matches
                // the visible shoot button.
                hud.SendMessage("ResetToRegularArrow");
                _player.SendMessage("ChangePlayerState", KCDNController.CharacterState.SupportRainofArrows);
                amount--;
                PlayerPrefs.SetInt(reginoffireButtonTextMeshHUD.name, amount);
                if (amount <= 0)
                {
                    reginoffireButtonTextMeshHUD.text = "+";
                }
                else
                {
                    reginoffireButtonTextMeshHUD.text = string.Empty + amount;
                }


            }
            else
            {
                reginoffireButtonTextMeshHUD.text = "+";
            }
        }
    }

    /// <summary>
    /// Uses one stored catapult support item. If the label is not "+" but the stored count is 0,
    /// nothing happens and Update restores the "+" on the next frame.
    /// </summary>
    public void CatapultHUDButtonHandler()
    {
        if (catapultButtonTextMeshHUD.text == "+") { openInApp(); }
        else
        {
            if (PlayerPrefs.GetInt(catapultButtonTextMeshHUD.name) > 0)
            {
                Debug.LogWarning("CHECK!@!@!@!@!@!@!@!@!@");


                // The CatapultText child is optional; it is looked up directly under uiContainer
                // and is only shown if it exists.
                Transform aTran = uiContainer.transform.Find("CatapultText");
                if (aTran != null)
                    aTran.gameObject.SetActive(true);


                // The count is decremented before the player's state changes, so the label already
                // shows the new amount when SupportCatapult starts.
                int amount = PlayerPrefs.GetInt(catapultButtonTextMeshHUD.name);
                amount--;
                PlayerPrefs.SetInt(catapultButtonTextMeshHUD.name, amount);
                if (amount <= 0)
                {
                    catapultButtonTextMeshHUD.text = "+";
                }
                else
                {
                    catapultButtonTextMeshHUD.text = string.Empty + amount;
                }
                _player.SendMessage("ChangePlayerState", KCDNController.CharacterState.SupportCatapult);

                if (MeldeLia.PrivadorAnalytics.GetInstance())
                {
                    MeldeLia.PrivadorAnalytics.GetInstance().LogEvent("catapult_support_count");
                }
            }
        }
    }

    /// <summary>
    /// Opens the in-app store. If the pause menu is hidden the store was reached from the armory,
    /// so the weapons screen is hidden and goToWeapons is set to come back to it; otherwise the
    /// pause menu is hidden.
    /// </summary>
    private void GoToInAppStore(){
        
        m_ActiveInGameScreen = CurrentScreen.eCS_InApp;
        if (!pauseMenu.activeSelf)
        {
            
            weaponContainer.SetActive(false);
            inAppObject.SetActive(true);
            
            goToWeapons = true;
        }
        else
        {
            pauseMenu.SetActive(false);
            
            inAppObject.SetActive(true);
        }
        
    }
    /// <summary>
    /// Forwards to the HUD object through SendMessage, so that object must have a CheckArrowType
    /// method.
    /// </summary>
    private void CheckArrowType()
    {
        hud.SendMessage("CheckArrowType");
    }
    /// <summary>
    /// Shows the regular shoot button and tells the HUD object to switch its arrow state to match.
    /// </summary>
    public void SwapToRegularArrow()
    {
        ResetShootBtnToRegularArrow();
        hud.SendMessage("ResetToRegularArrow");
    }
    /// <summary>
    /// Leaves only shoot button 0 visible and sets arrowId to 1, so the next SwapArrow shows button
    /// 1.
    /// </summary>
    private void ResetShootBtnToRegularArrow()
    {
        foreach (GameObject bt in shootButtons)
        {
            bt.SetActive(false);
        }
        arrowId = 1;
        shootButtons[0].SetActive(true);
    }
    /// <summary>
    /// Restores the standing cover-button layout: crounch[0] shown, crounch[1] hidden.
    /// </summary>
    private void ResetCoverBtnAfterROA()
    {
        crounch[0].SetActive(true);
        crounch[1].SetActive(false);
    }

    /// <summary>
    /// Applies a highlight texture to the touched store button after resetting all six to normal. A
    /// button already showing the buy texture keeps it, so an armed purchase is not lost.
    /// </summary>
    void onHover(Texture tex)
    {
        // Comparing references against buyButton[0] is what tells an armed button apart from an
        // idle one.
        if (clickedMat.mainTexture == buyButton[0])
        {
            clickedMat.mainTexture = buyButton[0];
        }
        else
        {
            resetTextures();
            clickedMat.mainTexture = tex;
        }

    }

    /// <summary>
    /// Puts the normal (index 0) texture back on all six store buttons, which also disarms any
    /// pending purchase.
    /// </summary>
    void resetTextures()
    {
        catapultButton.GetComponent<Renderer>().material.mainTexture = catapultButtonTex[0];
        explosiveTipButton.GetComponent<Renderer>().material.mainTexture = explosiveTipButtonTex[0];
        healthpotionButton.GetComponent<Renderer>().material.mainTexture = healthpotionButtonTex[0];
        rapidFireButton.GetComponent<Renderer>().material.mainTexture = rapidFireButtonTex[0];
        reginoffireButton.GetComponent<Renderer>().material.mainTexture = reginoffireButtonTex[0];
        splitShotButton.GetComponent<Renderer>().material.mainTexture = splitShotButtonTex[0];
    }

    /// <summary>
    /// Opens the armory weapons screen directly from gameplay and stops time. It does not call
    /// GameStateManager.PauseGame or show the pause menu, and Escape from here goes to the pause
    /// menu.
    /// </summary>
    void openInApp()
    {



        m_ActiveInGameScreen = CurrentScreen.eCS_ArmoryWeapons;


       Time.timeScale = 0;


        coinsContainer.SetActive(true);
        inGameUI.SetActive(false);




        weaponContainer.SetActive(true);
        coinsContainer.SetActive(true);
    }



    void OnGUI()
    {
    }

    /// <summary>
    /// Target of the onComplete scale tweens. It holds the last button bought, or coinIcon after a
    /// purchase the player could not afford.
    /// </summary>
    static GameObject tempButton;

    /// <summary>
    /// Tweens tempButton to a fixed scale. ignoretimescale lets the tween run while the game is
    /// paused at timeScale 0.
    /// </summary>
    void onComplete1()
    {
        iTween.ScaleTo(tempButton, iTween.Hash("scale", new Vector3(5.465599f, 5.465599f, 0), "time", 0.3f, "ignoretimescale", true));
    }

    void onComplete2()
    {
        iTween.ScaleTo(tempButton, iTween.Hash("scale", new Vector3(4f, 4f, 0), "time", 0.3f, "ignoretimescale", true));
    }

    /// <summary>
    /// Store purchase with two taps. If the player has too few coins, the no-coins indicator and
    /// the store popup are shown. Otherwise the first tap arms the button by giving it the buy
    /// texture, and a second tap on an armed button buys one item, provided fewer than 99 are
    /// owned.
    /// </summary>
    void arrowPowerUpAction(GameObject button, Texture buttonTex, int price, TextMesh countText)
    {
        // Example: with 100 coins and a price of 150, the button returns to its normal texture,
        // the indicator runs for 5.0 and the confirmation popup opens.
        if (PlayerPrefs.GetInt("TotalCoins") < price)
        {
            clickedMat.mainTexture = buttonTex;
            _NoCoinsCntTimer = 0.3f;
            _NoCoinsMsgTimer = 5.0f;
            storeConfirmationPopup.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("TotalCoins") >= price && clickedMat.mainTexture == buyButton[0] && PlayerPrefs.GetInt(countText.name) < 99)
        {
            // The count is keyed by the label's name, so this increment is what the store and HUD
            // labels show next frame. For example, owning 2 and buying makes 3.
            int amount = PlayerPrefs.GetInt(countText.name);
            PlayerPrefs.SetInt(countText.name, amount + 1);

            if (MeldeLia.PrivadorAnalytics.GetInstance() != null)
            {
                MeldeLia.PrivadorAnalytics.GetInstance().LogEvent(countText.name + "_purchased_Count");
            }


            // Coins are deducted after the count rises; the clamp below keeps the total from being
            // stored as negative.
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - price);
            coinsText.text = string.Empty + PlayerPrefs.GetInt("TotalCoins");
            if (PlayerPrefs.GetInt("TotalCoins") < 0)
            {
                PlayerPrefs.SetInt("TotalCoins", 0);
                coinsText.text = "0";
            }
            // The bought button is pulsed to 26 and back to 25 with ignoretimescale, so the pulse
            // runs even while the menu has time stopped.
            tempButton = button;
            iTween.FadeTo(button, 1f, 0.3f);
            iTween.ScaleTo(button, iTween.Hash("scale", new Vector3(26f, 26f, 0.0001f), "time", 0.3f, "ignoretimescale", true));
            iTween.ScaleTo(button, iTween.Hash("scale", new Vector3(25f, 25f, 0.0001f), "time", 0.3f, "delay", 0.3f, "ignoretimescale", true));
            // Cancelling first restarts the 2.3 second countdown on each purchase. Invoke runs on
            // scaled time, so while timeScale is 0 the textures stay as they are until play
            // resumes.
            CancelInvoke("resetTextures");
            Invoke("resetTextures", 2.3f);

            _NoCoinsMsgTimer = 0.0f;
        }
        else
        {
            // Reached when the button was not yet armed, or when 99 are already owned; the tap
            // only arms or re-arms the button.
            _NoCoinsMsgTimer = 0.0f;
            clickedMat.mainTexture = buyButton[0];
        }

        // Checked after any deduction, so a purchase that leaves the total below this price also
        // points tempButton at coinIcon.
        if (PlayerPrefs.GetInt("TotalCoins") < price)
        {
            tempButton = coinIcon;
        }

        // Shows the raw stored number; Update turns a 0 into "+" on the next frame.
        countText.text = string.Empty + PlayerPrefs.GetInt(countText.name);
    }
    /// <summary>
    /// Coin icon that becomes the tween target when the player cannot afford the item.
    /// </summary>
    public GameObject coinIcon;
    public void StoreOnYesCallback()
    {
    }
    public void StoreNoCallback()
    {
    }

    /// <summary>
    /// Prepares the armory. It fades every store button to full opacity, dims those the coin total
    /// is below their threshold to half, and writes the raw stored counts into the store labels.
    /// </summary>
    public void startUnfitBuy()
    {
        int coins = PlayerPrefs.GetInt("TotalCoins");

        iTween.FadeTo(catapultButton, 1, 1);
        iTween.FadeTo(explosiveTipButton, 1, 1);
        iTween.FadeTo(splitShotButton, 1, 1);
        iTween.FadeTo(rapidFireButton, 1, 1);
        iTween.FadeTo(healthpotionButton, 1, 1);
        iTween.FadeTo(reginoffireButton, 1, 1);
        // Thresholds are checked independently. For example, with 400 coins the catapult, split
        // shot and health potion buttons dim, while the explosive, rapid fire and reginoffire
        // buttons stay full.
        if (coins < 700)
        {
            iTween.FadeTo(catapultButton, .5f, 1);
        }
        if (coins < 350)
        {
            iTween.FadeTo(explosiveTipButton, .5f, 1);
        }
        if (coins < 500)
        {
            iTween.FadeTo(splitShotButton, .5f, 1);
        }
        if (coins < 250)
        {
            iTween.FadeTo(rapidFireButton, .5f, 1);
        }
        if (coins < 500)
        {
            iTween.FadeTo(healthpotionButton, .5f, 1);
        }
        if (coins < 300)
        {
            iTween.FadeTo(reginoffireButton, .5f, 1);
        }


        // The catapult count is read from the literal key "catapultCount", while the others use
        // their label names as keys.
        catapultButtonTextMesh.text = string.Empty + PlayerPrefs.GetInt("catapultCount");
        explosiveTipButtonTextMesh.text = string.Empty + PlayerPrefs.GetInt(explosiveTipButtonTextMesh.name);
        reginoffireButtonTextMesh.text = string.Empty + PlayerPrefs.GetInt(reginoffireButtonTextMesh.name);
        splitShotButtonTextMesh.text = string.Empty + PlayerPrefs.GetInt(splitShotButtonTextMesh.name);
        rapidFireButtonTextMesh.text = string.Empty + PlayerPrefs.GetInt(rapidFireButtonTextMesh.name);
        healthpotionButtonTextMesh.text = string.Empty + PlayerPrefs.GetInt(healthpotionButtonTextMesh.name);
    }

    /// <summary>
    /// Syncs the settings buttons with stored preferences. It runs from Start, so every path that
    /// re-runs Start also refreshes these buttons.
    /// </summary>
    private void CheckSoundAndMusicButtons()
    {

        GameObject soundBtn = GlobalHelper.FindChildGameObject(uiContainer.transform, "Sound", true);
        // A missing sound or music key reads as 1 here, so the index 1 texture shows by default,
        // matching the toggle's mapping of 1 to index 1.
        soundBtn.GetComponent<Renderer>().material.mainTexture = (PlayerPrefs.GetInt("sound", 1) == 0) ? soundTex[0] : soundTex[1];


        GameObject musicBtn = GlobalHelper.FindChildGameObject(uiContainer.transform, "Muzik", true);
        musicBtn.GetComponent<Renderer>().material.mainTexture = (PlayerPrefs.GetInt("music", 1) == 0) ? musicTex[0] : musicTex[1];




        GameObject gameMode = GlobalHelper.FindChildGameObject(uiContainer.transform, "GameMode", true);

        // A missing ShootingType reads as 0, so the button defaults to gameModeTextures[0] and the
        // text SWIPE.
        int type = PlayerPrefs.GetInt("ShootingType");
        gameMode.GetComponent<Renderer>().material.mainTexture = type == 0 ? gameModeTextures[0] : gameModeTextures[1];
        // This label is found by a fixed path under uiContainer. If the
        // optionsScreen/GameMode/Text hierarchy changes, Find returns null and reading its
        // TextMesh throws.
        TextMesh textG = uiContainer.transform.Find("optionsScreen/GameMode/Text").GetComponent<TextMesh>();
        if (type == 0)
        {
            textG.text = "SWIPE";
        }
        else
        {
            textG.text = "TAP";
        }
    }
}
