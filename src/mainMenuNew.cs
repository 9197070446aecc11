/*
 * Runs the main menu scene: each frame, Update reads the Escape key and mouse or touch raycasts
 * against named 3D colliders, and moves between menu screens by writing the static m_ActiveScreen
 * and tweening named scene objects with iTween. A press only swaps a button to its highlight
 * texture; the action fires on release, after every highlight has been reset, and is chosen by
 * matching the hit collider's name. Level tiles need two taps: the first makes a tile active and
 * hides its stat details, the second stores levelId and loads the scene through lateLoad. Coins,
 * music, sound and unlock flags live in PlayerPrefs. The currentMenuSelectedOption and
 * PrevMenuSelectedOption pair tells MoveStoreButton when to move, show or hide the armoury button.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using Vector3 = UnityEngine.Vector3;
using MeldeLia;


/// <summary>
/// Awake stores the component in the static _instance, so Instance returns whichever copy woke
/// last. Most screen changes find objects by name with GameObject.Find, so renaming
/// buttonContainer, mapScaler, mapMover, TotalCoinsIcon, OptionsContainer or Title in the scene
/// breaks them.
/// </summary>
public class mainMenuNew : MonoBehaviour
{
	/// <summary>
	/// Root searched for the child "RewardsPanel", which the REWARDS tap shows and
	/// RewardScreenBackButton hides.
	/// </summary>
	public Transform canvas;
	/// <summary>
	/// OnEnable reads this flag. When it is true, one interstitial is shown and the flag is
	/// cleared, so the ad plays once for each time the flag is set.
	/// </summary>
	public static bool isCommmmingBackto_MainMenu = false;
	public static int Version = 1;

	/// <summary>
	/// A fresh copy is instantiated at the origin on every LEADERBOARDS release and given
	/// totalCoins as its coinsObj.
	/// </summary>
	public GameObject LeaderBoardScreenPrefab;
	private GameObject LeaderBoardScreen;

	/// <summary>
	/// Shown when achievements open. Hidden when the coin icon is tapped, and on back when the
	/// options container is not at full scale.
	/// </summary>
	public GameObject achieveBackButton;
	/// <summary>
	/// Read by MoveStoreButton. Campaign sends the armoury button away, CampaignBack brings it
	/// back, FadeOut hides it, FadeIn shows it, and None does nothing.
	/// </summary>
	enum SelectedOption
	{
		Campaign,
		CampaignBack,
		FadeOut,
		FadeIn,
		None
	}



	/// <summary>
	/// MoveStoreButton acts only when this differs from PrevMenuSelectedOption, then copies it
	/// over. Each change therefore starts its tween or visibility switch once, not every frame.
	/// </summary>
	SelectedOption currentMenuSelectedOption = SelectedOption.None;
	SelectedOption PrevMenuSelectedOption = SelectedOption.None;


	/// <summary>
	/// Shared by the press, hover and release stages of Update. OnClick also reads hit, so it sees
	/// whatever the last raycast struck.
	/// </summary>
	Ray ray;
	RaycastHit hit;
	/// <summary>
	/// Casts the input ray. Its x position of 10000 is the marker that showLevelSelection, the
	/// Escape achievements case and the backButton branch use to tell whether the level view is
	/// showing.
	/// </summary>
	public Camera targetCamera;
	/// <summary>
	/// Shows PlayerPrefs TotalCoins. It is refreshed in Start, on an O key release or a touch with
	/// three or more fingers, and after a rewarded video.
	/// </summary>
	public TextMesh coinText;
	public GameObject achiveCreator;
	/// <summary>
	/// Static screen state. Escape and the back buttons switch on it to choose which transition to
	/// undo. Start sets it to the main menu whenever this scene begins.
	/// </summary>
	public static CurrentScreen m_ActiveScreen;
	/// <summary>
	/// Index 0 is set on every mouse release.
	/// </summary>
	public Texture[] backTex;
	/// <summary>
	/// musicTex and soundTex use index 0 for off and index 1 for on, matching the 0 and 1 stored in
	/// the music and sound prefs.
	/// </summary>
	public Texture[] musicTex;
	public Texture[] soundTex;
	/// <summary>
	/// Index 0 is shown while the share button is held and index 1 otherwise.
	/// </summary>
	public Texture[] FshareActive;
	/// <summary>
	/// The level1normal and level1active arrays run parallel to level1Render: entry i belongs to
	/// tile i. level2normal and level2active do the same for level2Render.
	/// </summary>
	public Texture[] level1normal;
	public Texture[] level1active;
	public Texture[] level2normal;
	public Texture[] level2active;
	/// <summary>
	/// Index 1 is the pressed look and index 0 the released look.
	/// </summary>
	public Texture[] storeTex;
	public Material backMat;
	/// <summary>
	/// Only the parents' Renderers are used, as the music and sound toggle buttons.
	/// </summary>
	public TextMesh soundText, musicText;
	/// <summary>
	/// totalCoins is handed to each leaderboard instance.
	/// </summary>
	public GameObject backObject, totalCoins;
	public GameObject optionScreen;
	/// <summary>
	/// Scaled to 1 to show the options panel and to 0 to hide it. Its localScale.x equal to 1
	/// decides whether going back keeps the achievements instance.
	/// </summary>
	public GameObject optionContainer;
	public GameObject storeButton;
	/// <summary>
	/// Moved and toggled by MoveStoreButton.
	/// </summary>
	public GameObject m_ArmouryButtonObject;
	/// <summary>
	/// Courtroom tile renderers 0 to 5 follow LevelSelection_Courtroom_Level1 to Level6_A. Palace
	/// tiles 0 to 4 in level2Render follow PalaceGrounds_Level1 to Level5.
	/// </summary>
	public Renderer[] level1Render;
	public Renderer[] level2Render;
	/// <summary>
	/// Highlight slots: 0 CAMPAIGN, 1 SETTINGS, 2 LEADERBOARDS, 3 ControlsButton, 4 CreditsButton,
	/// 5 ACHIEVMENTS, 6 STORE, 7 REWARDS. The array needs at least eight entries.
	/// </summary>
	public Renderer[] menuButtonsRender;
	/// <summary>
	/// Slots: 0 Back_Controls, 1 Back_Credits, 2 and 4 backButton, 3 Back_Settings, and 4 also
	/// achievementbackButton. The array needs at least five entries.
	/// </summary>
	public Renderer[] backButtonsRender;
	/// <summary>
	/// Entries 0 to 5 belong to courtroom tiles and 6 to 10 to palace tiles, reached as id + 6.
	/// Palace tile 4 therefore needs at least eleven entries.
	/// </summary>
	public List<GameObject> LevelStatDetails;
	/// <summary>
	/// Every highlighted renderer is put back to menuButtonNormal on the next mouse release.
	/// </summary>
	public Texture menuButtonActive;
	public Texture menuButtonNormal;
	/// <summary>
	/// Index 1 is used when PrivadorGPGS reports m_isActivated, index 0 otherwise.
	/// </summary>
	public Texture[] gpgs_controllerTex;
	public Texture[] gpgs_achivementTex;
	public Texture[] gpgs_leaderboardTex;
	public GameObject gpgs_controllerObj;
	public GameObject gpgs_achivementObj;
	public GameObject gpgs_leaderboardObj;
	/// <summary>
	/// Raised by back actions. When it reaches 2, the next Update shows an interstitial and sets it
	/// back to 0. For example, Escape out of Settings and then out of Credits gives 1, then 2, then
	/// an ad. OnEnable also clears it.
	/// </summary>
	private int backBtnPressCount = 0;

	private GameObject scrollObject;
	private bool isGameEndInterstitial;

	/// <summary>
	/// Backing field for Instance. It is null until an Awake has run.
	/// </summary>
	private static mainMenuNew _instance;

	// =============================================================
	public static mainMenuNew Instance {
		get {
			return _instance;
		}
	}

	/// <summary>
	/// Awake runs before this object's OnEnable and Start, so Instance is set before other objects'
	/// Start methods run.
	/// </summary>
	private void Awake()
	{
		_instance = this;
	}

	// =============================================================
	private void MoveStoreButton ()
	{
		// Update calls this every frame after Escape handling, so the change test keeps the
		// one-second MoveTo from restarting on every frame.
		if (PrevMenuSelectedOption != currentMenuSelectedOption) {
			switch(currentMenuSelectedOption) {
			case SelectedOption.Campaign:
					// Sends the button over one second to a point near (10000, 10001, 10000),
					// where showLevelSelection puts Camera.main.
					iTween.MoveTo (m_ArmouryButtonObject,  new Vector3 (10013.0f, 9993.6f, 10069.0f), 1.0f);
				break;
					
			case SelectedOption.CampaignBack:
				m_ArmouryButtonObject.SetActive (true);
				// Reactivates the button and snaps it back to its menu spot in 0.1 s.
				iTween.MoveTo (m_ArmouryButtonObject, new Vector3 (24.95434f, -7.570f, 0.0f), 0.1f);
				break;
			
			case SelectedOption.FadeOut:
				// FadeOut hides the button while a level strip is open, and FadeIn shows it again
				// when the strip closes.
				m_ArmouryButtonObject.SetActive (false);
				break;
				
			case SelectedOption.FadeIn:
				m_ArmouryButtonObject.SetActive (true);
				break;
				
			}
		}
		PrevMenuSelectedOption = currentMenuSelectedOption;
	}

	// =============================================================
	private void OnEnable()
	{
		//Calling Interstitial after comming from Level Select Screen
		if (mainMenuNew.isCommmmingBackto_MainMenu)
		{
			// Runs when this component is enabled after the flag has been raised. Clearing the
			// flag keeps later enables from showing another ad.
			PrivadorIntertitial.GetInstance().ShowInterstitial(false);
			mainMenuNew.isCommmmingBackto_MainMenu = false;
		}

		// Back presses counted before the component was disabled do not carry over.
		backBtnPressCount = 0;
	}

	// =============================================================
	private void OnDisable()
	{
		Destroy(scrollObject);

	}

	// =============================================================
	// Use this for initialization
	void Start()
	{
		// Analytics is optional here; the event is skipped when no instance exists.
		if (PrivadorAnalytics.GetInstance() != null)
		{
			PrivadorAnalytics.GetInstance().LogEvent("Game Opened");
		}

		// PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install takes this branch
		// once. Everything is wiped first, then 50 coins are granted and the flag is set. The set
		// must follow DeleteAll, or the wipe would erase it.
		if (PlayerPrefs.GetInt("IsThisRunForTheFirstTime") == 0)
		{
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetInt("TotalCoins", 50);
			PlayerPrefs.SetInt("IsThisRunForTheFirstTime", 1);
		}
		// This may be replaced just below when the palace unlock flag is set.
		m_ActiveScreen = CurrentScreen.eCS_MainMenu;
		// Area 2's lock stays until the Courtroom is finished, the key its tile is restored on.
		level1Lock.SetActive(PlayerPrefs.GetInt("CourtRoom_Lvl05_unLock") != 1);
		// One-shot flag: it is cleared at once, and the scene then replays the CAMPAIGN tap's
		// entry animation and goes straight to the second area's level strip, ending in
		// LevelSelect.
		if (PlayerPrefs.GetInt("UnlockedPalaceGround") == 1)
		{
			PlayerPrefs.SetInt("UnlockedPalaceGround", 0);
			m_ActiveScreen = CurrentScreen.eCS_LevelSelect;
			// Campaign makes the next MoveStoreButton send the armoury button away.
			currentMenuSelectedOption = SelectedOption.Campaign;
			iTween.MoveTo(GameObject.Find("buttonContainer"), new Vector3(25f, 0f, 0f), 1f);
			iTween.MoveTo(GameObject.Find("TotalCoinsIcon"), new Vector3(-40f, 8.87138f, 0f), 1f);
			iTween.ScaleTo(GameObject.Find("mapScaler"), new Vector3(1.75f, 1.75f, 1f), 2f);
			// Runs alongside the 2 s ScaleTo above; this second tween waits 1.1 s, then brings
			// mapScaler to scale 1 in 0.1 s.
			iTween.ScaleTo(GameObject.Find("mapScaler"), iTween.Hash("scale", new Vector3(1f, 1f, 1f), "delay", 1.1f,"time",0.1f));
			iTween.ScaleTo(GameObject.FindGameObjectWithTag("Finish"), iTween.Hash("scale", new Vector3(1f, 1f, 1f), "delay", 1.3f, "time", 1.1f));
			iTween.CameraFadeAdd();
			// Fades to black over 1 s, then starts clearing at 0.8 s, so the camera jump that
			// showLevelSelection makes at 1.1 s falls within the fade.
			iTween.CameraFadeTo(1f, 1f);
			iTween.CameraFadeTo(iTween.Hash("amount", 0, "delay", 0.8f, "time", 1f));
			// Invoke calls methods by name, so renaming showLevelSelection silently stops the
			// camera move.
			Invoke("showLevelSelection", 1.1f);

			// Area 2 opens as its button opens it.
			OpenLevel2();
			// Same mapMover offset as the level2Button release.
			iTween.MoveTo(GameObject.Find("mapMover"), new Vector3(8.39f, 18.4f, 0f), 0.6f);
			// mapMover must sit on this same GameObject; if it is missing, GetComponent returns
			// null and the next line throws.
			mapMover refMM = gameObject.GetComponent<mapMover>();
			refMM.onlyX = true;

		}

		// Concatenating with "" turns the stored int into the label text.
		coinText.text = "" + PlayerPrefs.GetInt("TotalCoins");
		// Invoke delays and iTween's default timing follow Time.timeScale, so the menu's timed
		// steps need it at 1.
		Time.timeScale = 1;

		// The default of 1 means music counts as on when the key has never been written, which
		// shows musicTex[1].
		if (PlayerPrefs.GetInt("music", 1) == 1)
		{
			musicText.transform.parent.GetComponent<Renderer>().material.mainTexture = musicTex[1];
		}
		else
		{
			musicText.transform.parent.GetComponent<Renderer>().material.mainTexture = musicTex[0];
		}

		// Same rule for sound: on by default, showing soundTex[1].
		if (PlayerPrefs.GetInt("sound", 1) == 1)
		{
			soundText.transform.parent.GetComponent<Renderer>().material.mainTexture = soundTex[1];
		}
		else
		{
			soundText.transform.parent.GetComponent<Renderer>().material.mainTexture = soundTex[0];
		}

		// Null when no QuitApplication exists in the scene.
		quitgo = GameObject.FindObjectOfType(typeof(QuitApplication)) as QuitApplication;
		CheckGPGSButtons();
	}

	// =============================================================
	public void CheckGPGSButtons()
	{
		// Writing sharedMaterial changes every renderer using these materials, not just these
		// three objects. It is public so the textures can be refreshed after the sign-in state
		// changes.
		if (Privador.PrivadorGPGS.Instance.m_isActivated)
		{
			gpgs_controllerObj.GetComponent<MeshRenderer>().sharedMaterial.mainTexture = gpgs_controllerTex[1];
			gpgs_achivementObj.GetComponent<MeshRenderer>().sharedMaterial.mainTexture = gpgs_achivementTex[1];
			gpgs_leaderboardObj.GetComponent<MeshRenderer>().sharedMaterial.mainTexture = gpgs_leaderboardTex[1];
		}
		else
		{
			gpgs_controllerObj.GetComponent<MeshRenderer>().sharedMaterial.mainTexture = gpgs_controllerTex[0];
			gpgs_achivementObj.GetComponent<MeshRenderer>().sharedMaterial.mainTexture = gpgs_achivementTex[0];
			gpgs_leaderboardObj.GetComponent<MeshRenderer>().sharedMaterial.mainTexture = gpgs_leaderboardTex[0];
		}
	}

	/// <summary>
	/// Three outcomes. With no DownloadAssetBundles instance, the downloadBarContainer prefab is
	/// loaded from Resources and instantiated. When the download is done, the second area's level
	/// strip is shown. Otherwise the download is started.
	/// </summary>
	void OpenLevel2()
	{
		if (DownloadAssetBundles.Get() == null)
		{
			GameObject dwnldBar = Instantiate(Resources.Load("downloadBarContainer") as GameObject) as GameObject;
		}
		else if (DownloadAssetBundles.m_IsDone)
		{
			// Skips SetActive when the strip is already open.
			if (!level2Buttons.activeSelf)
			{
				level2Buttons.SetActive(true);
			}
		}
		else if (!DownloadAssetBundles.m_IsDone)
		{
			// The strip stays hidden for now; this only starts the download.
			DownloadAssetBundles.Get().StartDownload();
		}
	}

	// =============================================================
	void showLevelSelection()
	{

		// Invoked 1.1 s into the campaign entry. It jumps Camera.main to the level view at (10000,
		// 10001, 10000) unless targetCamera already sits at x 10000.
		if (targetCamera.transform.position.x != 10000)
		{
			Camera.main.transform.position = new Vector3(10000, 10001, 10000);
		}
		else
		{
		}
	}

	// =============================================================
	void lateLoad()
	{

		Debug.Log("levelload called");
		// levelId 0 loads Tutorial_Level, 1 to 5 load CourtRoom_Lvl01 to 05, and 6 to 10 load
		// PalaceGrounds_Lvl01 to 05. Any other value loads nothing. For example, the third
		// courtroom tile passes 2 and loads CourtRoom_Lvl02. levelId is never reset here, so
		// Update keeps ignoring taps while the scene loads.
		switch(levelId)
		{
		case 0:
			customApplication.LoadLevel("Tutorial_Level");
			break;
		case 1:
				customApplication.LoadLevel("CourtRoom_Lvl01");
			break;
		case 2:
				customApplication.LoadLevel("CourtRoom_Lvl02");
			break;
		case 3:
				customApplication.LoadLevel("CourtRoom_Lvl03");
			break;
		case 4:
				customApplication.LoadLevel("CourtRoom_Lvl04");
			break;
		case 5:
				customApplication.LoadLevel("CourtRoom_Lvl05");
			break;
		case 6:
				customApplication.LoadLevel("PalaceGrounds_Lvl01");
        	break;
		case 7:
				customApplication.LoadLevel("PalaceGrounds_Lvl02");
        	break;
		case 8:
				customApplication.LoadLevel("PalaceGrounds_Lvl03");
        	break;
		case 9:
				customApplication.LoadLevel("PalaceGrounds_Lvl04");
        	break;
		case 10:
				customApplication.LoadLevel("PalaceGrounds_Lvl05");
        	break;
        }
	}

	// =============================================================
	void SetAlphaToZero(GameObject obj,float alphaVAlue)
	{
		// Only direct children are visited. alphaVAlue 1 shows a medal or time and 0 hides it.
		// Names are tested for "Medal" first, so a child whose name holds both words takes the
		// material path.
		foreach (Transform child in obj.transform)
		{

			if(child.gameObject.name.Contains("Medal") )
			{
				// Reading .material gives this renderer its own material instance, so the alpha
				// change does not spread to other medals.
				Color col = child.GetComponent<Renderer>().material.color;
				col.a = alphaVAlue;
				child.GetComponent<Renderer>().material.color = col;
			}
			else if(child.gameObject.name.Contains("Time") )
			{
				// A child named with "Time" must carry a TextMesh, or GetComponent returns null
				// and this line throws.
				Color col = child.GetComponent<TextMesh>().color;
				col.a = alphaVAlue;
				child.GetComponent<TextMesh>().color = col;
			}

		}
	}

	// =============================================================
	void level1DownState(int id,GameObject hitObj)
	{
		// Every tile first goes back to its normal texture, its resting scale of -8 and visible
		// stats, so at most one tile stays highlighted.
		resetLevelTexturesTonormal();
		// Negative x and y scales keep the tile mirrored. -10 is the pressed size that the scale
		// tests below and in level1UpState look for.
		iTween.ScaleTo(hitObj, iTween.Hash("scale", new Vector3(-10,-10,1.05f), "easetype", iTween.EaseType.spring, "time", 0.2f));

		// The scale read here is the tile's current size. A tile already grown to -10 by an
		// earlier tap is treated as selected: it keeps the active texture and its stats stay
		// hidden.
		if (level1Render[id].material.mainTexture == level1active[id] && hitObj.transform.localScale.x != -10f)
		{
			level1Render[id].material.mainTexture = level1normal[id];
			SetAlphaToZero(LevelStatDetails[id], 1f);
		} 
		else if (hitObj.transform.localScale.x == -10f)
		{
			level1Render[id].material.mainTexture = level1active[id];
			SetAlphaToZero(LevelStatDetails[id], 0f);
		}
	}

	// =============================================================
	void level2DownState(int id,GameObject hitObj)
	{
		// Same steps as level1DownState for palace tiles. Their stat details start at
		// LevelStatDetails index 6.
		resetLevelTexturesTonormal();
		iTween.ScaleTo(hitObj, iTween.Hash("scale", new Vector3(-10,-10,1.05f), "easetype", iTween.EaseType.spring, "time", 0.2f));

		if (level2Render[id].material.mainTexture == level2active[id] && hitObj.transform.localScale.x != -10f)
		{
			level2Render[id].material.mainTexture = level2normal[id];
			SetAlphaToZero(LevelStatDetails[id+6], 1f);
		}
		else if(hitObj.transform.localScale.x == -10f)
		{
			level2Render[id].material.mainTexture = level2active[id];
			SetAlphaToZero(LevelStatDetails[id+6], 0f);
		}
	}

	// =============================================================
	void level1UpState(int id,Transform hitTransform,int levelid = 2)
	{
		// First release on a tile: it becomes active and its stats hide. Second release, with the
		// texture active and the tile at -10, stores levelid and loads. For example, tapping
		// Courtroom_Level2 twice stores 1 and loads CourtRoom_Lvl01.
		if (level1Render[id].material.mainTexture != level1active[id])
		{
			level1Render[id].material.mainTexture = level1active[id];
			SetAlphaToZero(LevelStatDetails[id], 0f);
		}
		else if (level1Render[id].material.mainTexture == level1active[id])
		{
			if (hitTransform.localScale.x == -10)
			{
				SetAlphaToZero(LevelStatDetails[id], 0f);
				level1Render[id].material.mainTexture = level1active[id];
				// levelId set to anything but -1 makes Update return before its input handling, so
				// no other tap can change the choice.
				levelId = levelid;
				// The load goes through Invoke by name instead of a direct call.
				Invoke("lateLoad", 0.0f);
			}
		}
	}

	// =============================================================
	void level2UpState(int id,Transform hitTransform,int levelid = 2)
	{
		// Same two-tap rule as level1UpState. Palace tiles pass levelid 6 to 10 and use stats at
		// id + 6.
		if (level2Render[id].material.mainTexture != level2active[id])
		{
			SetAlphaToZero(LevelStatDetails[id+6], 0f);
			level2Render[id].material.mainTexture = level2active[id];
		}
		else if (level2Render[id].material.mainTexture == level2active[id])
		{
			if (hitTransform.localScale.x == -10)
			{
				SetAlphaToZero(LevelStatDetails[id+6], 0f);
				level2Render[id].material.mainTexture = level2active[id];
				levelId = levelid;
				Invoke("lateLoad",0.0f);
			}
		}
	}

	// =============================================================
	void OnApplicationQuit()
	{


	}

    
	/// <summary>
    /// Update is called every frame, if the MonoBehaviour is enabled.
    /// </summary> 
	/// 
	QuitApplication quitgo;
	/// <summary>
	/// Counts seconds while the main menu screen is active and returns to 0 as soon as any other
	/// screen is.
	/// </summary>
	public 	static float time;

	public GameObject[] lockObjects;
	private bool levelScaled;
	/// <summary>
	/// Set by OnGUI on a drag. While it is true, presses and releases are ignored, so dragging the
	/// map does not trigger buttons.
	/// </summary>
	private bool isdrag;
	/// <summary>
	/// level1 and level2 are the area tiles; level1Buttons and level2Buttons are the strips of
	/// level buttons that replace them while open.
	/// </summary>
	public GameObject level1Buttons;
	public GameObject level1;
	public GameObject level2;
	public GameObject level2Buttons;
	/// <summary>
	/// Start activates this unless CourtRoom_Lvl05_unLock is 1.
	/// </summary>
	public GameObject level1Lock;
	/// <summary>
	/// Created at most once while it exists, and destroyed by back actions when the options
	/// container is not at full scale.
	/// </summary>
	private GameObject achiveInstance;
	/// <summary>
	/// -1 means no level load is pending.
	/// </summary>
	private int levelId = -1;

	// =============================================================
	void Update()
	{

		// Checked at the top of the frame, so the count reached during the previous frame triggers
		// the ad.
		if (backBtnPressCount >= 2)
		{
			backBtnPressCount = 0;
			PrivadorIntertitial.GetInstance().ShowInterstitial(false);
		}
		// Leaving the main menu resets the timer, so it measures only the current stay.
		if (m_ActiveScreen != CurrentScreen.eCS_MainMenu)
		{
			time = 0;
		}
		else
		{
			time += Time.deltaTime;
		}

		// Unity reports the Android back key as KeyCode.Escape, so this switch undoes whatever
		// screen m_ActiveScreen names.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			switch (m_ActiveScreen)
			{
				case CurrentScreen.eCS_Campaign:
					{
						// The screen becomes the main menu before the strip tests, so it stays
						// there even when only a strip closes.
						m_ActiveScreen = CurrentScreen.eCS_MainMenu;
						currentMenuSelectedOption = SelectedOption.FadeIn;
						iTween.MoveTo (GameObject.Find("mapMover"), Vector3.zero, 0.6f);
						mapMover refMM = gameObject.GetComponent<mapMover>();
						if (DownloadAssetBundles.Get() != null)
							DownloadAssetBundles.Get().DisableView();
						refMM.onlyX = false;
						// An open courtroom strip closes, and the palace strip too once that area
						// is unlocked. The return ends Update for this frame, skipping
						// MoveStoreButton, the press count and all tap handling.
						if (level1Buttons.activeSelf)
						{
							level1Buttons.SetActive(false);
							level1.SetActive(true);
							if(PlayerPrefs.GetInt("CourtRoom_Lvl05_unLock")==1)
							{
								level2Buttons.SetActive(false);
								level2.SetActive(true);
							}
							return;
						}
						else if (level2Buttons.activeSelf && PlayerPrefs.GetInt("CourtRoom_Lvl05_unLock") == 1)
						{
							level2Buttons.SetActive(false);
							level2.SetActive(true);
							level1.SetActive(true);
						}
						else
						{
					// No strip open: leave the campaign. CampaignBack returns the armoury button,
					// the camera goes back to (0, 0, -100), and the menu pieces slide to their
					// menu spots.
					currentMenuSelectedOption = SelectedOption.CampaignBack;	
					Camera.main.transform.position = new Vector3(0f, 0f, -100f);
					iTween.MoveTo(GameObject.Find("TotalCoinsIcon"), new Vector3(-14.82935f, 8.87138f, 0f), 1f);
					iTween.MoveTo(GameObject.Find("mapScaler"), new Vector3(-16.5087f, 10.86f, 138.5142f), 1f);
					iTween.MoveTo(GameObject.Find("buttonContainer"), new Vector3(-1.02f, 0f, 0f), 1f);
					iTween.MoveTo(GameObject.Find("TotalCoinsIcon"), new Vector3(-14.82935f, 8.87138f, 0f), 1f);
					iTween.MoveTo(GameObject.Find("OptionsContainer"), new Vector3(-70f, 3.59f, -24.41279f), 1f);

						// Shrinks the Finish-tagged object back to 0.8, undoing the scale to 1
						// that the campaign entry applied. FindGameObjectWithTag returns null when
						// no object has the tag.
						iTween.ScaleTo(GameObject.FindGameObjectWithTag("Finish"), iTween.Hash("scale", new Vector3(0.8f, 0.8f, 0.8f), "delay", 1.3f, "time", 1.1f));
						}
					}
					// Reached on every Campaign path except the early return above.
					backBtnPressCount += 1;
					break;
				case CurrentScreen.eCS_Controls:
					{
						// Controls returns to Settings: the option panel grows back, ControlScreen
						// shrinks to zero, and Back_Controls goes to its parked spot at x -120.97.
						m_ActiveScreen = CurrentScreen.eCS_Settings;
						iTween.ScaleTo(optionContainer, iTween.Hash("scale", new Vector3(1, 1, 1), "easetype", iTween.EaseType.easeInExpo, "time", 1f));
						iTween.ScaleTo(GameObject.Find("ControlScreen"), iTween.Hash("scale", new Vector3(0, 0, 0), "easetype", iTween.EaseType.easeInExpo, "time", 1f));

						iTween.MoveTo(GameObject.Find("TotalCoinsIcon"), new Vector3(-14.82935f, 8.87138f, 0f), 1);
						iTween.MoveTo(GameObject.Find("Back_Controls"), new Vector3(-120.97f, -7.33f, 25.027f), 1);

						iTween.ScaleTo(optionContainer, iTween.Hash("scale", new Vector3(1, 1, 1), "easetype", iTween.EaseType.easeInExpo, "time", 1f));
						iTween.MoveTo(GameObject.Find("OptionsContainer"), new Vector3(-22.48f, 3.59f, -24.41279f), 1);
					}
					backBtnPressCount += 1;
					break;
				case CurrentScreen.eCS_Credits:
					{
						// Credits returns to Settings. The Credits component is disabled as its
						// screen slides off to (-50, -20, 0).
						m_ActiveScreen = CurrentScreen.eCS_Settings;
						iTween.MoveTo(GameObject.Find("CreditsScreen"), new Vector3(-50, -20, 0), 1);
						GameObject.Find("CreditsScreen").GetComponent<Credits>().enabled = false;
						iTween.MoveTo(GameObject.Find("TotalCoinsIcon"), new Vector3(-14.82935f, 8.87138f, 0f), 1);
						iTween.MoveTo(GameObject.Find("Back_Credits"), new Vector3(-120.97f, -7.33f, 25.027f), 1);
						iTween.ScaleTo(optionContainer, iTween.Hash("scale", new Vector3(1, 1, 1), "easetype", iTween.EaseType.easeInExpo, "time", 1f));
						iTween.MoveTo(GameObject.Find("OptionsContainer"), new Vector3(-22.48f, 3.59f, -24.41279f), 1);
						AudioManager.Get().PlayAudio(AudioPlayType.eAPT_ButtonClick);
					}
					backBtnPressCount += 1;
					break;
				// Same steps as the campaign case, but closing a strip leaves the screen at the campaign.
				case CurrentScreen.eCS_LevelSelect:
					{
						// Closing a strip leaves the screen at Campaign. The else branch below
						// overrides this with MainMenu when the whole campaign is left.
						m_ActiveScreen = CurrentScreen.eCS_Campaign;
						currentMenuSelectedOption = SelectedOption.FadeIn;
						iTween.MoveTo(GameObject.Find("mapMover"), Vector3.zero, 0.6f);
						mapMover refMM = gameObject.GetComponent<mapMover>();
						if (DownloadAssetBundles.Get() != null)
							DownloadAssetBundles.Get().DisableView();
						refMM.onlyX = false;
						if (level1Buttons.activeSelf)
						{
							level1Buttons.SetActive(false);
							level1.SetActive(true);
							if (PlayerPrefs.GetInt("CourtRoom_Lvl05_unLock") == 1)
							{
								level2Buttons.SetActive(false);
								level2.SetActive(true);
							}
							return;
						}
						else if (level2Buttons.activeSelf && PlayerPrefs.GetInt("CourtRoom_Lvl05_unLock") == 1)
						{
							level2Buttons.SetActive(false);
							level2.SetActive(true);
							level1.SetActive(true);
						}
						else
						{
					m_ActiveScreen = CurrentScreen.eCS_MainMenu;
					currentMenuSelectedOption = SelectedOption.CampaignBack;	
					Camera.main.transform.position = new Vector3(0f, 0f, -100f);
					iTween.MoveTo(GameObject.Find("TotalCoinsIcon"), new Vector3(-14.82935f, 8.87138f, 0f), 1f);
					iTween.MoveTo(GameObject.Find("mapScaler"), new Vector3(-16.5087f, 10.86f, 138.5142f), 1f);
					iTween.MoveTo(GameObject.Find("buttonContainer"), new Vector3(-1.02f, 0f, 0f), 1f);
					iTween.MoveTo(GameObject.Find("TotalCoinsIcon"), new Vector3(-14.82935f, 8.87138f, 0f), 1f);
					iTween.MoveTo(GameObject.Find("OptionsContainer"), new Vector3(-70f, 3.59f, -24.41279f), 1f);

						iTween.ScaleTo(GameObject.FindGameObjectWithTag("Finish"), iTween.Hash("scale", new Vector3(0.8f, 0.8f, 0.8f), "delay", 1.3f, "time", 1.1f));
						}
					}
					backBtnPressCount += 1;
					break;
				case CurrentScreen.eCS_GPGS:
					// GPGSContainer slides down to its parked spot (-14, -20.4, 16) and the
					// options panel shrinks.
					m_ActiveScreen = CurrentScreen.eCS_MainMenu;
					Camera.main.transform.position = new Vector3(0f, 0f, -100);
					iTween.MoveTo(GameObject.Find("mapScaler"), new Vector3(-16.5087f, 10.86f, 138.5142f), 1f);
					iTween.MoveTo(GameObject.Find("buttonContainer"), new Vector3(-1.02f, 0f, 0), 1.3f);
					iTween.MoveTo(GameObject.Find("GPGSContainer"), new Vector3(-14f, -20.4f, 16f), 1f);
					iTween.ScaleTo(optionContainer, iTween.Hash("scale", new Vector3(0, 0, 0), "easetype", iTween.EaseType.easeInExpo, "time", 0.4f));
					// Only Title's x changes; y and z are read from its current position.
					iTween.MoveTo(GameObject.Find("Title"), new Vector3(3.47f, GameObject.Find("Title").transform.position.y, GameObject.Find("Title").transform.position.z), 1);
					backBtnPressCount += 1;
					break;

				case CurrentScreen.eCS_Settings:
					// Unlike the Controls and Credits cases, leaving Settings goes all the way to
					// the main menu and hides the option panel.
					m_ActiveScreen = CurrentScreen.eCS_MainMenu;

					Camera.main.transform.position = new Vector3(0f, 0f, -100);
					iTween.MoveTo(GameObject.Find("mapScaler"), new Vector3(-16.5087f, 10.86f, 138.5142f), 1f);
					iTween.MoveTo(GameObject.Find("buttonContainer"), new Vector3(-1.02f, 0f, 0), 1.3f);

					iTween.MoveTo(GameObject.Find("OptionsContainer"), new Vector3(-70f, 3.59f, -24.41279f), 1f);
					iTween.ScaleTo(optionContainer, iTween.Hash("scale", new Vector3(0, 0, 0), "easetype", iTween.EaseType.easeInExpo, "time", 0.4f));
					iTween.MoveTo(GameObject.Find("Title"), new Vector3(3.47f, GameObject.Find("Title").transform.position.y, GameObject.Find("Title").transform.position.z), 1);

					backBtnPressCount += 1;
					break;
				// Achievements go back as their achievementbackButton does.
				case CurrentScreen.eCS_Achievements:
				case CurrentScreen.eCS_InApp:
					{

						// The layout is restored only outside the level view. The coin icon's
						// renderer, hidden by the TotalCoinsIcon tap, is turned back on here.
						if (targetCamera.transform.position.x != 10000)
						{
							// The achievements instance and its back button are removed only when
							// the options panel is not fully shown.
							if (optionContainer.transform.localScale.x != 1)
							{
								Destroy(achiveInstance);
								achieveBackButton.SetActive(false);
							}
							iTween.MoveTo(GameObject.Find("mapScaler"), new Vector3(-16.5087f, 10.86f, 138.5142f), 1f);
							iTween.MoveTo(GameObject.Find("buttonContainer"), new Vector3(-1.95f, 0f, 0), 1f);
							iTween.MoveTo(GameObject.Find("TotalCoinsIcon"), new Vector3(-14.82935f, 8.87138f, 0f), 1f);
							GameObject.Find("TotalCoinsIcon").GetComponent<Renderer>().enabled = true;

							iTween.MoveTo(GameObject.Find("OptionsContainer"), new Vector3(-70f, 3.59f, -24.41279f), 1f);
						}
					}
					// Both screens end at the main menu. Unlike the other cases, this path adds
					// nothing to backBtnPressCount.
					m_ActiveScreen = CurrentScreen.eCS_MainMenu;
					
					break;
				case CurrentScreen.eCS_EarnFree:
					// EarnFree steps back to the InApp state; no object moves here.
					m_ActiveScreen = CurrentScreen.eCS_InApp;
					break;
				case CurrentScreen.eCs_Rewards:
					// Shares the panel-closing steps with any other caller of
					// RewardScreenBackButton.
					RewardScreenBackButton();
					break;
			}
		}
		// Runs after Escape handling, so an option set there takes effect this frame.
		MoveStoreButton();

		// Once a level is chosen, all further taps are ignored until the scene changes.
		if (levelId != -1)
		{
			return;
		}

		// A manual refresh of the coin label from PlayerPrefs.
		if (Input.GetKeyUp(KeyCode.O) || Input.touchCount >= 3){
			coinText.text = ""+PlayerPrefs.GetInt("TotalCoins");
		}

		// Unity feeds the first touch into Input.mousePosition by default, so one ray serves mouse
		// and touch.
		ray = targetCamera.ScreenPointToRay(Input.mousePosition);

		// Press stage: it only highlights buttons or tiles. Actions wait for the release stage
		// below.
		if (Input.GetKeyDown(KeyCode.Mouse0) && !isdrag)
		{
			levelScaled = false;
			// Raycasts without a distance limit on the default layers; the first collider hit is
			// used.
			if (Physics.Raycast(ray.origin, ray.direction, out hit))
			{

				string rayHitButton = hit.collider.name;
				string rayHitTag = hit.collider.gameObject.tag;
				Transform rayHitTransform = hit.collider.transform;
				Debug.Log("down on buton name"+rayHitButton);
				// The press stage matches exact collider names, while the release stage below
				// matches with Contains.
				switch(rayHitButton)
				{
				case "achievementbackButton":
					{
						backButtonsRender[4].material.mainTexture = menuButtonActive;
						break;
					}
				case "backButton":
					{
						// backButton lights both slot 2 and slot 4.
						backButtonsRender[2].material.mainTexture = menuButtonActive;
						backButtonsRender[4].material.mainTexture = menuButtonActive;
						break;
					}
				case "STORE":
					storeButton.GetComponent<Renderer>().material.mainTexture = storeTex[1];
					menuButtonsRender[6].material.mainTexture = menuButtonActive;
					break;
				// Tile names map to indices 0 to 5 for the courtroom and 0 to 4 for the palace,
				// matching level1Render and level2Render.
				case "LevelSelection_Courtroom_Level1":
					{
						//play animation
						//scale
						level1DownState(0, hit.collider.gameObject);
						break;
					}
				case "LevelSelection_Courtroom_Level2":
					{
						level1DownState(1, hit.collider.gameObject);
						break;
					}
				case "LevelSelection_Courtroom_Level3":
					{
						level1DownState(2, hit.collider.gameObject);
						break;
					}
				case "LevelSelection_Courtroom_Level4":
					{
						level1DownState(3, hit.collider.gameObject);
						break;
					}
				case "LevelSelection_Courtroom_Level5":
					{
						level1DownState(4, hit.collider.gameObject);
						break;
					}
				case "LevelSelection_Courtroom_Level6_A":
					{
						level1DownState(5, hit.collider.gameObject);
						break;
					}
				case "LevelSelection_PalaceGrounds_Level1":
					{
						//play animation
						//scale
						level2DownState(0, hit.collider.gameObject);
						break;
					}
				case "LevelSelection_PalaceGrounds_Level2":
					{
						level2DownState(1, hit.collider.gameObject);
						break;
					}
				case "LevelSelection_PalaceGrounds_Level3":
					{
						level2DownState(2, hit.collider.gameObject);
						break;
					}
				case "LevelSelection_PalaceGrounds_Level4":
					{
						level2DownState(3, hit.collider.gameObject);
						break;
					}
				case "LevelSelection_PalaceGrounds_Level5":
					{
						level2DownState(4, hit.collider.gameObject);
						break;
					}

				case "CAMPAIGN":
						menuButtonsRender[0].material.mainTexture = menuButtonActive;
						break;
				case "SETTINGS":
						menuButtonsRender[1].material.mainTexture = menuButtonActive;
						break;
				case "LEADERBOARDS":
						menuButtonsRender[2].material.mainTexture = menuButtonActive;
						break;
				case "ACHIEVMENTS":
						menuButtonsRender[5].material.mainTexture = menuButtonActive;
						break;
				case "REWARDS":
						menuButtonsRender[7].material.mainTexture = menuButtonActive;
						break;
				case "ControlsButton":
						menuButtonsRender[3].material.mainTexture = menuButtonActive;
						break;
				case "CreditsButton":
						menuButtonsRender[4].material.mainTexture = menuButtonActive;
						break;
				case "Back_Controls":
						backButtonsRender[0].material.mainTexture = menuButtonActive;
						break;
				case "Back_Credits":
						backButtonsRender[1].material.mainTexture = menuButtonActive;
						break;
				case "Back_Settings":
						backButtonsRender[3].material.mainTexture = menuButtonActive;
						break;

				}
			}
			else{

				// A press on empty space clears the tile selection and shows every tile's stats
				// again.
				resetLevelTexturesTonormal();
			}
		}

		if (Physics.Raycast(ray.origin, ray.direction, out hit))
		{
			string rayHitButton = hit.collider.name;
			string rayHitTag = hit.collider.gameObject.tag;
			// Runs every frame, whatever the press state, so the share button's texture follows
			// the held mouse button.
			if (rayHitButton.Contains("Fshare") || rayHitButton.Contains("Finvite"))
			{
				if (Input.GetKeyDown(KeyCode.Mouse0))
				{
					if (rayHitButton.Contains("Fshare"))
					{
						// Starts the login on the frame the press begins; a press on Finvite does
						// nothing.
						PrivadorFb.Instance.CallFBLogin(null);
					}
					else if (rayHitButton.Contains("Finvite"))
					{
					}
				}

				if (Input.GetKey(KeyCode.Mouse0))
				{
					hit.collider.GetComponent<Renderer>().material.mainTexture = FshareActive[0];
				}
				else
				{
					hit.collider.GetComponent<Renderer>().material.mainTexture = FshareActive[1];
				}
			}
		}

        // Release stage: every highlight is reset first, whatever is hit, and then the hit
        // collider picks an action.
        if (Input.GetKeyUp(KeyCode.Mouse0) && !isdrag)
        {
			storeButton.GetComponent<Renderer>().material.mainTexture = storeTex[0];

			backMat.mainTexture = backTex[0];

			foreach (Renderer childRender in menuButtonsRender)
			{
				childRender.material.mainTexture = menuButtonNormal;
			}

			foreach (Renderer childRender in backButtonsRender)
			{
				childRender.material.mainTexture = menuButtonNormal;
			}

            // The branches are an else-if chain of Contains tests, so order matters. For example,
            // achievementbackButton contains "backButton" and takes that branch.
            if (Physics.Raycast(ray.origin, ray.direction, out hit))
            {

                string rayHitButton = hit.collider.name;
                string rayHitTag = hit.collider.gameObject.tag;
                Transform rayHitTransform = hit.collider.transform;


                if (rayHitButton.Contains("Music"))
                {
                    // The current texture decides the new state: off to on writes 1 and on to off
                    // writes 0. A texture matching neither leaves the pref alone, but the click
                    // still plays.
                    if (hit.collider.GetComponent<Renderer>().material.mainTexture == musicTex[0])
                    {
						hit.collider.GetComponent<Renderer>().material.mainTexture = musicTex[1];
						PlayerPrefs.SetInt("music", 1);

					}
                    else if (hit.collider.GetComponent<Renderer>().material.mainTexture == musicTex[1])
                    {
						hit.collider.GetComponent<Renderer>().material.mainTexture = musicTex[0];
						PlayerPrefs.SetInt("music", 0);

					}
                    AudioManager.Get().PlayAudio(AudioPlayType.eAPT_ButtonClick);
				}

				else if (rayHitButton.Contains("Sound"))
				{
					if (hit.collider.GetComponent<Renderer>().material.mainTexture == soundTex[0])
					{
						hit.collider.GetComponent<Renderer>().material.mainTexture = soundTex[1];
						PlayerPrefs.SetInt("sound", 1);
					}
					else if (hit.collider.GetComponent<Renderer>().material.mainTexture == soundTex[1])
					{
						hit.collider.GetComponent<Renderer>().material.mainTexture = soundTex[0];
						PlayerPrefs.SetInt("sound", 0);
					}
					AudioManager.Get().PlayAudio(AudioPlayType.eAPT_ButtonClick);
				}

				else if (rayHitButton.Contains("ControlsButton"))
				{
					{
						// The options panel shrinks while ControlScreen springs open.
						// Back_Controls comes on screen at (-16, -9) and Back_Credits is parked at
						// x -120.97.
						m_ActiveScreen = CurrentScreen.eCS_Controls;

						iTween.ScaleTo(optionContainer, iTween.Hash("scale", new Vector3(0, 0, 0), "easetype", iTween.EaseType.easeInExpo, "time", 1f));
						iTween.ScaleTo(GameObject.Find("ControlScreen"), iTween.Hash("scale", new Vector3(-3.82f, -1.72f, 1.0f), "easetype", iTween.EaseType.spring, "time", 1f));
						iTween.MoveTo(GameObject.Find("OptionsContainer"), new Vector3(-71.81f, 0, -24.41279f), 15.94f);
						iTween.MoveTo(GameObject.Find("TotalCoinsIcon"), new Vector3(-40.43f, 8.02f, -115.94f), 1f);
						iTween.MoveTo(GameObject.Find("Back_Credits"), new Vector3(-120.97f, -7.33f, 25.027f), 1);
						iTween.MoveTo(GameObject.Find("Back_Controls"), new Vector3(-16f, -9f, 25.027f), 1);
						AudioManager.Get().PlayAudio(AudioPlayType.eAPT_ButtonClick);
					}
					
				}



				else if ( rayHitButton.Contains("CreditsButton") )
				{
					{
						// The Credits component stays enabled only while its screen is shown; both
						// back paths disable it.
						m_ActiveScreen = CurrentScreen.eCS_Credits;
						iTween.ScaleTo(optionContainer, iTween.Hash("scale", new Vector3(0, 0, 0), "easetype", iTween.EaseType.easeInExpo, "time", 1f));
						iTween.MoveTo(GameObject.Find("CreditsScreen"), new Vector3(-10, -11, 0), 1f);
						GameObject.Find("CreditsScreen").GetComponent<Credits>().enabled = true;
						iTween.MoveTo(GameObject.Find("OptionsContainer"), new Vector3(-71.81f, 0, -24.41279f), 15.94f);
						iTween.MoveTo(GameObject.Find("TotalCoinsIcon"), new Vector3(-40.43f, 8.02f, -115.94f), 1f);
						iTween.MoveTo(GameObject.Find("Back_Controls"), new Vector3(-120.97f, -7.33f, 25.027f), 1);
						iTween.MoveTo(GameObject.Find("Back_Credits"), new Vector3(-16f, -8.3f, 25.027f), 1);
						AudioManager.Get().PlayAudio(AudioPlayType.eAPT_ButtonClick);
					}
				}
				else if ( rayHitButton.Contains("Back_Controls") )
				{
					{
						// Same steps as the Escape Controls case, plus the click sound.
						m_ActiveScreen = CurrentScreen.eCS_Settings;
						iTween.ScaleTo(optionContainer, iTween.Hash("scale", new Vector3(1, 1, 1), "easetype", iTween.EaseType.easeInExpo, "time", 1f));
						iTween.ScaleTo(GameObject.Find("ControlScreen"), iTween.Hash("scale", new Vector3(0, 0, 0), "easetype", iTween.EaseType.easeInExpo, "time", 1f));
						iTween.MoveTo(GameObject.Find("TotalCoinsIcon"), new Vector3(-14.82935f, 8.87138f, 0f), 1f);
						iTween.MoveTo(GameObject.Find("Back_Controls"), new Vector3(-120.97f, -7.33f, 25.027f), 1);

						iTween.ScaleTo(optionContainer, iTween.Hash("scale", new Vector3(1, 1, 1), "easetype", iTween.EaseType.easeInExpo, "time", 1f));
						iTween.MoveTo(GameObject.Find("OptionsContainer"), new Vector3(-22.48f, 3.59f, -24.41279f), 1);
						AudioManager.Get().PlayAudio(AudioPlayType.eAPT_ButtonClick);

					}
				}
				else if (rayHitButton.Contains("Back_Credits"))
				{
					{
						// Same steps as the Escape Credits case.
						m_ActiveScreen = CurrentScreen.eCS_Settings;
						iTween.MoveTo(GameObject.Find("CreditsScreen"), new Vector3(-50, -20, 0), 1);
						GameObject.Find("CreditsScreen").GetComponent<Credits>().enabled = false;
						iTween.MoveTo(GameObject.Find("TotalCoinsIcon"), new Vector3(-14.82935f, 8.87138f, 0f), 1);
						iTween.MoveTo(GameObject.Find("Back_Credits"), new Vector3(-120.97f, -7.33f, 25.027f), 1);
						iTween.ScaleTo(optionContainer, iTween.Hash("scale", new Vector3(1, 1, 1), "easetype", iTween.EaseType.easeInExpo, "time", 1f));
						iTween.MoveTo(GameObject.Find("OptionsContainer"), new Vector3(-22.48f, 3.59f, -24.41279f), 1);
						AudioManager.Get().PlayAudio(AudioPlayType.eAPT_ButtonClick);
                    }
                }
				else if (rayHitButton.Contains("CAMPAIGN"))
				{
					{
						// Same entry sequence as Start's palace branch, without opening a strip.
						m_ActiveScreen = CurrentScreen.eCS_Campaign;

						AudioManager.Get().PlayAudio(AudioPlayType.eAPT_ButtonClick);

						currentMenuSelectedOption = SelectedOption.Campaign;
						iTween.MoveTo(GameObject.Find("buttonContainer"), new Vector3(25f, 0f, 0f), 1f);
						iTween.MoveTo(GameObject.Find("TotalCoinsIcon"), new Vector3(-40f, 8.87138f, 0f), 1f);
						iTween.ScaleTo(GameObject.Find("mapScaler"), new Vector3(1.75f, 1.75f, 1f), 2f);
						iTween.ScaleTo(GameObject.Find("mapScaler"), iTween.Hash("scale", new Vector3(1f, 1f, 1f), "delay", 1.1f,"time",0.1f));
						iTween.ScaleTo(GameObject.FindGameObjectWithTag("Finish"), iTween.Hash("scale", new Vector3(1f, 1f, 1f), "delay", 1.3f, "time", 1.1f));
							
						iTween.CameraFadeAdd();
						iTween.CameraFadeTo(1f, 1f);
						iTween.CameraFadeTo(iTween.Hash("amount", 0, "delay", 0.8f, "time", 1f));
						Invoke("showLevelSelection", 1.1f);

						// The download view is shown again only if a download has already started.
						if (DownloadAssetBundles.Get() != null && DownloadAssetBundles.isStarted)
						{
							DownloadAssetBundles.Get().EnableView();
						}
					}
				}
				else if (rayHitButton.Contains("LEADERBOARDS"))
				{
					// The leaderboard screen has no case in the Escape switch.
					m_ActiveScreen = CurrentScreen.eCS_Leaderboards;
					AudioManager.Get().PlayAudio(AudioPlayType.eAPT_ButtonClick);
					iTween.MoveTo(GameObject.Find("buttonContainer"), new Vector3(25f, 0f, 0f), 1f);	
					iTween.MoveTo(GameObject.Find("mapScaler"), new Vector3(-60, GameObject.Find("mapScaler").transform.position.y, GameObject.Find("mapScaler").transform.position.z), 1f);
					iTween.MoveTo(GameObject.Find("Title"), new Vector3(50.40f, GameObject.Find("Title").transform.position.y, GameObject.Find("Title").transform.position.z), 1);
					LeaderBoardScreen = Instantiate(LeaderBoardScreenPrefab, Vector3.zero, Quaternion.identity);
					LeaderBoardScreen.GetComponent<KochaDiyaanLeaderBoard>().coinsObj = totalCoins;
				}

				else if (rayHitButton.Contains("REWARDS"))
				{
					// The Escape Rewards case and RewardScreenBackButton undo this.
					m_ActiveScreen = CurrentScreen.eCs_Rewards;
					AudioManager.Get().PlayAudio(AudioPlayType.eAPT_ButtonClick);
					iTween.MoveTo(GameObject.Find("buttonContainer"), new Vector3(16f, -8.0f, 0f), 1f);
					iTween.MoveTo(GameObject.Find("mapScaler"), new Vector3(-36.5087f, 10.86f, 138.5142f), 1f);
					iTween.MoveTo(GameObject.Find("Title"), new Vector3(50.40f, GameObject.Find("Title").transform.position.y, GameObject.Find("Title").transform.position.z), 1);
					GlobalHelper.FindChildGameObject(canvas, "RewardsPanel", true).SetActive(true);
				}

				else if (rayHitButton.Contains("STORE"))
				{
					// Leaving for the store scene; Start resets the screen state when the menu
					// loads again.
					m_ActiveScreen = CurrentScreen.eCS_Armory;
					AudioManager.Get().PlayAudio(AudioPlayType.eAPT_ButtonClick);
					customApplication.LoadLevel("store");
				}

				else if (rayHitButton.Contains("ACHIEVMENTS"))
				{
					m_ActiveScreen = CurrentScreen.eCS_Achievements;
					AudioManager.Get().PlayAudio(AudioPlayType.eAPT_ButtonClick);
					// Repeated taps reuse the live instance rather than making another.
					if (achiveInstance == null)
					{
						achiveInstance = Instantiate(achiveCreator) as GameObject;
					}
					iTween.MoveTo(GameObject.Find("buttonContainer"), new Vector3(16f, 0f, 0f), 1f);
					achieveBackButton.SetActive(true);
				}

				else if (rayHitButton.Contains("GPGSBtn"))
				{
					// GPGSContainer slides in; the Escape GPGS case and Back_GPGS slide it back to
					// (-14, -20.4, 16).
					m_ActiveScreen = CurrentScreen.eCS_GPGS;
					AudioManager.Get().PlayAudio(AudioPlayType.eAPT_ButtonClick);
					iTween.MoveTo(GameObject.Find("buttonContainer"), new Vector3(16f, 0f, 0f), 1f);
					iTween.MoveTo(GameObject.Find("GPGSContainer"), new Vector3(-22.0f, 3.59f, -24.41279f), 1f);

					iTween.MoveTo(GameObject.Find("mapScaler"), new Vector3(-36.5087f, 10.86f, 138.5142f), 1f);
					iTween.MoveTo(GameObject.Find("Title"), new Vector3(50.40f, GameObject.Find("Title").transform.position.y, GameObject.Find("Title").transform.position.z), 1);
				}

				else if (rayHitButton.Contains("GPGS_Achievements"))
				{
					// Coroutines started here run on this component and stop if it is disabled or
					// destroyed.
					StartCoroutine(Privador.PrivadorGPGS.Instance.ShowAchievements());
				}

				else if (rayHitButton.Contains("GPGS_Leaderboards"))
				{
					StartCoroutine(Privador.PrivadorGPGS.Instance.ShowLeaderBoards());
				}

				else if (rayHitButton.Contains("SETTINGS"))
				{
					{
						m_ActiveScreen = CurrentScreen.eCS_Settings;
						AudioManager.Get().PlayAudio(AudioPlayType.eAPT_ButtonClick);
						iTween.ScaleTo(optionContainer, iTween.Hash("scale", new Vector3(1, 1, 1), "easetype", iTween.EaseType.spring, "time", 1f));
						iTween.MoveTo(GameObject.Find("buttonContainer"), new Vector3(16f, -8f, 0f), 1f);
						iTween.MoveTo(GameObject.Find("OptionsContainer"), new Vector3(-22.0f, 3.59f, -24.41279f), 1f);
						iTween.MoveTo(GameObject.Find("mapScaler"), new Vector3(-36.5087f, 10.86f, 138.5142f), 1f);
						iTween.MoveTo(GameObject.Find("Title"), new Vector3(50.40f, GameObject.Find("Title").transform.position.y, GameObject.Find("Title").transform.position.z), 1);
					}
				}

				else if (rayHitButton.Contains("TotalCoinsIcon"))
				{
					// Opens the InApp screen: Camera.main jumps to (20000, 20000, 20000) and the
					// coin icon's own renderer is hidden until the Escape InApp case turns it back
					// on.
					m_ActiveScreen = CurrentScreen.eCS_InApp;
					AudioManager.Get().PlayAudio(AudioPlayType.eAPT_ButtonClick);
					Camera.main.transform.position = new Vector3(20000, 20000, 20000);
					iTween.ScaleTo(optionContainer, iTween.Hash("scale", new Vector3(0, 0, 0), "easetype", iTween.EaseType.spring, "time", 1f));
					achieveBackButton.SetActive(false);
					iTween.MoveTo(GameObject.Find("buttonContainer"), new Vector3(25f, 0f, 0), 1f);
					hit.transform.gameObject.GetComponent<Renderer>().enabled = false;
					iTween.MoveTo(GameObject.Find("mapScaler"), new Vector3(-36.5087f, 10.86f, 138.5142f), 1f);
				}
				else if (rayHitButton.Contains("WatchVideo"))
				{
					// WatchVideoAdCallback decides whether coins are granted.
					PrivadorVideoAds.GetInstance().ShowAd(WatchVideoAdCallback);
				}

				else if (rayHitButton.Contains("backButton"))
				{
					// The state first steps back one level, with a press counted, for the listed
					// screens only. Screens such as Settings are not changed by this switch.
					switch(m_ActiveScreen)
					{
					case CurrentScreen.eCS_LevelSelect:
						m_ActiveScreen = CurrentScreen.eCS_Campaign;
						backBtnPressCount += 1;
						break;
					case CurrentScreen.eCS_Campaign:
						m_ActiveScreen = CurrentScreen.eCS_MainMenu;
						backBtnPressCount += 1;
						break;
					case CurrentScreen.eCS_EarnFree:
						m_ActiveScreen = CurrentScreen.eCS_InApp;
						backBtnPressCount += 1;
						break;
					case CurrentScreen.eCS_Achievements:
						m_ActiveScreen = CurrentScreen.eCS_MainMenu;
						backBtnPressCount += 1;
						break;
					case CurrentScreen.eCS_GPGS:
						m_ActiveScreen = CurrentScreen.eCS_MainMenu;
						backBtnPressCount += 1;
						break;
					case CurrentScreen.eCS_InApp:
						m_ActiveScreen = CurrentScreen.eCS_MainMenu;
						backBtnPressCount += 1;
						break;
					}
					AudioManager.Get().PlayAudio(AudioPlayType.eAPT_ButtonClick);

					// Outside the level view (x not 10000), the menu layout is restored. Inside
					// it, the open strip closes or the campaign is left, as in the Escape Campaign
					// case but without its early return.
					if (targetCamera.transform.position.x != 10000)
				{
							// The achievements instance is destroyed only when the options panel
							// is not at full scale.
							if (optionContainer.transform.localScale.x != 1)
							{
								Destroy(achiveInstance);
								achieveBackButton.SetActive(false);
							}
						iTween.MoveTo(GameObject.Find("TotalCoinsIcon"), new Vector3(-14.82935f, 8.87138f, 0f), 1f);
						iTween.MoveTo(GameObject.Find("mapScaler"), new Vector3(-16.5087f, 10.86f, 138.5142f), 1f);
						iTween.MoveTo(GameObject.Find("buttonContainer"), new Vector3(-1.95f, 0f, 0), 1f);
						iTween.MoveTo(GameObject.Find("TotalCoinsIcon"), new Vector3(-14.82935f, 8.87138f, 0f), 1f);
						iTween.MoveTo(GameObject.Find("OptionsContainer"), new Vector3(-70f, 3.59f, -24.41279f), 1f);
					}

					else
					{
						// FadeIn brings the armoury button back while strips close.
						currentMenuSelectedOption = SelectedOption.FadeIn;
						iTween.MoveTo(GameObject.Find("mapMover"), Vector3.zero, 0.6f);

						mapMover refMM = gameObject.GetComponent<mapMover>();
						if (DownloadAssetBundles.Get() != null)
							DownloadAssetBundles.Get().DisableView();

						refMM.onlyX = false;
						if (level1Buttons.activeSelf)
						{

							level1Buttons.SetActive(false);
							level1.SetActive(true);

							if(PlayerPrefs.GetInt("CourtRoom_Lvl05_unLock")==1)
							{
								level2Buttons.SetActive(false);
								level2.SetActive(true);
							}

						}
						else if(level2Buttons.activeSelf && PlayerPrefs.GetInt("CourtRoom_Lvl05_unLock")==1){

							level2Buttons.SetActive(false);
							level2.SetActive(true);
							level1.SetActive(true);
						}
						else{
							// No strip was open, so the screen is set to the main menu, overriding
							// the Campaign state the LevelSelect step above may have set.
							m_ActiveScreen = CurrentScreen.eCS_MainMenu;
							currentMenuSelectedOption = SelectedOption.CampaignBack;	
							Camera.main.transform.position = new Vector3(0,0,-100);
							iTween.MoveTo(GameObject.Find("TotalCoinsIcon"), new Vector3(-14.82935f, 8.87138f, 0f), 1f);
							iTween.MoveTo(GameObject.Find("mapScaler"), new Vector3(-16.5087f, 10.86f, 138.5142f), 1f);
							iTween.MoveTo(GameObject.Find("buttonContainer"), new Vector3(-1.02f, 0f, 0), 1f);
							iTween.MoveTo(GameObject.Find("TotalCoinsIcon"), new Vector3(-14.82935f, 8.87138f, 0f), 1f);
							iTween.MoveTo(GameObject.Find("OptionsContainer"), new Vector3(-70f, 3.59f, -24.41279f), 1f);


							iTween.ScaleTo(GameObject.FindGameObjectWithTag("Finish"), iTween.Hash("scale", new Vector3(0.8f, 0.8f, 0.8f), "delay", 1.3f, "time", 1.1f));
						}
					}
				}
				else if (rayHitButton == "Back_GPGS")
					{
					// Exact name match; same steps as the Escape GPGS case.
					m_ActiveScreen = CurrentScreen.eCS_MainMenu;
					Camera.main.transform.position = new Vector3(0f, 0f, -100);
					iTween.MoveTo(GameObject.Find("mapScaler"), new Vector3(-16.5087f, 10.86f, 138.5142f), 1f);
					iTween.MoveTo(GameObject.Find("buttonContainer"), new Vector3(-1.02f, 0f, 0), 1.3f);
					iTween.MoveTo(GameObject.Find("GPGSContainer"), new Vector3(-14f, -20.4f, 16f), 1f);
					iTween.ScaleTo(optionContainer, iTween.Hash("scale", new Vector3(0, 0, 0), "easetype", iTween.EaseType.easeInExpo, "time", 0.4f));
					iTween.MoveTo(GameObject.Find("Title"), new Vector3(3.47f, GameObject.Find("Title").transform.position.y, GameObject.Find("Title").transform.position.z), 1);
					backBtnPressCount += 1;
					}
				else if (rayHitButton == "Back_Settings")
                {
					// Exact name match; same steps as the Escape Settings case.
					m_ActiveScreen = CurrentScreen.eCS_MainMenu;
					Camera.main.transform.position = new Vector3(0f, 0f, -100);
					iTween.MoveTo(GameObject.Find("mapScaler"), new Vector3(-16.5087f, 10.86f, 138.5142f), 1f);
					iTween.MoveTo(GameObject.Find("buttonContainer"), new Vector3(-1.02f, 0f, 0), 1.3f);
					iTween.MoveTo(GameObject.Find("OptionsContainer"), new Vector3(-70f, 3.59f, -24.41279f), 1f);
					iTween.ScaleTo(optionContainer, iTween.Hash("scale", new Vector3(0, 0, 0), "easetype", iTween.EaseType.easeInExpo, "time", 0.4f));
					iTween.MoveTo(GameObject.Find("Title"), new Vector3(3.47f, GameObject.Find("Title").transform.position.y, GameObject.Find("Title").transform.position.z), 1);
					backBtnPressCount += 1;
				}
				else if (rayHitButton == "level1Button")
				{
					// Opens the courtroom strip: the tapped button hides, level1 gives way to
					// level1Buttons, level2 is shown, and mapMover slides to (8.39, 0, 0).
					m_ActiveScreen = CurrentScreen.eCS_LevelSelect;
					AudioManager.Get().PlayAudio(AudioPlayType.eAPT_ButtonClick);
					hit.collider.gameObject.SetActive(false);
					level1Buttons.SetActive(true);
					level2.SetActive(true);
					level1.SetActive(false);
					iTween.MoveTo(GameObject.Find("mapMover"), new Vector3(8.39f, 0f, 0f), 0.6f);
					mapMover refMM = gameObject.GetComponent<mapMover>();
					refMM.onlyX = true;
					currentMenuSelectedOption = SelectedOption.FadeOut;
				}
				else if (rayHitButton == "level2Button")
				{
					m_ActiveScreen = CurrentScreen.eCS_LevelSelect;

					// The palace strip appears only once the bundles are downloaded. Until then
					// OpenLevel2 shows the download bar or starts the download.
					currentMenuSelectedOption = SelectedOption.FadeOut;
					AudioManager.Get().PlayAudio(AudioPlayType.eAPT_ButtonClick);
					hit.collider.gameObject.SetActive(false);

			
					iTween.MoveTo(GameObject.Find("mapMover"), new Vector3(8.39f, 18.4f, 0f), 0.6f);

					mapMover refMM = gameObject.GetComponent<mapMover>();
					refMM.onlyX = true;
					OpenLevel2();

				}

				else if (rayHitButton == "LevelSelection_Courtroom_Level1")
					{
						AudioManager.Get().PlayAudio(AudioPlayType.eAPT_ButtonClick);
						// Courtroom tiles pass levelid 0 to 5, so Level1 loads Tutorial_Level and
						// Level6_A loads CourtRoom_Lvl05.
						level1UpState(0,hit.collider.transform,0);
					}
				else if (rayHitButton == "LevelSelection_Courtroom_Level2")
				{
					AudioManager.Get().PlayAudio(AudioPlayType.eAPT_ButtonClick);
					level1UpState(1, hit.collider.transform, 1);
				}
				else if (rayHitButton == "LevelSelection_Courtroom_Level3")
				{
					AudioManager.Get().PlayAudio(AudioPlayType.eAPT_ButtonClick);
					level1UpState(2, hit.collider.transform, 2);
				}
				else if (rayHitButton == "LevelSelection_Courtroom_Level4")
				{
					AudioManager.Get().PlayAudio(AudioPlayType.eAPT_ButtonClick);
					level1UpState(3, hit.collider.transform, 3);
				}
				else if (rayHitButton == "LevelSelection_Courtroom_Level5")
				{
					AudioManager.Get().PlayAudio(AudioPlayType.eAPT_ButtonClick);
					level1UpState(4, hit.collider.transform, 4);
				}
				else if (rayHitButton =="LevelSelection_Courtroom_Level6_A")
				{
					AudioManager.Get().PlayAudio(AudioPlayType.eAPT_ButtonClick);
					level1UpState(5, hit.collider.transform, 5);
				}
				else if (rayHitButton == "LevelSelection_PalaceGrounds_Level1")
					{
						AudioManager.Get().PlayAudio(AudioPlayType.eAPT_ButtonClick);
						// Palace tiles pass levelid 6 to 10, loading PalaceGrounds_Lvl01 to 05.
						level2UpState(0,hit.collider.transform, 6);
					}
				else if (rayHitButton == "LevelSelection_PalaceGrounds_Level2")
				{
					AudioManager.Get().PlayAudio(AudioPlayType.eAPT_ButtonClick);
					level2UpState(1, hit.collider.transform, 7);
				}
				else if (rayHitButton == "LevelSelection_PalaceGrounds_Level3")
				{
					AudioManager.Get().PlayAudio(AudioPlayType.eAPT_ButtonClick);
					level2UpState(2, hit.collider.transform, 8);
				}
				else if (rayHitButton == "LevelSelection_PalaceGrounds_Level4")
				{
					AudioManager.Get().PlayAudio(AudioPlayType.eAPT_ButtonClick);
					level2UpState(3, hit.collider.transform, 9);
				}
				else if (rayHitButton == "LevelSelection_PalaceGrounds_Level5")
				{
					AudioManager.Get().PlayAudio(AudioPlayType.eAPT_ButtonClick);
					level2UpState(4, hit.collider.transform, 10);
				}

			}

        }
    }

	/// <summary>
	/// Invoked by name from OnGUI 0.3 s after a non-drag event.
	/// </summary>
	public void lateDragOff()
	{
		isdrag = false;
	}

	/// <summary>
	/// OnGUI runs for layout and repaint events as well as input, so almost every frame schedules a
	/// clear of isdrag, while each MouseDrag event sets it again.
	/// </summary>
	public void OnGUI()
	{
		Event e = UnityEngine.Event.current;

		if (e.type == EventType.MouseDrag)
		{
			isdrag = true;
		}
		else
		{
			Invoke("lateDragOff",0.3f);
		}
	}

	void RestAlpha()
	{
		// Shows every tile's medals and times by setting their alpha to 1.
		for (int i = 0; i < LevelStatDetails.Count; i++)
		{
			SetAlphaToZero(LevelStatDetails[i],1f);
		}
	}

	/// <summary>
	/// Puts every tile back to its normal texture and resting scale of -8, and shows all stats. j
	/// pairs each renderer with its normal texture, so level1normal and level2normal must be at
	/// least as long as their renderer arrays.
	/// </summary>
	public void resetLevelTexturesTonormal()
	{
		RestAlpha();

		int j = 0;
		foreach(Renderer child in level1Render)
		{
			child.material.mainTexture = level1normal[j];
			j++;
			// Tiles already at -8 get no new tween.
			if(child.transform.localScale.x!=-8f){
			iTween.ScaleTo(child.gameObject, new Vector3(-8.0f,-8.0f, 1.0f), 0.5f);
			}
		}

		j = 0;
		foreach(Renderer child in level2Render)
		{
			child.material.mainTexture = level2normal[j];
			j++;
			if(child.transform.localScale.x!=-8f){
			iTween.ScaleTo(child.gameObject, new Vector3(-8.0f,-8.0f, 1.0f),0.5f);
			}
		}
	}

	private void OnClick(Button b, string rayHitButton = null)
	{
		// The name comes from b when given, otherwise from rayHitButton. With neither, it stays
		// empty and matches no case.
		string name = string.Empty;
		if (b != null)
		{
			name = 	b.name;
		}
		else if(rayHitButton!=null)
		{
			name = rayHitButton;
		}

		switch (name)
		{
			case "achievementbackButton":
				{
					backButtonsRender[4].material.mainTexture = menuButtonActive;
					break;
				}
			case "backButton":
				{
					backButtonsRender[2].material.mainTexture = menuButtonActive;
					backButtonsRender[4].material.mainTexture = menuButtonActive;
					break;
				}
			case "STORE":
				storeButton.GetComponent<Renderer>().material.mainTexture = storeTex[1];
				menuButtonsRender[6].material.mainTexture = menuButtonActive;
				break;
			// Tile cases act on the shared hit field rather than b, so they use whatever collider
			// the last raycast struck.
			case "LevelSelection_Courtroom_Level1":
				{
					//play animation
					//scale
					level1DownState(0, hit.collider.gameObject);
					break;
				}
			case "LevelSelection_Courtroom_Level2":
				{
					level1DownState(1, hit.collider.gameObject);
					break;
				}
			case "LevelSelection_Courtroom_Level3":
				{
					level1DownState(2, hit.collider.gameObject);
					break;
				}
			case "LevelSelection_Courtroom_Level4":
				{
					level1DownState(3, hit.collider.gameObject);
					break;
				}
			case "LevelSelection_Courtroom_Level5":
				{
					level1DownState(4, hit.collider.gameObject);
					break;
				}
			case "LevelSelection_Courtroom_Level6_A":
				{
					level1DownState(5, hit.collider.gameObject);
					break;
				}
			case "LevelSelection_PalaceGrounds_Level1":
				{
					//play animation
					//scale
					level2DownState(0, hit.collider.gameObject);
					break;
				}
			case "LevelSelection_PalaceGrounds_Level2":
				{
					level2DownState(1, hit.collider.gameObject);
					break;
				}
			case "LevelSelection_PalaceGrounds_Level3":
				{
					level2DownState(2, hit.collider.gameObject);
					break;
				}
			case "LevelSelection_PalaceGrounds_Level4":
				{
					level2DownState(3, hit.collider.gameObject);
					break;
				}
			case "LevelSelection_PalaceGrounds_Level5":
				{
					level2DownState(4, hit.collider.gameObject);
					break;
				}

			case "CAMPAIGN":
				menuButtonsRender[0].material.mainTexture = menuButtonActive;
				break;
			case "SETTINGS":
				menuButtonsRender[1].material.mainTexture = menuButtonActive;
				break;
			case "LEADERBOARDS":
				menuButtonsRender[2].material.mainTexture = menuButtonActive;
				break;
			case "ACHIEVMENTS":
				menuButtonsRender[5].material.mainTexture = menuButtonActive;
				break;
			case "REWARDS":
				menuButtonsRender[7].material.mainTexture = menuButtonActive;
				break;
			case "ControlsButton":
				menuButtonsRender[3].material.mainTexture = menuButtonActive;
				break;
			case "CreditsButton":
				menuButtonsRender[4].material.mainTexture = menuButtonActive;
				break;
			case "Back_Controls":
				backButtonsRender[0].material.mainTexture = menuButtonActive;
				break;
			case "Back_Credits":
				backButtonsRender[1].material.mainTexture = menuButtonActive;
				break;
			case "Back_Settings":
				backButtonsRender[3].material.mainTexture = menuButtonActive;
				break;

		}
	}

	// =============================================================
	public void GameEndInterstitial()
	{
		// Quits only when isGameEndInterstitial is true; otherwise the call does nothing.
		// Application.Quit has no effect in the editor.
		if (isGameEndInterstitial)
		{
			Application.Quit();
		}
		
	
	}

	// =============================================================
	public void WatchVideoAdCallback(bool isVideoPlayed)
	{
		// A played video adds 100 coins, so 50 becomes 150, and the label is refreshed from the
		// saved value.
		if (isVideoPlayed)
		{
			PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0) + 100);
			coinText.text = PlayerPrefs.GetInt("TotalCoins", 0) +"";
		}
	}

	// =============================================================
	public void RewardScreenBackButton()
	{
		// Closes the rewards panel and slides the menu pieces back. Unlike most back paths, it
		// leaves backBtnPressCount unchanged.
		m_ActiveScreen = CurrentScreen.eCS_MainMenu;
		GlobalHelper.FindChildGameObject(canvas, "RewardsPanel", true).SetActive(false);
		iTween.MoveTo(GameObject.Find("mapScaler"), new Vector3(-16.5087f, 10.86f, 138.5142f), 1f);
		iTween.MoveTo(GameObject.Find("buttonContainer"), new Vector3(-1.95f, 0f, 0), 1f);
		iTween.MoveTo(GameObject.Find("TotalCoinsIcon"), new Vector3(-14.82935f, 8.87138f, 0f), 1f);
		iTween.MoveTo(GameObject.Find("OptionsContainer"), new Vector3(-70f, 3.59f, -24.41279f), 1f);
	}
}
