/*
 * Drives a store menu: this object turns left or right to show weapon or upgrade power-up panels,
 * buttons are picked by raycasts, and power-ups are bought with a coin total kept in PlayerPrefs.
 * Update sends mouse input through buttonClicks, which swaps textures on press and acts on release
 * only if the same object is still under the pointer. It also calls universialBackButtonNew, which
 * handles Escape and back-button clicks through backControl. backControl closes one open layer at
 * a time: coin shop, confirm popups, a side panel, or else it leaves for the main menu. Purchases
 * go through arrowPowerUpAction, where the button's texture serves as a two-tap buy state.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using MeldeLia;
using UnityEngine;

public class menuControl : MonoBehaviour {

	/// <summary>
	/// Set in Start, so Instance returns whichever menuControl ran Start last, and null before any
	/// has.
	/// </summary>
	static menuControl _instance;

	public GameObject arrowPowerUps;
	public GameObject upgradesPowerUps;
    public GameObject NoCoinsMsg;
	public GameObject storeConfirPopup_Weapons;
	public GameObject storeConfirPopup_Upgrades;
	public TextMesh coinsText;
	public Camera coinsCamera;
	public float translationSpeed = 10;
	/// <summary>
	/// Static, so it is shared by all instances and kept across scene loads; Update handles button
	/// clicks only while it is true, and the back handlers set it to true again.
	/// </summary>
	public static bool canGoBack=true;

	Transform thisTrans;

	Ray ray;
	RaycastHit hit;
	GameObject clickedObject;
	Material clickedMat;

	public Texture[] weaponsButton;
	public Texture[] updradebutton;
	public Texture[] buyButton;
	public GameObject inAppObject;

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

	public TextMesh catapultButtonTextMesh;
	public TextMesh explosiveTipButtonTextMesh;
	public TextMesh healthpotionButtonTextMesh;
	public TextMesh rapidFireButtonTextMesh;
	public TextMesh reginoffireButtonTextMesh;
	public TextMesh splitShotButtonTextMesh;
	public Camera targetCamera;

	Vector3 tarrgetPosition;
	int i=0;
	/// <summary>
	/// Set to this object's own transform in Start, as is thisTrans; the rotation and position
	/// checks read this object, not targetCamera.
	/// </summary>
	Transform camTrans;
	public static menuControl Instance {
		get { return _instance; }
	}

	// Use this for initialization
	void Start () 
	{


        _instance = this;

        // A negative stored total is clamped to 0 before it is shown; a missing key reads as 0.
        if (PlayerPrefs.GetInt("TotalCoins")<0)
        {
            PlayerPrefs.SetInt("TotalCoins", 0);
            coinsText.text = "0";
        }   

        coinsText.text = string.Empty + PlayerPrefs.GetInt("TotalCoins");
        thisTrans = transform;
		camTrans = transform;
        // Makes the no-coins message transparent almost at once, so the alpha check in
        // arrowPowerUpAction sees it as hidden.
        iTween.FadeTo(NoCoinsMsg, 0.0f, 0.01f);
    }

    public GameObject characterParent;
    public void Update()
	{

		// Holding P deletes every PlayerPrefs key, including the coin total and power-up counts.
		if (Input.GetKey(KeyCode.P))
		{
			PlayerPrefs.DeleteAll ();
		}

		if(canGoBack)
		{
			// Buttons are hit-tested through targetCamera, while back buttons use coinsCamera in
			// universialBackButtonNew.
			buttonClicks (targetCamera);
		}

		universialBackButtonNew ();

	}


	/// <summary>
	/// When true, the next press restores lastPowerTexture onto lastPowerUp and clears the flag.
	/// </summary>
	bool buyTexState=false;
	/// <summary>
	/// Closes one layer per call, in priority order: coin shop, weapon confirm popup, upgrade
	/// confirm popup, a side panel (local y angle 326 or 34), or else it leaves the menu.
	/// </summary>
	public void backControl()
	{
		AudioManager.Get ().PlayAudio (AudioPlayType.eAPT_ButtonClick);

		if(inAppObject.activeInHierarchy)
		{
			inAppObject.SetActive (false);

			// rotation.y is the quaternion component, which is positive after the 34-degree turn
			// to upgrades and negative after the -34 turn to weapons, so closing the coin shop
			// brings back the panel that was showing.
			if(camTrans.rotation.y>0)
			{
				upgradesPowerUps.SetActive (true);
				iTween.ScaleTo (upgradesPowerUps, iTween.Hash ("scale", new Vector3 (1.1f, 1.1f, 1.1f), "easetype", iTween.EaseType.easeInOutExpo, "time", 1f));
			}
			if(camTrans.rotation.y<0)
			{
				arrowPowerUps.SetActive (true);
				iTween.ScaleTo (arrowPowerUps, iTween.Hash ("scale", new Vector3 (1.2f, 1.2f, 1f), "easetype", iTween.EaseType.easeInOutExpo, "time", 1f));
			}


		}
		else if(storeConfirPopup_Weapons.activeInHierarchy)
		{
			storeConfirPopup_Weapons.SetActive (false);
		}
		else if(storeConfirPopup_Upgrades.activeInHierarchy)
		{
			storeConfirPopup_Upgrades.SetActive (false);
		}
		else if(Mathf.Approximately (camTrans.localEulerAngles.y, 326f)||Mathf.Approximately (camTrans.localEulerAngles.y, 34f))
		{
			// Shrinks both panels and the coin shop to zero, fades the two top buttons back in and
			// turns to face forward; the character icons come back after the one-second tween.
			iTween.ScaleTo (arrowPowerUps, iTween.Hash ("scale", new Vector3 (0, 0, 0), "easetype", iTween.EaseType.easeInOutExpo, "time", 1f));

			iTween.FadeTo (GameObject.Find ("weaponsButton"), 1, 1f);
			iTween.FadeTo (GameObject.Find ("upgradeButton"), 1, 1f);

			iTween.ScaleTo (upgradesPowerUps, iTween.Hash ("scale", new Vector3 (0, 0, 0), "easetype", iTween.EaseType.easeInOutExpo, "time", 1f));
			iTween.RotateTo (gameObject, iTween.Hash ("rotation", new Vector3 (0, 0, 0), "islocal", false, "easetype", iTween.EaseType.easeInOutExpo, "time", 1f));

			iTween.ScaleTo (inAppObject, iTween.Hash ("scale", new Vector3 (0,0,0), "easetype", iTween.EaseType.easeInOutExpo, "time", 1f));
			Invoke ("showChactersIcons",1f);
		}
		else
		{
			// At the front view the same reset runs, then the camera moves to its start position,
			// the top buttons fade out and the MainMenu scene loads after one second.
			iTween.ScaleTo (arrowPowerUps, iTween.Hash ("scale", new Vector3 (0, 0, 0), "easetype", iTween.EaseType.easeInOutExpo, "time", 1f));

			iTween.FadeTo (GameObject.Find ("weaponsButton"), 1, 1f);
			iTween.FadeTo (GameObject.Find ("upgradeButton"), 1, 1f);

			iTween.ScaleTo (upgradesPowerUps, iTween.Hash ("scale", new Vector3 (0, 0, 0), "easetype", iTween.EaseType.easeInOutExpo, "time", 1f));
			iTween.RotateTo (gameObject, iTween.Hash ("rotation", new Vector3 (0, 0, 0), "islocal", false, "easetype", iTween.EaseType.easeInOutExpo, "time", 1f));

			iTween.ScaleTo (inAppObject, iTween.Hash ("scale", new Vector3 (0,0,0), "easetype", iTween.EaseType.easeInOutExpo, "time", 1f));

			Invoke ("showChactersIcons",1f);
			iTween.MoveTo (targetCamera.gameObject, iTween.Hash ("position", new Vector3 (1.643f, 2.2051f, -14.35403f), "easetype", iTween.EaseType.easeInOutExpo, "time", 1f));

			iTween.FadeTo (GameObject.Find ("weaponsButton"), 0, 0.6f);
			iTween.FadeTo (GameObject.Find ("upgradeButton"), 0, 0.6f);

			Invoke ("lateLoadtoMainMenu",1f);

		}

	}

	void showChactersIcons()
	{
		characterParent.SetActive (true);
	}

	/// <summary>
	/// loadStarted makes repeated back presses within the delay load MainMenu only once.
	/// </summary>
	void lateLoadtoMainMenu()
	{
		if(!loadStarted)
			customApplication.LoadLevel("MainMenu");
		
		loadStarted = true;
	}

	void universialBackButtonNew () 
	{

		ray = coinsCamera.ScreenPointToRay (Input.mousePosition);

		if (Input.GetKeyDown(KeyCode.Escape))
		{
			backControl ();
			canGoBack = true;
			Debug.Log ("clicked on new back");
		}

		// Acts on release for any hit whose collider name contains backToArmour or backButton;
		// this runs every frame whatever the value of canGoBack.
		if (Input.GetKeyUp (KeyCode.Mouse0)) {

			if (Physics.Raycast (ray.origin, ray.direction, out hit)) {
				string clickedObjectName = hit.collider.name;
				clickedObject = hit.collider.gameObject;

				if (clickedObjectName.Contains ("backToArmour")||clickedObjectName.Contains ("backButton")) {

					backControl ();
					canGoBack = true;
					Debug.Log ("clicked on new back");
				}
			}
		}
	}


	/// <summary>
	/// Texture a button had before its pressed look was applied; the release branch of buttonClicks
	/// writes it back onto clickedObject.
	/// </summary>
	Texture lastPowerTexture;
	GameObject lastPowerUp;
	float lastTimeBuyTap;
	Material lastMat;

	/// <summary>
	/// Two-phase clicks: a press records the hit object and shows a pressed texture, and a release
	/// restores the saved texture and runs the action only if the release ray hits that same
	/// object, so dragging off a button cancels it.
	/// </summary>
	void buttonClicks(Camera cam)
	{
		ray = cam.ScreenPointToRay (Input.mousePosition);

		if (Input.GetKeyDown (KeyCode.Mouse0)) 
		{
			// Clicks are handled only while this object sits exactly at z -33.
			if(camTrans.position.z==-33f)
			{
				if(buyTexState)
				{
					lastPowerUp.GetComponent<Renderer>().material.mainTexture=lastPowerTexture;
					buyTexState=false;
				}


				if (Physics.Raycast (ray.origin, ray.direction, out hit)) 
				{
					string clickedObjectName = hit.collider.name;
					clickedObject = hit.collider.gameObject;
					// Renderer.material gives this renderer its own material instance, so texture
					// swaps affect only the clicked button.
					clickedMat = clickedObject.GetComponent<Renderer> ().material;

					if (clickedObjectName.Contains ("backToArmour")) {
						lastPowerTexture = clickedObject.GetComponent<Renderer> ().material.mainTexture;
					}

					if (camTrans.rotation.y > 2) {
						return;
					}

					switch (clickedObjectName) {
					case "weaponsButton":
						lastPowerTexture = clickedMat.mainTexture;
						clickedMat.mainTexture = weaponsButton [1];
						characterParent.SetActive (false);
						break;

					case "upgradeButton":
						lastPowerTexture = clickedMat.mainTexture;
						clickedMat.mainTexture = updradebutton [1];
						characterParent.SetActive (false);
						break;
					
					case "backToArmour":
						lastPowerTexture = clickedObject.GetComponent<Renderer> ().material.mainTexture;
						break;


					// On press, a power-up button shows its second texture unless it already shows
					// buyButton[0], the armed buy state; see onHover.
					case "catapultButton":
						onHover (catapultButtonTex [1]);
						break;

					case "explosiveTipButton":
						onHover (explosiveTipButtonTex [1]);
						break;

					case "healthpotionButton":
						onHover (healthpotionButtonTex [1]);
						break;

					case "rapidFireButton":
						onHover (rapidFireButtonTex [1]);
						break;

					case "reginoffireButton":
						onHover (reginoffireButtonTex [1]);
						break;

					case "splitShotButton":
						onHover (splitShotButtonTex [1]);
						break;
					}
				}
			}
		}
		else if (Input.GetKeyUp (KeyCode.Mouse0)) 
		{
			if(camTrans.position.z==-33f)
			{
				// On release the pressed button gets its saved texture back, unless a store
				// confirmation popup or the coin shop is open.
				if (clickedObject != null && clickedObject.GetComponent<Renderer> () != null && !storeConfirPopup_Weapons.activeInHierarchy && !storeConfirPopup_Upgrades.activeInHierarchy && !inAppObject.activeInHierarchy) {
					clickedObject.GetComponent<Renderer> ().material.mainTexture = lastPowerTexture;
				}



				if (Physics.Raycast (ray.origin, ray.direction, out hit))
				{
					string clickedObjectName = hit.collider.name;

					// clickedObject still holds the object from the last press; a release over a
					// different object is dropped.
					if (clickedObject != hit.collider.gameObject) 
					{
						return;
					}

					AudioManager.Get ().PlayAudio (AudioPlayType.eAPT_ButtonClick);

					clickedMat = clickedObject.GetComponent<Renderer> ().material;

					// Back buttons reset the view here too, and universialBackButtonNew also
					// reacts to the same release through backControl.
					if (clickedObjectName.Contains ("backToArmour") || clickedObjectName.Contains ("backButton")) {
						
						iTween.ScaleTo (arrowPowerUps, iTween.Hash ("scale", new Vector3 (0, 0, 0), "easetype", iTween.EaseType.easeInOutExpo, "time", 1f));

						iTween.ScaleTo (inAppObject, iTween.Hash ("scale", new Vector3 (0, 0, 0), "easetype", iTween.EaseType.easeInOutExpo, "time", 1f));

						iTween.FadeTo (GameObject.Find ("weaponsButton"), 1, 1f);
						iTween.FadeTo (GameObject.Find ("upgradeButton"), 1, 1f);

						iTween.ScaleTo (upgradesPowerUps, iTween.Hash ("scale", new Vector3 (0, 0, 0), "easetype", iTween.EaseType.easeInOutExpo, "time", 1f));
						iTween.RotateTo (gameObject, iTween.Hash ("rotation", new Vector3 (0, 0, 0), "islocal", false, "easetype", iTween.EaseType.easeInOutExpo, "time", 1f));
						
						Debug.Log ("clicked on backButton");
					}

					if (camTrans.rotation.y > 2) 
					{
						return;
					}

					switch (clickedObjectName) {
					// Restores the button's normal texture, fades it out and turns this object to
					// -34 degrees to face the weapons panel, then refreshes the affordability
					// fades and counts.
					case "weaponsButton":
						clickedMat.mainTexture = weaponsButton [0];
						iTween.FadeTo (clickedObject, 0, 1f);

						arrowPowerUps.SetActive (true);
						iTween.RotateTo (gameObject, iTween.Hash ("rotation", new Vector3 (0, -34, 0), "islocal", false, "easetype", iTween.EaseType.easeInOutExpo, "time", 1f));
						iTween.ScaleTo (arrowPowerUps, iTween.Hash ("scale", new Vector3 (1.2f, 1.2f, 1f), "easetype", iTween.EaseType.easeInOutExpo, "time", 1f));

						startUnfitBuy ();
						break;

					// Like weaponsButton, but it turns to +34 degrees and grows upgradesPowerUps.
					case "upgradeButton":
						clickedMat.mainTexture = updradebutton [0];
						iTween.FadeTo (clickedObject, 0, 1f);
						iTween.RotateTo (gameObject, iTween.Hash ("rotation", new Vector3 (0, 34, 0), "islocal", false, "easetype", iTween.EaseType.easeInOutExpo, "time", 1f));

						iTween.ScaleTo (upgradesPowerUps, iTween.Hash ("scale", new Vector3 (1.1f, 1.1f, 1.1f), "easetype", iTween.EaseType.easeInOutExpo, "time", 1f));

						startUnfitBuy ();

						break;
					case "backToArmour":
						iTween.ScaleTo (arrowPowerUps, iTween.Hash ("scale", new Vector3 (0, 0, 0), "easetype", iTween.EaseType.easeInOutExpo, "time", 1f));

						iTween.ScaleTo (inAppObject, iTween.Hash ("scale", new Vector3 (0,0,0), "easetype", iTween.EaseType.easeInOutExpo, "time", 1f));

						iTween.ScaleTo (upgradesPowerUps, iTween.Hash ("scale", new Vector3 (0, 0, 0), "easetype", iTween.EaseType.easeInOutExpo, "time", 1f));

						iTween.FadeTo (GameObject.Find ("weaponsButton"), 1, 1f);
						iTween.FadeTo (GameObject.Find ("upgradeButton"), 1, 1f);

						fadeTo (arrowPowerUps, 0);
						iTween.FadeTo (GameObject.Find ("upgradeButton"), 1, 1f);

						break;
					// Prices passed here: catapult 700, explosive tip 150, health potion 150,
					// rapid fire 100, reginoffire 500, split shot 200.
					case "catapultButton":
						arrowPowerUpAction (catapultButton, catapultButtonTex [0], 700, catapultButtonTextMesh);

						break;


					case "explosiveTipButton":
						arrowPowerUpAction (explosiveTipButton, explosiveTipButtonTex [0], 150, explosiveTipButtonTextMesh);
						break;

					case "healthpotionButton":
						arrowPowerUpAction (healthpotionButton, healthpotionButtonTex [0], 150, healthpotionButtonTextMesh);
						break;

					case "rapidFireButton":
						
						arrowPowerUpAction (rapidFireButton, rapidFireButtonTex [0], 100, rapidFireButtonTextMesh);
						break;

					case "reginoffireButton":
						arrowPowerUpAction (reginoffireButton, reginoffireButtonTex [0], 500, reginoffireButtonTextMesh);
						break;

					case "splitShotButton":
						arrowPowerUpAction (splitShotButton, splitShotButtonTex [0], 200, splitShotButtonTextMesh);
						break;

					// Yes hides the weapon popup and opens the coin shop through
					// StoreOnYesCallback; no only hides the popup.
					case "storeConfrYes":
						storeConfirPopup_Weapons.SetActive (false);
						StoreOnYesCallback();
						break;
					case "storeConfrNo":
						storeConfirPopup_Weapons.SetActive(false);
						break;

					}
				}	
			}
		}
	}

	bool loadStarted=false;
	Hashtable camMoveLeft;
	void iTweenHashes()
	{
	}


	/// <summary>
	/// Walks GetComponentsInChildren, which starts with obj itself, fading each transform to state
	/// over three seconds; the loop stops at the first name without Button, so if obj's own name
	/// lacks it, nothing fades.
	/// </summary>
	void fadeTo(GameObject obj,int state)
	{
		Transform[] children = obj.GetComponentsInChildren<Transform> ();
		foreach (Transform child in children) 
		{
			if (!child.name.Contains("Button"))
				return;
			iTween.FadeTo (child.gameObject,state,3f);
			Debug.Log (""+child.name);
		}
	}

	public void StoreOnYesCallback()
	{
        Debug.Log("StoreOnYesCallback");
		iTween.ScaleTo (arrowPowerUps, iTween.Hash ("scale", new Vector3 (0, 0, 0), "easetype", iTween.EaseType.easeInOutExpo, "time", 1f));
		StartCoroutine (openStore ());
	}
	/// <summary>
	/// Hides the shop and zeroes its scale, waits a second while StoreOnYesCallback shrinks the
	/// panel, then turns on the PaperBackground child, reactivates the shop and grows it to full
	/// size.
	/// </summary>
	IEnumerator openStore()
	{
		inAppObject.SetActive (false);
		inAppObject.transform.localScale = Vector3.zero;
        yield return new WaitForSeconds(1f);
		GlobalHelper.FindChildGameObject (inAppObject.transform, "PaperBackground", true).SetActive (true);
		inAppObject.SetActive (true);
		iTween.ScaleTo (inAppObject, iTween.Hash ("scale", new Vector3 (1,1,1), "easetype", iTween.EaseType.easeInOutExpo, "time", 1f));
	}

	public void StoreNoCallback()
	{
		

	}

	/// <summary>
	/// Two-tap purchase: with enough coins the first tap arms the button by giving it buyButton[0],
	/// and a second tap while it is armed buys one, up to 99 per item. With too few coins it dims
	/// the button, flashes the no-coins message and opens the weapon confirm popup.
	/// </summary>
	void arrowPowerUpAction(GameObject button,Texture buttonTex, int price,TextMesh countText)
	{
		// For example, 120 coins against a price of 150 takes this branch; 200 coins goes on to
		// the armed check below.
		if(PlayerPrefs.GetInt("TotalCoins")<price)
		{
			iTween.FadeTo (button, 0.5f, 0.3f);
			clickedMat.mainTexture = buttonTex;

            if (NoCoinsMsg.GetComponent<Renderer>().material.color.a <= 0f)
            {
                iTween.FadeFrom(NoCoinsMsg, 1f, 3f);
            }
            storeConfirPopup_Weapons.SetActive (true);
		}
		else if(PlayerPrefs.GetInt("TotalCoins")>=price && clickedMat.mainTexture == buyButton[0] && PlayerPrefs.GetInt(countText.name)<99)
		{
			PlayerPrefs.SetInt (countText.name, PlayerPrefs.GetInt (countText.name) + 1);

			if (PrivadorAnalytics.GetInstance () != null) {
				PrivadorAnalytics.GetInstance ().LogEvent (countText.name + "_purchased_Count");
			}

			// The price is subtracted from the stored total, and a negative result is then clamped
			// to 0.
			PlayerPrefs.SetInt ("TotalCoins",  PlayerPrefs.GetInt ("TotalCoins")-price);
			coinsText.text = string.Empty + PlayerPrefs.GetInt ("TotalCoins");
            if (PlayerPrefs.GetInt("TotalCoins") < 0)
            {
                PlayerPrefs.SetInt("TotalCoins", 0);
                coinsText.text = "0";
            }


            iTween.FadeTo (button, 1f, 0.3f);
			// Pulses the button to scale 26 and back to 25 over 0.6 seconds, ignoring time scale;
			// CancelInvoke makes repeated buys restart the 2.3-second resetTextures delay instead
			// of stacking it.
			iTween.ScaleTo (button, iTween.Hash ("scale", new Vector3 (26, 26, 0.0001f), "time", 0.3f, "ignoretimescale", true));
			iTween.ScaleTo (button, iTween.Hash ("scale", new Vector3 (25, 25, 0.0001f),"time", 0.3f ,"delay", 0.3f, "ignoretimescale", true));

			CancelInvoke ("resetTextures");
			Invoke ("resetTextures", 2.3f);
		}
		else
		{
			// Enough coins but not armed, or count already at 99: all buttons get their normal
			// textures and this one is armed.
			resetTextures ();
			clickedMat.mainTexture = buyButton[0];
		}

		// Checked again after any purchase, so the coin icon also pulses when a buy leaves fewer
		// coins than the price.
		if(PlayerPrefs.GetInt("TotalCoins")<price)
		{
			// Negative x and y keep the icon mirrored while it pulses to about 6.47 and settles
			// back at 4.
			iTween.ScaleTo (coinIcon, iTween.Hash ("scale", new Vector3 (-6.465599f - 0f, -6.465599f - 0f, 6.465599f - 0f), "time", 0.3f, "ignoretimescale", true));
			iTween.ScaleTo (coinIcon, iTween.Hash ("scale", new Vector3 (-4f,-4f, 4f),"time", 0.3f ,"delay", 0.3f, "ignoretimescale", true));
		}


		countText.text = string.Empty +PlayerPrefs.GetInt (countText.name);

	}

	/// <summary>
	/// Saves the current texture for the release branch to restore, then leaves an armed button as
	/// it is; otherwise it clears every button and shows tex.
	/// </summary>
	void onHover(Texture tex)
	{
		lastPowerTexture = clickedMat.mainTexture;

		if(clickedMat.mainTexture == buyButton [0])
		{
			clickedMat.mainTexture = buyButton [0];
		}
		else
		{
			resetTextures ();
			clickedMat.mainTexture = tex;
		}
	}

	/// <summary>
	/// Puts the first texture back on all six power-up buttons, which also disarms any button
	/// showing buyButton[0].
	/// </summary>
	void resetTextures()
	{
		catapultButton.GetComponent<Renderer> ().material.mainTexture = catapultButtonTex [0];
		explosiveTipButton.GetComponent<Renderer> ().material.mainTexture = explosiveTipButtonTex [0];
		healthpotionButton.GetComponent<Renderer> ().material.mainTexture = healthpotionButtonTex [0];
		rapidFireButton.GetComponent<Renderer> ().material.mainTexture = rapidFireButtonTex [0];
		reginoffireButton.GetComponent<Renderer> ().material.mainTexture = reginoffireButtonTex [0];
		splitShotButton.GetComponent<Renderer> ().material.mainTexture = splitShotButtonTex [0];
	}


	public GameObject coinIcon;
	/// <summary>
	/// Fades all six power-up buttons in, dims to half alpha those the coin total cannot cover and
	/// refreshes each count text.
	/// </summary>
	public void startUnfitBuy()
	{
		// Holds the coin total. For example, 400 coins dims catapult (700), split shot (500) and
		// health potion (500) but not explosive tip (350), rapid fire (250) or reginoffire (300).
		int price = PlayerPrefs.GetInt ("TotalCoins");

		iTween.FadeTo (catapultButton, 1, 1f);
		iTween.FadeTo (explosiveTipButton, 1, 1f);
		iTween.FadeTo (splitShotButton, 1, 1f);
		iTween.FadeTo (rapidFireButton, 1, 1f);
		iTween.FadeTo (healthpotionButton, 1, 1f);
		iTween.FadeTo (reginoffireButton, 1, 1f);



		if(price<700)
			iTween.FadeTo (catapultButton, 0.5f, 1f);

		if(price<350)
			iTween.FadeTo (explosiveTipButton, 0.5f, 1f);

		if(price<500)
			iTween.FadeTo (splitShotButton, 0.5f, 1f);

		if(price<250)
			iTween.FadeTo (rapidFireButton, 0.5f, 1f);

		if(price<500)
			iTween.FadeTo (healthpotionButton, 0.5f, 1f);

		if(price<300)
			iTween.FadeTo (reginoffireButton, 0.5f, 1f);





		// Count keys are the TextMesh object names, the same keys that arrowPowerUpAction
		// increments.
		catapultButtonTextMesh.text = string.Empty + PlayerPrefs.GetInt (catapultButtonTextMesh.name);
		explosiveTipButtonTextMesh.text = string.Empty + PlayerPrefs.GetInt (explosiveTipButtonTextMesh.name);
		reginoffireButtonTextMesh.text = string.Empty + PlayerPrefs.GetInt (reginoffireButtonTextMesh.name);
		splitShotButtonTextMesh.text = string.Empty + PlayerPrefs.GetInt (splitShotButtonTextMesh.name);
		rapidFireButtonTextMesh.text = string.Empty + PlayerPrefs.GetInt (rapidFireButtonTextMesh.name);
		healthpotionButtonTextMesh.text = string.Empty + PlayerPrefs.GetInt (healthpotionButtonTextMesh.name);

	}
}
