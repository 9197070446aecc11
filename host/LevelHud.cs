// A level's HUD and end screens: the object named and tagged HUD (HUD, StatTracker, ScorecardScreen), the UI camera
// tagged UIHealthCam with three3dHud and the colliders and count labels it raycasts and reads (the count labels are
// named by their PlayerPrefs keys), the in-game achievement banner, the tutorial's comic panels and power-up popup, and
// the prefabs the level's code loads (EconomyVisual, CatapultTutorial). Also the main menu's rewards screen and
// achievements list.
using Privador.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>
		/// The generic Resources.Load gives null when no texture sits at the path.
		/// </summary>
		static Texture Art(string path) { return Resources.Load<Texture>(path); }

		// A part of the UI camera's view that its raycasts hit by name: a renderer and a box collider.
		static GameObject HudBox(string name, Transform parent, float x, float y, float size = 16f, Texture tex = null)
		{
			// The box collider is size by size by 1 and sits at z 0 in its parent. Each renderer
			// gets its own material instance for its texture.
			var go = Make(name, parent, typeof(MeshRenderer), typeof(BoxCollider));
			go.transform.localPosition = new Vector3(x, y, 0f);
			go.GetComponent<BoxCollider>().size = new Vector3(size, size, 1f);
			go.GetComponent<Renderer>().material.mainTexture = tex;
			return go;
		}

		static TextMesh HudLabel(string name, Transform parent, float x, float y, string text = "")
		{
			var go = Make(name, parent, typeof(MeshRenderer), typeof(TextMesh));
			// z -1 puts a label one unit nearer the camera than boxes at z 0, so it draws over its
			// box.
			go.transform.localPosition = new Vector3(x, y, -1f);
			go.GetComponent<TextMesh>().text = text;
			return go.GetComponent<TextMesh>();
		}

		static GameObject HudPanel(string name, Transform parent)
		{
			// Panels start hidden; three3dHud receives references to them further down.
			var go = Make(name, parent);
			go.SetActive(false);
			return go;
		}

		static partial void BuildLevelHud(string scene)
		{
			// BuildLevel calls this after BuildHero, so the Player-tagged hero exists. The
			// gratification step at the end needs it.
			GameObject player = GameObject.FindGameObjectWithTag("Player");
			// One button texture serves most HUD controls. The smear and background are shared by
			// the catapult tutorial and the scorecard.
			Texture button = Art("HUD/Button"), smear = Art("Scorecard/BloodSmear"), background = Art("Scorecard/Background");

			Engine.Prefab("EconomyVisual", () =>
			{
				var go = new GameObject("EconomyVisual");
				var coins = go.AddComponent<EconomyVisual>();
				coins.TestTexture = Art("HUD/Coin");
				coins.TextureRect = new Rect(0.5f, 0.45f, 0.04f, 0.08f);
				coins.TextRect = new Rect(0.56f, 0.45f, 0.1f, 0.06f);
				return go;
			});
			// Only the two levels with enemy catapults get the catapult tutorial prefab.
			if (scene == "PalaceGrounds_Lvl04" || scene == "PalaceGrounds_Lvl05")
				Engine.Prefab("CatapultTutorial", () =>
				{
					var go = new GameObject("CatapultTutorial");
					var screen = go.AddComponent<cataPultTutorialScreen>();
					screen.BgRect = new Rect(0.5f, 0.5f, 1f, 1f);
					screen.TitleSmearRect = new Rect(0.5f, 0.3f, 0.5f, 0.12f);
					screen.TitleRect = new Rect(0.5f, 0.3f, 0.5f, 0.1f);
					screen.TextContentRect = new Rect(0.5f, 0.5f, 0.7f, 0.15f);
					screen.ButtonRect = new Rect(0.5f, 0.75f, 0.2f, 0.1f);
					screen.BgTexture = background;
					screen.SmearTexture = smear;
					return go;
				});
			// The music handler prefab is handed to the HUD below.
			var music = Engine.Prefab("BgMusicHandler", () => new GameObject("BgMusicHandler", typeof(AudioSource), typeof(MenuBGMusicHandler)));

			// The UI camera, far above the level so its rays meet only the HUD's colliders. It sees 200 units high.
			var camGo = new GameObject("UICamera", typeof(Camera)) { tag = "UIHealthCam" };
			// With the container 50 units ahead of the camera, HUD objects lie at world z 0, in a
			// view spanning y 9900 to 10100.
			camGo.transform.position = new Vector3(0f, 10000f, -50f);
			var cam = camGo.GetComponent<Camera>();
			cam.orthographic = true;
			cam.orthographicSize = 100f;
			// Depth 1 draws this camera after cameras of lower depth.
			cam.depth = 1f;
			var ui = Make("uiContainer", camGo.transform).transform;
			ui.localPosition = new Vector3(0f, 0f, 50f);
			// The up and down textures, shared by all six armoury buttons.
			Texture[] pressed = { button, Art("HUD/ButtonDown") };

			// In game: pause, the four shoot buttons (one shown at a time, arrow counts under the special ones), swap,
			// zoom, duck and get up, the traversal arrows, and the support and potion buttons with their counts.
			var inGame = Make("ingameUI", ui).transform;
			HudBox("pause", inGame, 160f, 85f);
			string[] shootNames = { "ShootNormal", "ShootExpTip", "ShootTriple", "ShootrapidFire" };
			var shoot = new GameObject[4];
			// All four shoot boxes share one 24-unit spot, and only ShootNormal stays active. Each
			// special count label is a child of its button, so it hides with it.
			for (int i = 0; i < 4; i++) shoot[i] = HudBox(shootNames[i], inGame, 150f, -70f, 24f);
			TextMesh expHud = HudLabel("explosiveTipCount", shoot[1].transform, 0f, -16f);
			TextMesh splitHud = HudLabel("splitShotCount", shoot[2].transform, 0f, -16f);
			TextMesh rapidHud = HudLabel("rapidFireCount", shoot[3].transform, 0f, -16f);
			for (int i = 1; i < 4; i++) shoot[i].SetActive(false);
			HudBox("swap", inGame, 110f, -85f);
			HudBox("zoom", inGame, 150f, -25f);
			// Duck and GetUp share a spot. GetUp starts hidden, so only one shows at a time.
			var duck = HudBox("duck", inGame, -150f, -70f, 24f);
			var getUp = HudBox("GetUp", inGame, -150f, -70f, 24f);
			getUp.SetActive(false);
			var left = HudBox("left", inGame, -165f, 0f);
			var right = HudBox("right", inGame, 165f, 0f);
			// Each count label sits 10 units under its button.
			TextMesh catapultHud = HudLabel("catapultCount", HudBox("catapultButtonHUD", inGame, -60f, -85f).transform, 0f, -10f);
			TextMesh potionHud = HudLabel("healthPotionCount", HudBox("healthpotionButtonHUD", inGame, 0f, -85f).transform, 0f, -10f);
			TextMesh roaHud = HudLabel("reginofFireCount", HudBox("reginoffireButtonHUD", inGame, 60f, -85f).transform, 0f, -10f);
			var catapultLock = Make("CatapultLock", inGame);
			var roaLock = Make("ROALock", inGame);
			TextMesh status = HudLabel("StatusText", inGame, 0f, 60f);

			// The catapult's fire button (shown by the player's code while the catapult support runs) and its hint.
			var fireCatapult = HudBox("ShootCatapult", ui, 150f, -70f, 4.5f);
			fireCatapult.SetActive(false);
			HudPanel("CatapultText", ui);

			var pause = HudPanel("pauseMenu", ui).transform;
			string[] pauseNames = { "resume", "restartGame", "weapons", "options", "quit" };
			// The items stack from y 40 in steps of 25: 40, 15, -10, -35 and -60.
			for (int i = 0; i < pauseNames.Length; i++) HudBox(pauseNames[i], pause, 0f, 40f - 25f * i, 20f);
			HudBox("sound", pause, -60f, -85f);
			HudBox("music", pause, 60f, -85f);

			var coinsBar = HudPanel("coinsContainer", ui).transform;
			var coinIcon = HudBox("CoinsIcon", coinsBar, 140f, 85f, 12f, Art("HUD/Coin"));
			TextMesh coins = HudLabel("TotalCoins", coinsBar, 165f, 85f);

			// The armoury: the six items (two taps buy one), their counts, and back.
			var armoury = HudPanel("weaponContainer", ui).transform;
			string[] itemNames = { "catapultButton", "explosiveTipButton", "healthpotionButton", "rapidFireButton", "reginoffireButton", "splitShotButton" };
			string[] countKeys = { "catapultCount", "explosiveTipCount", "healthPotionCount", "rapidFireCount", "reginofFireCount", "splitShotCount" };
			var items = new GameObject[6];
			var counts = new TextMesh[6];
			for (int i = 0; i < 6; i++)
			{
				// Columns fall at x -100, 0 and 100, and rows at 30 and -30. A size of 1 times the
				// 25 scale gives a 25-unit collider, and the label's -0.4 becomes 10 units below
				// centre.
				items[i] = HudBox(itemNames[i], armoury, -100f + 100f * (i % 3), i < 3 ? 30f : -30f, 1f, button);
				items[i].transform.localScale = new Vector3(25f, 25f, 1f);
				// Index i names the same item in itemNames and countKeys, and the three3dHud
				// assignments below use the same indices.
				counts[i] = HudLabel(countKeys[i], items[i].transform, 0f, -0.4f);
			}
			// The armoury and the options screen each hold a box named backtoPause.
			HudBox("backtoPause", armoury, -160f, 85f);
			var prompt = HudPanel("storeConfirmationPopup", ui).transform;
			HudBox("storeConfrYes", prompt, -30f, -75f);
			HudBox("storeConfrNo", prompt, 30f, -75f);
			var noCoins = HudBox("NoCoinsIndicator", ui, 0f, 65f, 1f);
			// With its collider disabled, raycasts do not hit the indicator while it shows.
			noCoins.GetComponent<BoxCollider>().enabled = false;
			noCoins.SetActive(false);
			var inApp = HudPanel("inAppObject", ui).transform;
			HudBox("backToGame", inApp, -160f, 85f);

			// Index 0 holds the off texture and index 1 the on texture.
			Texture[] soundTex = { Art("HUD/SoundOff"), Art("HUD/SoundOn") }, musicTex = { Art("HUD/MusicOff"), Art("HUD/MusicOn") };
			var options = HudPanel("optionsScreen", ui).transform;
			HudBox("Sound", options, -60f, 20f, 20f);
			HudBox("Muzik", options, 60f, 20f, 20f);
			HudLabel("Text", HudBox("GameMode", options, 0f, -20f, 20f).transform, 0f, 0f);
			HudBox("Controls", options, 0f, -50f, 20f);
			HudBox("backtoPause", options, -160f, 85f);
			var controls = HudPanel("controlScreen", ui).transform;
			HudBox("Back_Control_Options", controls, -160f, 85f);
			var quit = HudPanel("forfiet", ui).transform;
			HudBox("yes", quit, -30f, 0f, 20f);
			HudBox("no", quit, 30f, 0f, 20f);
			var defeated = HudPanel("DeafeatedScreen", ui).transform;
			HudBox("Retry", defeated, -40f, -40f, 20f);
			HudBox("quitToMM", defeated, 40f, -40f, 20f);

			// The three3dHud on the UI camera receives every panel, button and label built above.
			var hud3d = camGo.AddComponent<three3dHud>();
			hud3d.targetCamera = cam;
			hud3d.uiContainer = ui.gameObject;
			hud3d.inGameUI = inGame.gameObject;
			hud3d.shootButtons = shoot;
			hud3d.crounch = new[] { duck, getUp };
			hud3d.leftButton = left;
			hud3d.rightButton = right;
			hud3d.CatapultButon = fireCatapult;
			hud3d.CatapultLock = catapultLock;
			hud3d.ROALock = roaLock;
			hud3d.statusTextMesh = status;
			hud3d.pauseMenu = pause.gameObject;
			hud3d.coinsContainer = coinsBar.gameObject;
			hud3d.coinsText = coins;
			hud3d.coinIcon = coinIcon;
			hud3d.weaponContainer = armoury.gameObject;
			hud3d.storeConfirmationPopup = prompt.gameObject;
			hud3d.NoCoinsIndicator = noCoins;
			hud3d.inAppObject = inApp.gameObject;
			hud3d.optionsScreen = options.gameObject;
			hud3d.controlScreen = controls.gameObject;
			hud3d.forfiet = quit.gameObject;
			hud3d.DeafeatedScreen = defeated.gameObject;
			hud3d.soundTex = soundTex;
			hud3d.musicTex = musicTex;
			hud3d.gameModeTextures = new[] { Art("HUD/Swipe"), Art("HUD/Tap") };
			hud3d.buyButton = new[] { Art("HUD/BuyButton") };
			hud3d.catapultButton = items[0];
			hud3d.explosiveTipButton = items[1];
			hud3d.healthpotionButton = items[2];
			hud3d.rapidFireButton = items[3];
			hud3d.reginoffireButton = items[4];
			hud3d.splitShotButton = items[5];
			// All six buttons share one array, so changing an element changes it for all of them.
			hud3d.catapultButtonTex = hud3d.explosiveTipButtonTex = hud3d.healthpotionButtonTex = pressed;
			hud3d.rapidFireButtonTex = hud3d.reginoffireButtonTex = hud3d.splitShotButtonTex = pressed;
			hud3d.catapultButtonTextMesh = counts[0];
			hud3d.explosiveTipButtonTextMesh = counts[1];
			hud3d.healthpotionButtonTextMesh = counts[2];
			hud3d.rapidFireButtonTextMesh = counts[3];
			hud3d.reginoffireButtonTextMesh = counts[4];
			hud3d.splitShotButtonTextMesh = counts[5];
			hud3d.catapultButtonTextMeshHUD = catapultHud;
			hud3d.explosiveTipButtonTextMeshHUD = expHud;
			hud3d.healthpotionButtonTextMeshHUD = potionHud;
			hud3d.rapidFireButtonTextMeshHUD = rapidHud;
			hud3d.reginoffireButtonTextMeshHUD = roaHud;
			hud3d.splitShotButtonTextMeshHUD = splitHud;

			// The crosshair the HUD copies for its zoom and damage overlays.
			var crosshair = new GameObject("Crosshair", typeof(GUITexture)).GetComponent<GUITexture>();
			// A GUITexture reads its position in viewport units, so (0.5, 0.5) is the screen
			// centre.
			crosshair.transform.position = new Vector3(0.5f, 0.5f, 0f);
			crosshair.texture = Art("HUD/CrossHair");

			// The HUD object, built inactive so its inspector values are set before HUD.Awake copies the crosshair.
			var hudGo = new GameObject("HUD") { tag = "HUD" };
			hudGo.SetActive(false);
			var hud = hudGo.AddComponent<HUD>();
			hud._player = player;
			hud._guiTexture = crosshair;
			hud.BgmusicHandler = music;
			// One texture covers most HUD buttons.
			hud.L_btnTexture = hud.R_btnTexture = hud.SingleArrowTexture = hud.RapidArrowTexture = hud.SplitArrowTexture = button;
			hud.ExploArrowTexture = hud.SwapTexture = hud.Crouch_btnTexture = hud.GetUp_btnTexture = hud.zoom_btnTexture = button;
			hud.catapult_Texture = hud.ROA_Texture = hud.Pause_Texture = hud.SplitCH_Texture = button;
			hud.focusEff_Texture = Art("HUD/FocusEffect");
			hud.SplitShotCrossHair = Art("HUD/SplitCrossHair");
			hud.ExplosiveCrossHair = Art("HUD/ExplosiveCrossHair");
			hud.RapidCrossHair = Art("HUD/RapidCrossHair");
			hud.m_ArrowDamage = Art("HUD/ArrowDamage");
			hud.m_AxeDamage = Art("HUD/AxeDamage");
			hud.m_AxeDamage2 = Art("HUD/AxeDamage2");
			hud.m_SpearDamage = Art("HUD/SpearDamage");
			hud.m_BombDamage = Art("HUD/BombDamage");
			hud.m_BloodSplatter = Art("HUD/BloodSplatter");
			// StatTracker and ScorecardScreen sit on the same inactive object, so they wake
			// together with HUD.
			hudGo.AddComponent<StatTracker>();
			var card = hudGo.AddComponent<ScorecardScreen>();
			card.m_BackGround = background;
			card.m_bloodSmearTexture = smear;
			card.m_MedalBronze = Art("Scorecard/MedalBronze");
			card.m_MedalSilver = Art("Scorecard/MedalSilver");
			card.m_MedalGold = Art("Scorecard/MedalGold");
			card.m_coinsTexture = Art("Scorecard/Coins");
			card.m_UnlockIcon1 = Art("Scorecard/UnlockROA");
			card.m_UnlockIcon2 = Art("Scorecard/UnlockCatapult");
			card.levelUnlockIcon = Art("Scorecard/UnlockLocation");
			// Rects are fractions of the screen around their centre.
			card.m_titleSmearRect = new Rect(0.5f, 0.12f, 0.5f, 0.15f);
			card.m_titleRect = new Rect(0.5f, 0.12f, 0.5f, 0.1f);
			card.m_SubtitleRect = new Rect(0.5f, 0.22f, 0.6f, 0.06f);
			card.m_timeRect = new Rect(0.5f, 0.3f, 0.3f, 0.06f);
			card.m_statsRect = new Rect(0.35f, 0.42f, 0.2f, 0.06f);
			// The gaps between stats columns and rows, as fractions of the screen.
			card.m_statsColumnDifference = 0.1f;
			card.m_statsRowDifference = 0.15f;
			card.m_FinalMedalRect = new Rect(0.8f, 0.5f, 0.12f, 0.2f);
			card.m_FinalMedalLabelRect = new Rect(0.8f, 0.36f, 0.2f, 0.06f);
			card.m_coinsTitleRect = new Rect(0.4f, 0.74f, 0.2f, 0.06f);
			card.m_coinsIconRect = new Rect(0.53f, 0.74f, 0.04f, 0.06f);
			card.m_coinsNumberRect = new Rect(0.62f, 0.74f, 0.12f, 0.06f);
			card.m_MainMenuButton = new Rect(0.25f, 0.88f, 0.18f, 0.08f);
			card.m_RestartButton = new Rect(0.5f, 0.88f, 0.18f, 0.08f);
			card.m_NextlevelButton = new Rect(0.75f, 0.88f, 0.18f, 0.08f);
			card.m_facebookShareTitle = new Rect(0.5f, 0.4f, 0.7f, 0.08f);
			card.m_facebookShareButton = new Rect(0.5f, 0.55f, 0.15f, 0.12f);
			card.m_facebookShareButtonTitle = new Rect(0.5f, 0.65f, 0.15f, 0.05f);
			card.m_SkipButton = new Rect(0.5f, 0.8f, 0.18f, 0.08f);
			card.m_UnlockIconRect = new Rect(0.5f, 0.45f, 0.15f, 0.25f);
			card.m_IconTitleImageRect = new Rect(0.5f, 0.63f, 0.35f, 0.08f);
			card.m_IconTitleTextRect = new Rect(0.5f, 0.63f, 0.35f, 0.06f);
			card.m_IconSubTitleTextRect = new Rect(0.5f, 0.73f, 0.7f, 0.08f);
			card.m_ContinueButtonRect = new Rect(0.5f, 0.88f, 0.18f, 0.08f);
			// The scorecard's achievement screen gets four fresh default styles.
			var achievements = card.m_achievementScreen;
			achievements.style = new GUIStyle();
			achievements.ButtonGuiStyle = new GUIStyle();
			achievements.AchievementTitleStyle = new GUIStyle();
			achievements.AchievementSubTitleTitleStyle = new GUIStyle();
			// Activating the object wakes HUD, StatTracker and ScorecardScreen with all their
			// fields set.
			hudGo.SetActive(true);

			// BuildHero already added this component; the ?? adds another only if the lookup gives
			// null.
			var gratification = player.GetComponent<PlayerGratification>() ?? player.AddComponent<PlayerGratification>();
			gratification.m_BloodSmearRef = smear;
			// An empty GUISkin made at runtime.
			gratification.m_GUISkin = ScriptableObject.CreateInstance<GUISkin>();

			// The achievement banner, at the top of the UI camera's view, and the J key's test unlock.
			var banner = Engine.Prefab("InGameAchievement", () =>
			{
				var go = new GameObject("InGameAchievement");
				// The UI camera is at y 10000 with a half height of 100, so y 10080 sits near the
				// top edge. z 0 is the HUD plane.
				go.transform.position = new Vector3(0f, 10080f, 0f);
				var block = go.AddComponent<inGameAchivementBlock>();
				block.iconRender = Make("Icon", go.transform, typeof(MeshRenderer)).GetComponent<Renderer>();
				block.titleText = HudLabel("Title", go.transform, 10f, 0f);
				return go;
			});
			// testAchievement comes with the new object, and Achivement is added after it.
			var unlocks = new GameObject("Achievements", typeof(testAchievement)).AddComponent<Achivement>();
			unlocks.inGameAchivement = banner;
			// 18 slots, each loaded from the same icon path.
			unlocks.icons = new Texture[18];
			for (int i = 0; i < unlocks.icons.Length; i++) unlocks.icons[i] = Art("Achievements/Icon");

			// Only the tutorial gets the comic panels and the popup.
			if (scene == "Tutorial_Level") BuildTutorial(cam);
		}

		// The tutorial's comic panels (Next, Previous, Skip) in front of the HUD, and the power-up popup.
		static void BuildTutorial(Camera cam)
		{
			// The comic panels sit 40 ahead of the UI camera, 10 nearer than the HUD container at
			// 50, so they cover it.
			var panels = Make("_3dHUD", cam.transform).transform;
			panels.localPosition = new Vector3(0f, 0f, 40f);
			HudBox("NextButton", panels, 140f, -85f, 20f);
			HudBox("PrevButton", panels, -140f, -85f, 20f);
			HudBox("SkipButton", panels, 160f, 85f, 20f);
			// The 400-unit wall sits 2 behind the buttons, with TutorialBGWall at 1 between them.
			HudBox("BGWall", panels, 0f, 0f, 400f).transform.localPosition = new Vector3(0f, 0f, 2f);
			Make("TutorialBGWall", panels, typeof(MeshRenderer)).transform.localPosition = new Vector3(0f, 0f, 1f);
			Make("Directional light", panels, typeof(Light));
			var lvlMgr = new GameObject("TutorialLvlMgr").AddComponent<TutorialLvlMgr>();
			lvlMgr._3dHUD = panels;
			// The spawner exists already, because BuildLevel makes it before calling
			// BuildLevelHud.
			lvlMgr._AISpawner = GameObject.FindGameObjectWithTag("AISpawn");
			lvlMgr._ComicPanelTextures = new Texture[8];
			// Index i loads Comic(i + 1), giving Comic1 to Comic8.
			for (int i = 0; i < 8; i++) lvlMgr._ComicPanelTextures[i] = Art("Tutorial/Comic" + (i + 1));

			var canvas = Make("TutorialCanvas", null, typeof(RectTransform));
			var popup = Make("TutorialPopup", canvas.transform, typeof(RectTransform));
			var holder = Make("Holder", Make("BG", popup.transform, typeof(RectTransform), typeof(Image)).transform, typeof(RectTransform));
			var powerup = UIButton("Powerup", "", Make("MessagePanel", holder.transform, typeof(RectTransform)).transform);
			// The popup starts hidden.
			popup.SetActive(false);
			// BuildLevel finds this component by type after this method returns.
			var uiMgr = panels.gameObject.AddComponent<TutorialUIMgr>();
			uiMgr._lvlMgr = lvlMgr.transform;
			uiMgr._uiCam = cam;
			uiMgr.tutorialPopup = popup.transform;
			uiMgr.reginOfArrowsSprite = Resources.Load<Sprite>("Tutorial/PowerupROA");
			// Tapping the popup's Powerup button calls the manager's handler.
			powerup.GetComponent<Button>().onClick.AddListener(uiMgr.PowerupPopupHandler);
		}

		// The rewards and tasks screen (with the StatTracker its counts come from) and the achievements list prefab
		// the 3D menu instantiates.
		static partial void BuildMenuRewards(GameObject canvas)
		{
			// The menu gets a StatTracker of its own for the rewards screen's counts.
			new GameObject("StatTracker", typeof(StatTracker));
			// The task list loads once and is kept across loads.
			RewardSystem rewards = RewardSystem.Instance;
			// Built inactive so its children exist before the screen's Awake hooks their buttons.
			var panel = Make("RewardsPanel", canvas.transform, typeof(RectTransform));
			panel.SetActive(false);
			// A row template with ID, title, subtask, reward text and image, status bar, claim
			// button and completed label.
			var item = Make("ItemTemplate", panel.transform, typeof(RectTransform));
			UIText("ID", "", item.transform);
			UIText("Title", "", item.transform);
			UIText("SubTaskDesc", "", item.transform);
			UIText("RewardsTxt", "Reward", item.transform);
			UIText("Reward", "", item.transform);
			Make("RewardImg", item.transform, typeof(RectTransform), typeof(Image));
			UIText("TaskStatus", "", Make("StatusBar", item.transform, typeof(RectTransform), typeof(Slider)).transform);
			UIButton("ClaimBtn", "CLAIM", item.transform);
			UIText("Completed", "COMPLETED", item.transform);
			// The list keeps its first child when it rebuilds the rows.
			Make("Top", Make("ItemsParent", panel.transform, typeof(RectTransform)).transform, typeof(RectTransform));
			UIButton("FBLogin", "LOGIN", panel.transform);
			UIButton("FBShare", "SHARE", panel.transform);
			UIButton("FBInvite", "INVITE", panel.transform);
			UIButton("Back", "BACK", panel.transform);
			// Added while the panel is inactive, so RewardsUI's Awake waits until the panel is
			// first activated.
			panel.AddComponent<RewardsUI>().screenID = Privador.UI.UIEnums.UIScreenID.Rewards;

			var block = Engine.Prefab("AchievementBlock", () =>
			{
				var go = new GameObject("AchievementBlock");
				var b = go.AddComponent<achivementBlock>();
				// The heading sits above the centre line, the subtext below it, and the coins to
				// the right.
				b.heading = HudLabel("heading", go.transform, -2f, 0.5f);
				b.subtext = HudLabel("subtext", go.transform, -2f, -0.5f);
				b.coins = HudLabel("coins", go.transform, 6f, 0f);
				b.iconRenderer = Make("icon", go.transform, typeof(MeshRenderer)).GetComponent<Renderer>();
				b.lockedObject = HudLabel("locked", go.transform, 0f, 0f, "LOCKED").gameObject;
				return go;
			});
			var list = Engine.Prefab("AchievementsList", () =>
			{
				var go = new GameObject("AchievementsList");
				var creator = go.AddComponent<achivementBlockCreator>();
				creator.achivementBlockObj = block;
				// 12 icon slots, each loaded from the same path. The list scrolls at speed 10 with
				// a scroll time of 0.05.
				creator.achiveIcons = new Texture[12];
				for (int i = 0; i < 12; i++) creator.achiveIcons[i] = Art("Achievements/Icon");
				creator.scrollSpeed = 10f;
				creator.scrollTime = 0.05f;
				return go;
			});
			// Needs a mainMenuNew in the scene. Without one, the lookup gives null and the
			// assignment throws NullReferenceException.
			Object.FindObjectOfType<mainMenuNew>().achiveCreator = list;
		}
	}
}
