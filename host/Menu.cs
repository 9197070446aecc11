// The MainMenu scene: the 3D menu (mainMenuNew on the main camera, its named button colliders, the options, credits
// and Play Games panels, the campaign map seen from x 10000) and the uGUI screens under one UIScreenManager (MenuUI
// shown first), with the prefabs and inspector values their code needs.
using System;
using System.Collections.Generic;
using Privador.UI;
using Privador.UI.UIEnums;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>
		/// These three are declared without bodies here. A partial method that no part of the class
		/// implements makes its calls do nothing, and in that case the ref call below leaves
		/// LeaderBoardScreenPrefab as it was.
		/// </summary>
		static partial void BuildCoinShop(Transform menuRoot);
		static partial void BuildLeaderboardPrefab(ref GameObject prefab);
		static partial void BuildMenuRewards(GameObject canvas);

		/// <summary>
		/// The indexer assignment replaces any builder already stored under "MainMenu" rather than
		/// throwing on a duplicate key.
		/// </summary>
		static partial void RegisterMenu() { s_Builders["MainMenu"] = BuildMainMenu; }

		/// <summary>
		/// Each texture is 1 by 1 and differs from the others only by its name, so the code that
		/// reads these fields tells them apart by name.
		/// </summary>
		static Texture2D MenuTex(string name) { return new Texture2D(1, 1) { name = name }; }
		/// <summary>
		/// Index 0 is the off state and index 1 the on state; MenuPair("store") gives { store_off,
		/// store_on }.
		/// </summary>
		static Texture[] MenuPair(string name) { return new Texture[] { MenuTex(name + "_off"), MenuTex(name + "_on") }; }
		/// <summary>
		/// Gives the same off/on pair as sprites. Each sprite covers the whole 1 by 1 texture, with
		/// its pivot at the bottom-left corner.
		/// </summary>
		static Sprite[] MenuSprites(string name)
		{
			return new[] { Sprite.Create(MenuTex(name + "_off"), new Rect(0, 0, 1, 1), Vector2.zero), Sprite.Create(MenuTex(name + "_on"), new Rect(0, 0, 1, 1), Vector2.zero) };
		}
		/// <summary>
		/// Numbering starts at 1, so MenuTexs("palace_normal", 5) fills indices 0 to 4 with
		/// palace_normal1 to palace_normal5. A count of 0 returns an empty array.
		/// </summary>
		static Texture[] MenuTexs(string name, int count)
		{
			var t = new Texture[count];
			for (int i = 0; i < count; i++) t[i] = MenuTex(name + (i + 1));
			return t;
		}

		// A 3D button: a renderer and a box collider the menu's raycasts hit by name.
		static GameObject MenuBox(string name, Transform parent, Vector3 local, Vector3 size)
		{
			var go = Make(name, parent, typeof(MeshRenderer), typeof(BoxCollider));
			go.transform.localPosition = local;
			go.GetComponent<BoxCollider>().size = size;
			return go;
		}

		/// <summary>
		/// Callers keep the returned object's TextMesh rather than the GameObject so they can
		/// rewrite the text later.
		/// </summary>
		static GameObject MenuLabel(string name, Transform parent, Vector3 local, string text)
		{
			var go = Make(name, parent, typeof(MeshRenderer), typeof(TextMesh));
			go.transform.localPosition = local;
			go.GetComponent<TextMesh>().text = text;
			return go;
		}

		/// <summary>
		/// Builds everything in one pass. The menu prefabs are registered first, and mainMenuNew's
		/// fields are filled before the canvas is assigned to it. MenuUI is switched on last, so
		/// every field a screen reads is already set when it first wakes.
		/// </summary>
		static void BuildMainMenu()
		{
			RegisterMenuPrefabs();

			// The main camera: z -100 looks at the menu, x 10000 at the campaign map, x 20000 at the coin shop.
			var cam = new GameObject("Main Camera", typeof(Camera), typeof(BoxCollider)) { tag = "MainCamera" };
			cam.transform.position = new Vector3(0f, 0f, -100f);
			cam.GetComponent<Camera>().fieldOfView = 22f;
			// This is a thin 100 by 100 slab centred one unit ahead of the camera. It starts
			// disabled, so rays from the camera reach the buttons behind it.
			var blocker = cam.GetComponent<BoxCollider>();
			blocker.center = new Vector3(0f, 0f, 1f);
			blocker.size = new Vector3(100f, 100f, 0.1f);
			blocker.enabled = false;

			var audio = new GameObject("AudioObject");
			// The object is inactive while AudioManager is added and given its clips, so its Awake
			// sees both clips once the object is reactivated.
			audio.SetActive(false);
			audio.AddComponent<AudioSource>();
			var audioManager = audio.AddComponent<AudioManager>();
			audioManager.m_AudioFiles.m_MainMenuBG = new AudioClip { name = "MainMenuBG", length = 60f };
			audioManager.m_AudioFiles.m_ButtonClick = new AudioClip { name = "ButtonClick", length = 0.2f };
			audio.SetActive(true);

			var menuRoot = new GameObject("Menu").transform;

			// The main menu's buttons.
			var container = Make("buttonContainer", menuRoot);
			container.transform.position = new Vector3(-1.02f, 0f, 0f);
			var size = new Vector3(7f, 2.4f, 1f);
			string[] names = { "CAMPAIGN", "SETTINGS", "LEADERBOARDS", "ACHIEVMENTS", "REWARDS", "GPGSBtn" };
			var menuButtons = new Dictionary<string, GameObject>();
			// Buttons are spaced 3 units apart from y 9 down: CAMPAIGN at 9, SETTINGS at 6, and
			// GPGSBtn at -6. A 2.4-high box leaves a 0.6 gap between neighbours. The dictionary
			// keeps the names exactly as written, ACHIEVMENTS included.
			for (int i = 0; i < names.Length; i++) menuButtons[names[i]] = MenuBox(names[i], container.transform, new Vector3(0f, 9f - 3f * i, 0f), size);
			// STORE and the coin icon hang from menuRoot, not from buttonContainer, so the
			// container's x offset of -1.02 does not apply to them.
			var store = MenuBox("STORE", menuRoot, new Vector3(24.95434f, -7.570f, 0f), size);
			var coins = MenuBox("TotalCoinsIcon", menuRoot, new Vector3(-14.82935f, 8.87138f, 0f), size);
			// The coin label starts empty; it is handed to mainMenuNew as coinText.
			var coinText = MenuLabel("CoinsText", coins.transform, Vector3.zero, "").GetComponent<TextMesh>();
			Make("Title", menuRoot).transform.position = new Vector3(3.47f, 15f, 0f);
			var mapScaler = Make("mapScaler", menuRoot);
			mapScaler.transform.position = new Vector3(-16.5087f, 10.86f, 138.5142f);
			var finish = Make("mapImage", mapScaler.transform, typeof(MeshRenderer));
			finish.tag = "Finish";
			finish.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);

			// Settings, controls and credits.
			var options = Make("OptionsContainer", menuRoot);
			options.transform.position = new Vector3(-70f, 3.59f, -24.41279f);
			// A zero scale hides the panel and shrinks its colliders to nothing, while every child
			// stays active and keeps its references.
			options.transform.localScale = Vector3.zero;
			var music = MenuBox("MusicButton", options.transform, new Vector3(0f, 4f, 0f), size);
			var musicText = MenuLabel("Text", music.transform, Vector3.zero, "MUSIC").GetComponent<TextMesh>();
			var sound = MenuBox("SoundButton", options.transform, new Vector3(0f, 1f, 0f), size);
			var soundText = MenuLabel("Text", sound.transform, Vector3.zero, "SOUND").GetComponent<TextMesh>();
			var controls = MenuBox("ControlsButton", options.transform, new Vector3(0f, -2f, 0f), size);
			var creditsButton = MenuBox("CreditsButton", options.transform, new Vector3(0f, -5f, 0f), size);
			var backSettings = MenuBox("Back_Settings", options.transform, new Vector3(0f, -8f, 0f), size);
			var controlScreen = Make("ControlScreen", menuRoot);
			controlScreen.transform.position = new Vector3(-5f, 0f, -10f);
			controlScreen.transform.localScale = Vector3.zero;
			// Back_Controls and Back_Credits share one position and size, so their colliders
			// overlap exactly.
			var backControls = MenuBox("Back_Controls", menuRoot, new Vector3(-120.97f, -7.33f, 25.027f), size);
			var backCredits = MenuBox("Back_Credits", menuRoot, new Vector3(-120.97f, -7.33f, 25.027f), size);
			var creditsScreen = Make("CreditsScreen", menuRoot);
			creditsScreen.transform.position = new Vector3(-50f, -20f, 0f);
			// The screen is inactive while Credits is added and filled. Credits is then disabled
			// before reactivation, so its Awake runs with its fields set, while OnEnable and
			// Update wait until it is enabled. Resources.Load returns null if no Credits asset is
			// found, and the as cast gives null if the asset is not a TextAsset.
			creditsScreen.SetActive(false);
			var credits = creditsScreen.AddComponent<Credits>();
			credits.m_CreditsDisplay = MenuLabel("CreditsText", creditsScreen.transform, Vector3.zero, "").GetComponent<TextMesh>();
			credits.m_CreditsTextFile = Resources.Load("Credits") as TextAsset;
			credits.enabled = false;
			creditsScreen.SetActive(true);

			// The Play Games panel and the achievements' back button.
			var gpgs = Make("GPGSContainer", menuRoot);
			gpgs.transform.position = new Vector3(-14f, -20.4f, 16f);
			var gpgsAchievements = MenuBox("GPGS_Achievements", gpgs.transform, new Vector3(0f, -6f, 0f), size);
			var gpgsLeaderboards = MenuBox("GPGS_Leaderboards", gpgs.transform, new Vector3(0f, -9f, 0f), size);
			// Back_GPGS is not kept in a variable or handed to mainMenuNew, so only a lookup by
			// its name reaches it.
			MenuBox("Back_GPGS", gpgs.transform, new Vector3(0f, -12f, 0f), size);
			var achievementBack = MenuBox("achievementbackButton", menuRoot, new Vector3(-16f, -9f, 25.027f), size);
			// It starts inactive. It is passed both as achieveBackButton and as the last entry of
			// backButtonsRender.
			achievementBack.SetActive(false);

			// The campaign map: mapMover scrolls it (0 the overview, x 8.39 the first area's strip, y 18.4 the
			// second's); its content sits in front of the camera's map position.
			var mover = Make("mapMover", menuRoot);
			var map = Make("levelMap1", mover.transform);
			// mapMover sits at the origin, so this local offset is also levelMap1's world position
			// until the map is dragged.
			map.transform.localPosition = new Vector3(10000f, 10001f, 10070f);
			var level1 = MenuBox("level1Button", map.transform, new Vector3(-8.5f, 0f, -2f), new Vector3(22f, 6f, 1f));
			var level2 = MenuBox("level2Button", map.transform, new Vector3(12f, 5f, -2f), new Vector3(12f, 5f, 1f));
			// Area 2 waits behind its lock until the Courtroom is finished (mainMenuNew.level1Lock), and its strip for the
			// level pack.
			var mapLock = MenuBox("lock", map.transform, new Vector3(12f, 5f, -3f), new Vector3(12f, 5f, 1f));
			var lockText = MenuLabel("LockMessage", mapLock.transform, new Vector3(0f, 2f, 0f), "Finish the Courtroom to unlock this area").GetComponent<TextMesh>();
			// Alpha 0 keeps the message invisible until LockObjMessage, which holds this TextMesh,
			// changes its colour.
			lockText.color = new Color(1f, 1f, 1f, 0f);
			mapLock.AddComponent<LockObjMessage>().TextMessage = lockText;
			var strip1 = Make("levelmoverOne", map.transform);
			strip1.transform.localPosition = new Vector3(-8.39f, 0f, 0f);
			var strip2 = Make("levelmoverTwo", map.transform, typeof(ReturnInstanceOfGameobject));
			// levelmoverTwo is 18.4 below levelmoverOne, which is the same distance as mapMover's
			// yLimit maximum.
			strip2.transform.localPosition = new Vector3(-8.39f, -18.4f, 0f);
			var tiles = new List<GameObject>();
			var stats = new List<GameObject>();
			// Indices 0 to 5 are the Courtroom tiles, at x -9, -5.4, -1.8, 1.8, 5.4 and 9. Indices
			// 6 to 10 are the Palace Grounds tiles, at x -7.2 to 7.2. For example, i 5 gives
			// LevelSelection_Courtroom_Level6_A and i 6 gives LevelSelection_PalaceGrounds_Level1.
			for (int i = 0; i < 11; i++)
			{
				bool first = i < 6;
				float x = first ? -9f + 3.6f * i : -7.2f + 3.6f * (i - 6);
				var tile = MenuBox(first ? "LevelSelection_Courtroom_Level" + (i + 1) + (i == 5 ? "_A" : "") : "LevelSelection_PalaceGrounds_Level" + (i - 5),
					(first ? strip1 : strip2).transform, new Vector3(x, 0f, 0f), new Vector3(0.45f, 0.45f, 0.2f));
				// At scale magnitude 8, the 0.45 box spans 3.6, equal to the tile spacing, so
				// neighbouring tiles' colliders meet edge to edge. The negative x and y flip the
				// tile's image.
				tile.transform.localScale = new Vector3(-8f, -8f, 1f);
				tiles.Add(tile);
				// Stats are named level1Stats to level11Stats across both strips and sit 3.5 below
				// their tile. Each has a Medal and a Time label 1.5 further down, and each starts
				// hidden.
				var stat = Make("level" + (i + 1) + "Stats", (first ? strip1 : strip2).transform);
				stat.transform.localPosition = new Vector3(x, -3.5f, 0f);
				Make("Medal", stat.transform, typeof(MeshRenderer));
				MenuLabel("Time", stat.transform, new Vector3(0f, -1.5f, 0f), "");
				stat.SetActive(false);
				stats.Add(stat);
			}
			// The strips open from their area's button; levelmoverTwo has woken (ReturnInstanceOfGameobject) for the pack
			// download to show it.
			strip1.SetActive(false);
			strip2.SetActive(false);
			var tileLocks = new GameObject[10];
			// Locks go on tiles 1 to 10, so the first Courtroom tile has none, and lockObjects[k]
			// belongs to tile k + 1.
			for (int i = 0; i < 10; i++) tileLocks[i] = Make("levelLock", tiles[i + 1].transform);
			var unlock = map.AddComponent<levelUnlockControl>();
			unlock.lockObjects = tileLocks;
			unlock.LevelStatDetails = stats;
			// The three medal materials are named Medal1 to Medal3 and are added in that order.
			for (int i = 1; i <= 3; i++) unlock.MaterialList.Add(new Material((Shader)null) { name = "Medal" + i });
			var mapBack = MenuBox("backButton", menuRoot, new Vector3(9980f, 9990f, 10062f), new Vector3(5f, 2.4f, 1f));

			var level1Normal = MenuTexs("courtroom_normal", 6);
			var level1Active = MenuTexs("courtroom_active", 6);
			var level2Normal = MenuTexs("palace_normal", 5);
			var level2Active = MenuTexs("palace_active", 5);
			// Each tile starts with its normal texture: tile 8, for example, takes
			// level2Normal[2], which is palace_normal3. Reading Renderer.material gives each tile
			// its own material instance.
			for (int i = 0; i < 11; i++) tiles[i].GetComponent<Renderer>().material.mainTexture = i < 6 ? level1Normal[i] : level2Normal[i - 6];

			var quit = new GameObject("QuitApplication").AddComponent<QuitApplication>();
			quit.BgRect = new Rect(0.5f, 0.5f, 1f, 1f);
			quit.TitleSmearRect = new Rect(0.5f, 0.35f, 0.5f, 0.12f);
			quit.TitleRect = new Rect(0.5f, 0.35f, 0.4f, 0.1f);
			quit.TextContentRect = new Rect(0.5f, 0.5f, 0.6f, 0.1f);
			quit.ButtonRect = new Rect(0.35f, 0.65f, 0.2f, 0.1f);
			quit.BgTexture = MenuTex("quitBg");
			quit.SmearTexture = MenuTex("bloodSmear");
			// The main screen's Escape opens MenuUI's quit popup; this overlay, which answered the same press, is held off.
			quit.enabled = false;

			// The 3D menu's code sits on the main camera, beside the map's drag.
			var drag = cam.AddComponent<mapMover>();
			drag.mapObject = mover.transform;
			// The drag range runs over x 0 to 16 and y 0 to 18.4. The y maximum is exactly the
			// offset of the second area's strip.
			drag.xLimit = new[] { 0f, 16f };
			drag.yLimit = new[] { 0f, 18.4f };
			drag.movementSpeed = 1f;
			var menu = cam.AddComponent<mainMenuNew>();
			menu.targetCamera = cam.GetComponent<Camera>();
			menu.coinText = coinText;
			menu.totalCoins = coins;
			menu.storeButton = store;
			// The same STORE object is given to both fields.
			menu.m_ArmouryButtonObject = store;
			menu.storeTex = MenuPair("store");
			menu.optionContainer = options;
			menu.musicText = musicText;
			menu.soundText = soundText;
			menu.musicTex = MenuPair("music");
			menu.soundTex = MenuPair("sound");
			menu.backTex = MenuPair("back");
			menu.backMat = new Material((Shader)null) { name = "back" };
			menu.menuButtonNormal = MenuTex("button_normal");
			menu.menuButtonActive = MenuTex("button_active");
			// The order fixed here gives 0 CAMPAIGN, 1 SETTINGS, 2 LEADERBOARDS, 3 controls, 4
			// credits, 5 ACHIEVMENTS, 6 STORE and 7 REWARDS, with GPGSBtn left out. Reordering the
			// array changes which renderer each index names.
			menu.menuButtonsRender = Array.ConvertAll(new[] { menuButtons["CAMPAIGN"], menuButtons["SETTINGS"], menuButtons["LEADERBOARDS"], controls, creditsButton,
				menuButtons["ACHIEVMENTS"], store, menuButtons["REWARDS"] }, b => b.GetComponent<Renderer>());
			// Index 0 is controls, 1 credits, 2 the map, 3 settings and 4 achievements.
			menu.backButtonsRender = Array.ConvertAll(new[] { backControls, backCredits, mapBack, backSettings, achievementBack }, b => b.GetComponent<Renderer>());
			menu.achieveBackButton = achievementBack;
			menu.gpgs_controllerObj = menuButtons["GPGSBtn"];
			menu.gpgs_achivementObj = gpgsAchievements;
			menu.gpgs_leaderboardObj = gpgsLeaderboards;
			menu.gpgs_controllerTex = MenuPair("gpgs_controller");
			menu.gpgs_achivementTex = MenuPair("gpgs_achievements");
			menu.gpgs_leaderboardTex = MenuPair("gpgs_leaderboards");
			menu.level1 = level1;
			menu.level2 = level2;
			menu.level1Buttons = strip1;
			menu.level2Buttons = strip2;
			menu.level1Lock = mapLock;
			// GetRange(0, 6) and GetRange(6, 5) split the tiles at the same point as the textures,
			// so level1Render[i] pairs with level1normal[i].
			menu.level1Render = tiles.GetRange(0, 6).ConvertAll(t => t.GetComponent<Renderer>()).ToArray();
			menu.level2Render = tiles.GetRange(6, 5).ConvertAll(t => t.GetComponent<Renderer>()).ToArray();
			menu.level1normal = level1Normal;
			menu.level1active = level1Active;
			menu.level2normal = level2Normal;
			menu.level2active = level2Active;
			menu.LevelStatDetails = stats;
			// The field is passed by ref so the builder can assign the prefab straight into
			// mainMenuNew.
			BuildLeaderboardPrefab(ref menu.LeaderBoardScreenPrefab);
			BuildCoinShop(menuRoot);

			// The uGUI screens.
			var canvas = Make("Canvas", null, typeof(RectTransform), typeof(UIScreenManager));
			menu.canvas = canvas.transform;

			// The lambda runs while the screen is inactive, so the children exist before the
			// MenuUI component is added.
			var menuUI = MenuScreen<MenuUI>("MenuUI", UIScreenID.MenuUI, canvas.transform, s =>
			{
				// The buttons both menus name are the 3D menu's; MenuUI holds WATCH VIDEO, and shows the coins and the Play
				// Games sign beside the 3D buttons.
				UIText("CoinsText", "", s);
				Make("controller_Image", s, typeof(RectTransform), typeof(Image));
				UIButton("WatchVideo", "WATCH VIDEO +50", s);
				var popup = Make("ControlsPopup", s, typeof(RectTransform));
				UIText("Message", "Swipe or tap to shoot; change it in a level's pause OPTIONS.", popup.transform);
				UIButton("Yes", "OK", popup.transform);
				popup.SetActive(false);
			});
			menuUI.gpgs_controllerTex = MenuSprites("gpgs_controller");

			var settings = MenuScreen<SettingsUI>("SettingsUI", UIScreenID.Settings, canvas.transform, s =>
			{
				var panel = Make("SettingsPanel", s, typeof(RectTransform));
				// The coin text is nested under a TotalCoinsIcon image inside the settings panel.
				UIText("CoinsText", "", Make("TotalCoinsIcon", panel.transform, typeof(RectTransform), typeof(Image)).transform);
				Make("Image", UIButton("Sound", "SOUND", panel.transform).transform, typeof(RectTransform), typeof(Image));
				Make("Image", UIButton("Music", "MUSIC", panel.transform).transform, typeof(RectTransform), typeof(Image));
				UIButton("Controls", "CONTROLS", panel.transform);
				UIButton("ShootMech", "", panel.transform);
				var popup = Make("ControlPopUp", s, typeof(RectTransform));
				UIText("Message", "Swipe: drag to aim and release to shoot. Tap: tap where the arrow should fly.", popup.transform);
				popup.SetActive(false);
				UIButton("Back", "BACK", s);
			});
			settings.soundImages = MenuSprites("sound");
			settings.musicImages = MenuSprites("music");
			settings.tapControlImages = MenuSprites("shoot_tap");

			MenuScreen<InAppUI>("InAppUI", UIScreenID.InApps, canvas.transform, s => { });
			MenuScreen<GPGSPanel>("GPGSPanel", UIScreenID.GPGSPanel, canvas.transform, s =>
			{
				UIButton("GPGS_Achievements", "ACHIEVEMENTS", s);
				UIButton("GPGS_Leaderboards", "LEADERBOARDS", s);
				UIButton("Back", "BACK", s);
			});
			var campaign = MenuScreen<CampaignMapUI>("CampaignMapUI", UIScreenID.CampaignMap, canvas.transform, s =>
			{
				UIButton("Back", "BACK", s);
				// The Button component is present but disabled, so it takes no clicks.
				Make("DummyButton", s, typeof(RectTransform), typeof(Button)).GetComponent<Button>().enabled = false;
			});
			campaign.mapMoverObj = mover;
			campaign.level1normal = level1Normal;
			campaign.level1active = level1Active;
			campaign.level2normal = level2Normal;
			campaign.level2active = level2Active;

			// The popup is deactivated before QuitPopup is added, so the Title, Yes and No
			// children exist before its Awake runs.
			var quitPopup = Make("QuitPopup", canvas.transform, typeof(RectTransform));
			quitPopup.SetActive(false);
			quitPopup.AddComponent<QuitPopup>();
			UIText("Title", "Quit Game", quitPopup.transform);
			UIButton("Yes", "YES", quitPopup.transform);
			UIButton("No", "NO", quitPopup.transform);

			BuildMenuRewards(canvas);
			// This lookup needs BuildMenuRewards to have put a RewardsPanel with a Back child
			// holding a Button under the canvas. Otherwise Find returns null and GetComponent
			// throws.
			canvas.transform.Find("RewardsPanel/Back").GetComponent<Button>().onClick.AddListener(menu.RewardScreenBackButton);
			BuildVersionCheckerUI(canvas);
			// Only MenuUI is activated here. Settings, InApp, GPGS and campaign screens stay
			// inactive, so their Awake waits until something activates them.
			menuUI.gameObject.SetActive(true);
		}

		// A uGUI screen, built inactive so its fields are set before its Awake and OnEnable run.
		static T MenuScreen<T>(string name, UIScreenID id, Transform canvas, Action<Transform> children) where T : UIScreen
		{
			var go = Make(name, canvas, typeof(RectTransform));
			go.SetActive(false);
			children(go.transform);
			var screen = go.AddComponent<T>();
			screen.screenID = id;
			return screen;
		}

		/// <summary>
		/// Registers three prefabs by path. Each lambda builds a new object every time it is
		/// invoked.
		/// </summary>
		static void RegisterMenuPrefabs()
		{
			Engine.Prefab("Popups/POP_UP", () =>
			{
				// The popup carries empty Title and Message texts, an Icon, and Yes, No and Close
				// buttons.
				var go = new GameObject("POP_UP", typeof(RectTransform), typeof(Image), typeof(UIPopupPanel));
				UIText("Title", "", go.transform);
				UIText("Message", "", go.transform);
				Make("Icon", go.transform, typeof(RectTransform), typeof(Image));
				UIButton("Yes", "YES", go.transform);
				UIButton("No", "NO", go.transform);
				UIButton("Close", "CLOSE", go.transform);
				return go;
			});
			// The level pack's progress bar: DownloadAssetBundles on the bar, beside its text, over a base.
			Engine.Prefab("downloadBarContainer", () =>
			{
				var go = new GameObject("downloadBarContainer");
				Make("base", go.transform, typeof(MeshRenderer));
				Make("downloading", go.transform, typeof(MeshRenderer), typeof(TextMesh));
				Make("bar", go.transform, typeof(MeshRenderer), typeof(DownloadAssetBundles));
				return go;
			});
			Engine.Prefab("Other/CoolDownFiller", () =>
			{
				// The filler image has a Timer text child that starts empty.
				var go = new GameObject("CoolDownFiller", typeof(RectTransform), typeof(Image));
				UIText("Timer", "", go.transform);
				return go;
			});
		}
	}
}
