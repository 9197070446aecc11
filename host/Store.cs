// The armoury (`store`: menuControl on the main camera at z -33, the weapons turn to the left, the upgrades turn to
// the right, the characters in front, the coin count and back button seen by a second camera) and the coin shop
// (`inAppScene`, the panel inside the armoury, and the copy at x 20000 in MainMenu). The names of the count
// TextMeshes and of the upgrade objects are the PlayerPrefs keys the levels read.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		static partial void RegisterStore()
		{
			s_Builders["store"] = BuildStore;
			s_Builders["inAppScene"] = BuildInAppScene;
		}

		/// <summary>
		/// One 1×1 texture per name, named so that what is shown can be told apart; index 0 is the
		/// normal look and index 1 the pressed one where given.
		/// </summary>
		static Texture[] ShopTex(params string[] names)
		{
			var t = new Texture[names.Length];
			for (int i = 0; i < names.Length; i++) t[i] = new Texture2D(1, 1) { name = names[i] };
			return t;
		}

		// A tappable part: a renderer showing tex and a box collider of the given size.
		static GameObject ShopBox(string name, Transform parent, Vector3 local, Vector3 size, Texture tex = null)
		{
			var go = Make(name, parent, typeof(MeshRenderer), typeof(BoxCollider));
			go.transform.localPosition = local;
			go.GetComponent<BoxCollider>().size = size;
			// Reading material gives this renderer its own copy, so setting a texture on it
			// changes only this box.
			go.GetComponent<Renderer>().material.mainTexture = tex;
			return go;
		}

		static TextMesh ShopText(string name, Transform parent, Vector3 local, string text = "")
		{
			var go = Make(name, parent, typeof(MeshRenderer), typeof(TextMesh));
			go.transform.localPosition = local;
			go.GetComponent<TextMesh>().text = text;
			return go.GetComponent<TextMesh>();
		}

		static void BuildStore()
		{
			// The MainCamera tag makes this Camera.main, which Clickable tries first.
			var camGo = new GameObject("Main Camera", typeof(Camera), typeof(storeAnimations)) { tag = "MainCamera" };
			camGo.transform.position = new Vector3(0f, 0f, -33f);
			var cam = camGo.GetComponent<Camera>();
			new GameObject("AudioManager", typeof(AudioSource), typeof(AudioManager));

			// The coin count, the coin icon (to the coin shop scene) and the back button, seen by their own camera.
			var coinsCam = new GameObject("coinsCamera", typeof(Camera)).GetComponent<Camera>();
			// It sits at y 1000, so the items at y 1004.5 and z 0 are 10 units in front of it;
			// depth 1 draws it after the main camera's default 0.
			coinsCam.transform.position = new Vector3(0f, 1000f, -10f);
			coinsCam.depth = 1f;
			TextMesh coins = ShopText("TotalCoins", null, new Vector3(6f, 1004.5f, 0f));
			Texture[] backTex = ShopTex("back", "back_pressed");
			GameObject back = ShopBox("back", null, new Vector3(-9f, 1004.5f, 0f), Vector3.one, backTex[0]);
			GameObject coinIcon = ShopBox("TotalCoinsIcon", null, new Vector3(8.5f, 1004.5f, 0f), new Vector3(0.3f, 0.3f, 0.3f));
			// With a scale of 4 the 0.3 box is 1.2 units across.
			coinIcon.transform.localScale = new Vector3(-4f, -4f, 4f);
			var toShop = coinIcon.AddComponent<gotoInappScene>();
			toShop.targetCamera = coinsCam;
			toShop.back = backTex;
			// This is the same material copy the back box renders, so a texture set here shows on
			// back.
			toShop.backMat = back.GetComponent<Renderer>().material;

			// In front: the two turns and the characters.
			var control = camGo.AddComponent<menuControl>();
			control.weaponsButton = ShopTex("weapons", "weapons_pressed");
			control.updradebutton = ShopTex("upgrades", "upgrades_pressed");
			control.buyButton = ShopTex("buy");
			ShopBox("weaponsButton", null, new Vector3(-10f, -12f, 0f), new Vector3(6f, 3f, 1f), control.weaponsButton[0]);
			ShopBox("upgradeButton", null, new Vector3(10f, -12f, 0f), new Vector3(6f, 3f, 1f), control.updradebutton[0]);
			var characters = new GameObject("characters");
			var selection = characters.AddComponent<characterSelection>();
			selection.targetCamera = cam;
			// Rana shows first and Rajni starts hidden; each is a box of the same size at the same
			// spot.
			selection.ranaModel = ShopBox("Rana", characters.transform, Vector3.zero, new Vector3(4f, 10f, 2f));
			selection.rajniModel = ShopBox("Rajni", characters.transform, Vector3.zero, new Vector3(4f, 10f, 2f));
			selection.rajniModel.SetActive(false);
			// Both buttons share one spot; only characterButton2 starts shown.
			selection.characterButton = ShopBox("characterButton1", characters.transform, new Vector3(0f, -7f, 0f), new Vector3(4f, 2f, 1f));
			selection.characterButton2 = ShopBox("characterButton2", characters.transform, new Vector3(0f, -7f, 0f), new Vector3(4f, 2f, 1f));
			selection.characterButton.SetActive(false);
			ShopBox("comingSoon", characters.transform, new Vector3(9f, 0f, 0f), new Vector3(4f, 10f, 2f));
			selection.comingSoonTextMesh = ShopText("comingSoonText", characters.transform, new Vector3(9f, 6f, 0f));
			ShopText("tips", null, new Vector3(0f, 12f, 0f)).gameObject.AddComponent<StoreScreenTips>();
			control.characterParent = characters;

			// The weapons turn: six power-ups, each with its count named by its PlayerPrefs key.
			var arrows = new GameObject("arrowPowerUps");
			// It sits 25 units out, turned 34° to the left: the offset is about (-13.98, 0,
			// 20.73), placing it at (-13.98, 0, -12.27).
			arrows.transform.position = camGo.transform.position + Quaternion.Euler(0f, -34f, 0f) * new Vector3(0f, 0f, 25f);
			arrows.transform.rotation = Quaternion.Euler(0f, -34f, 0f);
			string[] powerUps = { "catapult", "explosiveTip", "healthpotion", "rapidFire", "reginoffire", "splitShot" };
			// These must match the keys the levels read, casing included: healthPotionCount and
			// reginofFireCount differ in case from the power-up names.
			string[] counts = { "catapultCount", "explosiveTipCount", "healthPotionCount", "rapidFireCount", "reginofFireCount", "splitShotCount" };
			var buttons = new GameObject[6];
			var countTexts = new TextMesh[6];
			var textures = new Texture[6][];
			for (int i = 0; i < 6; i++)
			{
				// A 3 by 2 grid. i%3-1 gives columns -1, 0, 1, so x is -5, 0 or 5, and i/3 is 0 or
				// 1, so y is 3.5 or -3.5; for example i=4 sits at (0, -3.5).
				var at = new Vector3((i % 3 - 1) * 5f, (1 - i / 3 * 2) * 3.5f, 0f);
				textures[i] = ShopTex(powerUps[i], powerUps[i] + "_pressed");
				buttons[i] = ShopBox(powerUps[i] + "Button", arrows.transform, at, new Vector3(0.1f, 0.1f, 1f), textures[i][0]);
				// The 0.1 box scaled by 25 is 2.5 units square, and the tiny z scale flattens it.
				buttons[i].transform.localScale = new Vector3(25f, 25f, 0.0001f);
				countTexts[i] = ShopText(counts[i], arrows.transform, at + new Vector3(0f, -1.8f, 0f));
			}
			// The weapons turn starts both at zero scale and inactive.
			arrows.transform.localScale = Vector3.zero;
			arrows.SetActive(false);
			control.arrowPowerUps = arrows;
			// The indices follow the powerUps order: 0 is catapult and 5 is splitShot.
			control.catapultButton = buttons[0]; control.catapultButtonTex = textures[0]; control.catapultButtonTextMesh = countTexts[0];
			control.explosiveTipButton = buttons[1]; control.explosiveTipButtonTex = textures[1]; control.explosiveTipButtonTextMesh = countTexts[1];
			control.healthpotionButton = buttons[2]; control.healthpotionButtonTex = textures[2]; control.healthpotionButtonTextMesh = countTexts[2];
			control.rapidFireButton = buttons[3]; control.rapidFireButtonTex = textures[3]; control.rapidFireButtonTextMesh = countTexts[3];
			control.reginoffireButton = buttons[4]; control.reginoffireButtonTex = textures[4]; control.reginoffireButtonTextMesh = countTexts[4];
			control.splitShotButton = buttons[5]; control.splitShotButtonTex = textures[5]; control.splitShotButtonTextMesh = countTexts[5];

			// The upgrades turn: body armour (four tiers) and bow (one), each object named by the key the level reads.
			var upgrades = new GameObject("upgradesPowerUps");
			// The mirror image of the weapons turn: about (13.98, 0, -12.27), to the right.
			upgrades.transform.position = camGo.transform.position + Quaternion.Euler(0f, 34f, 0f) * new Vector3(0f, 0f, 25f);
			upgrades.transform.rotation = Quaternion.Euler(0f, 34f, 0f);
			var health = ShopBox("healthUpgrade", upgrades.transform, new Vector3(-5f, 1f, 0f), new Vector3(4f, 4f, 1f)).AddComponent<upgradeObject>();
			// The textures and names hold one entry for each tier, 0 to 3.
			health.activeStatesTex = ShopTex("armour0_on", "armour1_on", "armour2_on", "armour3_on");
			health.normalStatesTex = ShopTex("armour0", "armour1", "armour2", "armour3");
			health.stateStrings = new[] { "Tier 0", "Tier 1", "Tier 2", "Tier 3" };
			health.stateDisplayStrings = new[] { "Leather Armour", "Iron Armour", "Steel Armour", "Royal Armour" };
			health.priceLimits = new[] { 25, 50, 100, 100 };
			health.upgradeIndicator = ShopText("healthCoins", upgrades.transform, new Vector3(-5f, -2f, 0f));
			health.upgradeStateName = ShopText("healthName", upgrades.transform, new Vector3(-5f, 4f, 0f));
			health.upgradeStateText = ShopText("healthTier", upgrades.transform, new Vector3(-5f, 5f, 0f));
			health.upgradeStateText2 = ShopText("healthNote", upgrades.transform, new Vector3(-5f, 6f, 0f), "Best armour in the armoury");
			// The note starts hidden.
			health.upgradeStateText2.gameObject.SetActive(false);
			health.nextPowerUpObject = Make("healthNext", upgrades.transform, typeof(MeshRenderer));
			var bow = ShopBox("bowUpgrade", upgrades.transform, new Vector3(5f, 1f, 0f), new Vector3(4f, 4f, 1f)).AddComponent<upgradeObjectBow>();
			bow.normalTex = ShopTex("bow0")[0];
			bow.activeTex = ShopTex("bow0_on")[0];
			bow.activeStatesTex = ShopTex("bow0_on", "bow1_on");
			bow.normalStatesTex = ShopTex("bow0", "bow1");
			bow.stateStrings = new[] { "Tier 0", "Tier 1" };
			bow.stateDisplayStrings = new[] { "Hunting Bow", "War Bow" };
			bow.priceLimits = new[] { 80 };
			bow.upgradeIndicator = ShopText("bowCoins", upgrades.transform, new Vector3(5f, -2f, 0f));
			bow.upgradeStateName = ShopText("bowName", upgrades.transform, new Vector3(5f, 4f, 0f));
			bow.upgradeStateText = ShopText("bowTier", upgrades.transform, new Vector3(5f, 5f, 0f));
			// Both upgrade types get the same camera, coin text, an empty progress transform and a
			// bar whose renderer starts off.
			foreach (var up in new MonoBehaviour[] { health, bow })
			{
				var bar = Make(up.name + "Bar", upgrades.transform, typeof(MeshRenderer));
				bar.GetComponent<Renderer>().enabled = false;
				Set(up, "targetCamera", cam);
				Set(up, "coinsText", coins);
				Set(up, "scaler", Make(up.name + "Progress", upgrades.transform).transform);
				Set(up, "activebarRender", bar.GetComponent<Renderer>());
			}
			// The upgrades turn is hidden by zero scale only; it stays active, unlike the weapons
			// turn.
			upgrades.transform.localScale = Vector3.zero;
			control.upgradesPowerUps = upgrades;

			// Before the camera: the no-coins message, the two store prompts and the coin shop, shown whichever way it turns.
			control.NoCoinsMsg = ShopText("NoCoinsMsg", camGo.transform, new Vector3(0f, 4f, 10f), "Not enough coins!").gameObject;
			control.storeConfirPopup_Weapons = StorePrompt("storeConfirPopup_Weapons", camGo.transform);
			control.storeConfirPopup_Upgrades = StorePrompt("storeConfirPopup_Upgrades", camGo.transform);
			var shop = CoinShop(camGo.transform, new Vector3(0f, 0.5f, 8f), cam, coins);
			Set(shop.GetComponent<inappPurchases>(), "backButton", back);
			// The back renderer is passed as a one-entry array.
			Set(shop.GetComponent<inappPurchases>(), "bloodRender", new[] { back.GetComponent<Renderer>() });
			shop.transform.localScale = Vector3.zero;
			// CoinShop returns the panel active; here it is hidden until it is used.
			shop.SetActive(false);
			control.inAppObject = shop;

			control.coinsText = coins;
			control.coinsCamera = coinsCam;
			control.targetCamera = cam;
			control.coinIcon = coinIcon;
		}

		static GameObject StorePrompt(string name, Transform parent)
		{
			var prompt = Make(name, parent);
			// The prompt sits 10 units in front of its parent.
			prompt.transform.localPosition = new Vector3(0f, 0f, 10f);
			ShopText(name + "Text", prompt.transform, new Vector3(0f, 1f, 0f), "Not enough coins. Get more coins?");
			ShopBox("storeConfrYes", prompt.transform, new Vector3(-1.5f, -1f, 0f), new Vector3(1.5f, 1f, 0.1f));
			ShopBox("storeConfrNo", prompt.transform, new Vector3(1.5f, -1f, 0f), new Vector3(1.5f, 1f, 0.1f));
			prompt.SetActive(false);
			return prompt;
		}

		// The coin shop panel: three packs, the partner-app download, the email offer, and the billing listener that credits a paid pack.
		// Its back button is the scene's: the caller sets backButton and bloodRender.
		static GameObject CoinShop(Transform parent, Vector3 local, Camera cam, TextMesh coins)
		{
			var shop = Make("inAppObject", parent);
			// The panel is built inactive, so the Awake of the components added below waits until
			// their fields are filled.
			shop.SetActive(false);
			shop.transform.localPosition = local;
			var paper = Make("PaperBackground", shop.transform);
			var buy = ShopTex("buy");
			var purchases = shop.AddComponent<inappPurchases>();
			purchases.buyButtonTex = buy;
			purchases.chestOfCoinsTex = ShopTex("chest", "chest_pressed");
			purchases.potOfcoinsTex = ShopTex("pot", "pot_pressed");
			purchases.pouchOfcoinsTex = ShopTex("pouch", "pouch_pressed");
			purchases.backButtonTex = ShopTex("back", "back_pressed");
			purchases.chestOfCoins = ShopBox("chestOfCoins", paper.transform, new Vector3(-3f, 0f, 0f), new Vector3(2f, 2f, 0.1f), purchases.chestOfCoinsTex[0]);
			purchases.potOfcoins = ShopBox("potOfCoins", paper.transform, new Vector3(0f, 0f, 0f), new Vector3(2f, 2f, 0.1f), purchases.potOfcoinsTex[0]);
			purchases.pouchOfcoins = ShopBox("pouchOfCoins", paper.transform, new Vector3(3f, 0f, 0f), new Vector3(2f, 2f, 0.1f), purchases.pouchOfcoinsTex[0]);
			ShopBox("download", paper.transform, new Vector3(0f, -2.5f, 0f), new Vector3(4f, 1f, 0.1f));
			ShopBox("Textbox", paper.transform, new Vector3(-4.5f, -4f, 0f), new Vector3(4f, 1f, 0.1f));
			ShopBox("submit", paper.transform, new Vector3(0f, -4f, 0f), new Vector3(4f, 1f, 0.1f));
			purchases.screen1 = paper;
			purchases.coinText = coins;
			purchases.targetCamera = cam;
			shop.AddComponent<iGoogleIABEventListener>();
			// Activating it runs their Awake and OnEnable with these fields set; backButton and
			// bloodRender come only later, from the caller.
			shop.SetActive(true);
			return shop;
		}

		// The coin shop reached from the armoury's coin icon; its back returns there.
		static void BuildInAppScene()
		{
			var cam = new GameObject("Main Camera", typeof(Camera)) { tag = "MainCamera" };
			// The camera is at the origin, so the coin count and back button are 10 units in front
			// of it and the shop 8.
			var coins = ShopText("TotalCoins", null, new Vector3(6f, 4.5f, 10f));
			var backTex = ShopTex("back", "back_pressed");
			var back = ShopBox("backButton", null, new Vector3(-9f, 4.5f, 10f), Vector3.one, backTex[0]);
			var shop = CoinShop(null, new Vector3(0f, 0f, 8f), cam.GetComponent<Camera>(), coins);
			Set(shop.GetComponent<inappPurchases>(), "backButton", back);
			Set(shop.GetComponent<inappPurchases>(), "bloodRender", new[] { back.GetComponent<Renderer>() });
		}

		// The coin shop the main menu's coin icon turns its camera to, at x 20000.
		static partial void BuildCoinShop(Transform menuRoot)
		{
			// Placed far off, away from everything the menu shows; each item sits 30 units along z
			// from this point.
			var at = new Vector3(20000f, 20000f, 20000f);
			var coins = ShopText("inAppCoins", menuRoot, Vector3.zero);
			coins.transform.position = at + new Vector3(6f, 4.5f, 30f);
			// Only the unpressed back texture is given here.
			var back = ShopBox("backButton", menuRoot, Vector3.zero, Vector3.one, ShopTex("back")[0]);
			back.transform.position = at + new Vector3(-9f, 4.5f, 30f);
			// Camera.main is whichever camera is tagged MainCamera when this runs, so one must
			// exist by then.
			var shop = CoinShop(menuRoot, Vector3.zero, Camera.main, coins);
			// These are world positions, set after parenting, so where menuRoot sits does not move
			// them.
			shop.transform.position = at + new Vector3(0f, 0f, 30f);
			Set(shop.GetComponent<inappPurchases>(), "backButton", back);
			Set(shop.GetComponent<inappPurchases>(), "bloodRender", new[] { back.GetComponent<Renderer>() });
		}
	}
}
