/*
 * Runs a coin shop screen: it starts Google Play billing, queries three coin-pack SKUs and handles
 * taps by raycasting from the target camera. A press records the hit object and swaps in its
 * pressed texture; the release acts only on that same object, so dragging off cancels. Pack
 * buttons take two taps: the first shows the buy texture, the second starts the purchase. Other
 * buttons leave the screen or grant one-time coin rewards kept in PlayerPrefs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Prime31;
public class inappPurchases : MonoBehaviour
{
	private Transform thisTrans;
	Ray ray;
	RaycastHit hit;
	GameObject clickedObject;
	Material clickedMat;
	public Texture[] buyButtonTex;
	public Texture[] pouchOfcoinsTex;
	public Texture[] chestOfCoinsTex;
	public Texture[] potOfcoinsTex;
	public Texture[] backButtonTex;
	public GameObject buyButton;
	public GameObject pouchOfcoins;
	public GameObject chestOfCoins;
	public GameObject potOfcoins;
	public GameObject backButton;
	public GameObject pauseMenu;
	public TextMesh coinText;
	public Camera targetCamera;
	public GameObject CoinsObject;
	public GameObject screen1;
	public TextMesh status;
	public Renderer[] bloodRender;


	bool isWaitingForResponse = false;
	float lastTime;
	float iterator = 0;
	float currtime = 0;

	bool isKeyboardIsOpened = false;
	/// <summary>
	/// Static so the inventory handler is subscribed once per run, even when this screen is enabled
	/// again or a new scene is loaded.
	/// </summary>
	static bool inventoryListenerAdded = false;
	/// <summary>
	/// Replaced by the SKU list from each successful inventory query; shared by every instance.
	/// </summary>
	public static List<GoogleSkuInfo> _products = new List<GoogleSkuInfo>();
	public string emailLink;
	public Texture[] fbTexture;
	/// <summary>
	/// Awake runs before Start, so billing is initialised before Start queries the inventory.
	/// </summary>
	void Awake()
	{
		string key = string.Empty;

		key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		GoogleIAB.init(key);
	}
	
	/// <summary>
	/// Each opening starts on the first screen and hides CoinsObject; OnDisable shows it again.
	/// </summary>
	void OnEnable(){
		screen1.SetActive (true);
		if (CoinsObject != null) {
			CoinsObject.SetActive(false);
		}
	}
	void OnDisable(){
		if (CoinsObject != null) {
			CoinsObject.SetActive(true);
		}
	}
	
	void ShareComplete()
	{
	}
	
	void ShareCompleteWithUrl(string url)
	{
	}
	void Start()
	{
		updateCoinsText();
		
		string[] skus = { "chest_of_coins","pot_of_coins","pouch_of_coins" };
		GoogleIAB.queryInventory( skus );
	}
	
	
	/// <summary>
	/// Fades the status text to fully transparent over one second.
	/// </summary>
	void fadestatus(){
		if (status.gameObject != null) {
			iTween.FadeTo(status.gameObject,0.0f,1.0f);
		}
	}
	void Update () {
		// With time scale at zero deltaTime is 0, so a fixed 0.01 step keeps the press debounce
		// clock running while the game is paused.
		if(Time.deltaTime > 0){
			iterator = Time.deltaTime;
		}else{
			iterator = 0.01f;
		}
		currtime += iterator;
		
		// The balance can change while this screen is not shown (a rewarded video, the armoury),
		// so it is shown again whenever it differs from the saved one.
		if(coinText != null && coinText.text != string.Empty + PlayerPrefs.GetInt("TotalCoins"))
		{
			updateCoinsText();
		}
		
		if(!inventoryListenerAdded)
		{
			inventoryListenerAdded = true;
			GoogleIABManager.queryInventorySucceededEvent += delegate( List<GooglePurchase> purList, List<GoogleSkuInfo> skusList )
			{
				_products = skusList;
			};
		}
		
		// Escape mirrors part of the back button: in MainMenu with the camera at x 20000 the main
		// camera moves to (0, 0, -100); at x 10000, or in any other scene, this screen closes and
		// the pause menu opens.
		if(Input.GetKeyDown(KeyCode.Escape)){
			backButton.GetComponent<Renderer>().material.mainTexture = backButtonTex[0];
			if(gotoInappScene.fromstore)
			{
				gotoInappScene.fromstore=false;
				customApplication.LoadLevel("store");
			}
			if(	Application.loadedLevelName.Contains("MainMenu") && targetCamera.transform.position.x == 20000f )
			{
				Camera.main.transform.position = new Vector3(0f,0f,-100f);
			}
			else if(!Application.loadedLevelName.Contains("MainMenu") || targetCamera.transform.position.x == 10000f)
			{
				if (pauseMenu != null) {
					this.gameObject.SetActive (false);
					pauseMenu.SetActive (true);
				}
			}
		}
		
		ray = targetCamera.ScreenPointToRay(Input.mousePosition);
		if(Input.GetKeyDown(KeyCode.Mouse0)){
			if (Physics.Raycast(ray.origin, ray.direction,out hit)){
				// Presses within one second of the last accepted one are ignored; lastTime only
				// moves forward once a press passes this check.
				if(currtime-lastTime<1f)
				{
					return;
				}
					
				lastTime = currtime;
				string hName = hit.collider.name;
				clickedObject = hit.collider.gameObject;
				if(clickedObject.GetComponent<Renderer>()!=null)
				{
					clickedMat = clickedObject.GetComponent<Renderer>().material;
				}
				switch(hName)
				{
				case "backButton":
					Debug.Log("in app backbu"+
					      "tton is clicked");
					bloodRender[0].material.mainTexture = backButtonTex[1];
					break;
				case "freecoins":
					break;
				case "chestOfCoins":
					// A pack already showing the buy texture gets no pressed texture, but
					// clickedObject is already set, so the release still reaches inappAction and
					// buys.
					if(chestOfCoins.GetComponent<Renderer>().material.mainTexture == buyButtonTex[0])
					{
						return;	
					}
					chestOfCoins.GetComponent<Renderer>().material.mainTexture = chestOfCoinsTex[1];
					break;
				case "pouchOfCoins":
					if(pouchOfcoins.GetComponent<Renderer>().material.mainTexture == buyButtonTex[0])
					{
						return;
					}
					pouchOfcoins.GetComponent<Renderer>().material.mainTexture = pouchOfcoinsTex[1];
					break;
				case "potOfCoins":
					if(potOfcoins.GetComponent<Renderer>().material.mainTexture == buyButtonTex[0])
					{
						return;
					}
					potOfcoins.GetComponent<Renderer>().material.mainTexture = potOfcoinsTex[1];
					break;
				case "FBSHARE":
				break;

				case "submit":
					break;
					
				}
			}
		}
		else if(Input.GetKeyUp(KeyCode.Mouse0))
		{	
			bloodRender[0].material.mainTexture = backButtonTex[0];
			if (Physics.Raycast(ray.origin, ray.direction,out hit)){
				
				string hName = hit.collider.name;
				
				// The release counts only on the object that was pressed; releasing over another
				// collider does nothing.
				if(clickedObject != hit.collider.gameObject)
				{
					return;	
				}
				switch(hName)
				{
					
				case "backButton":
					if(	Application.loadedLevelName.Contains("MainMenu") && GameObject.Find("TotalCoinsIcon") != null)
					{
						GameObject.Find("TotalCoinsIcon").GetComponent<Renderer>().enabled = true;
					}
					backButton.GetComponent<Renderer>().material.mainTexture = backButtonTex[0];
					
					if(gotoInappScene.fromstore)
					{
						gotoInappScene.fromstore=false;
						customApplication.LoadLevel("store");
					}
					// At x 20000 the shop returns to the menu UI; elsewhere in MainMenu except x
					// 10000 the scene reloads; otherwise the pause menu comes back.
					if(	Application.loadedLevelName.Contains("MainMenu") && targetCamera.transform.position.x == 20000f )
					{
						Camera.main.transform.position = new Vector3(0f,0f,-100f);
						Privador.UI.UIScreenManager.Instance.GoToScreen( Privador.UI.UIEnums.UIScreenID.MenuUI, true);
					}
					else if(Application.loadedLevelName.Contains("MainMenu") && targetCamera.transform.position.x != 10000f)
					{
						customApplication.LoadLevel("MainMenu");
					}
					else
					{
						if (pauseMenu != null) {
							this.gameObject.SetActive (false);
							pauseMenu.SetActive (true);
						}
					}
					break;
				case "chestOfCoins":
					// The coin amount picks the SKU inside inappAction: 15000 chest, 5000 pot,
					// 2000 pouch.
					inappAction(chestOfCoins,chestOfCoinsTex[0],15000);
					break;
					
				case "potOfCoins":
					inappAction(potOfcoins,potOfcoinsTex[0],5000);
					break;
					
				case "pouchOfCoins":
					inappAction(pouchOfcoins,pouchOfcoinsTex[0],2000);
					break;
				
				
				case "freecoins":
					{
					screen1.SetActive(false);
					mainMenuNew.m_ActiveScreen= CurrentScreen.eCS_EarnFree;
					three3dHud.m_ActiveInGameScreen = CurrentScreen.eCS_EarnFree;
					}
					break;
					
				case "Textbox":
					Debug.Log("Textbox is clicked");
					isKeyboardIsOpened = true;
					break;
				case "FBSHARE":
					break;
				
				case "Disclaimer":
					Application.OpenURL("http://site.example/disclaimer/disclaimer.html");
					break;
				case "submit":
					GCManager.CheckInternet();
					// Runs only when online and before the email reward was taken; otherwise the
					// network error popup is raised.
					if(GCInfo._internetAvailable && PlayerPrefs.GetInt("EmailShared",0) == 0)
					{
						StartCoroutine(submitData());
					}
					else
					{
						GCManager.errorMsg = "Network is needed for the activity";
						GCManager.errorPopup = true;
					}
					break;
				case "download":
					GCManager.CheckInternet();
					// Opens the store page and grants 75 coins once; isDownloaded blocks repeats,
					// and the button is hidden at the end of Update.
					if(GCInfo._internetAvailable && PlayerPrefs.GetInt("isDownloaded",0) == 0){
						Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.partnerapp");
						PlayerPrefs.SetInt("TotalCoins",PlayerPrefs.GetInt("TotalCoins") + 75);
						updateCoinsText();
						PlayerPrefs.SetInt("isDownloaded",1);
						updateCoinsText();
					}
					else
					{
						GCManager.errorMsg = "Network is needed for the activity";
						GCManager.errorPopup = true;
					}
					break;

				}
			}
		}
		
		// GameObject.Find returns only active objects, so once hidden these buttons are no longer
		// found and the checks stop acting.
		if(PlayerPrefs.GetInt("isDownloaded",0) == 1 && GameObject.Find("download") != null )
		{
			GameObject.Find("download").SetActive(false);
		}
		if(PlayerPrefs.GetInt("EmailShared",0) == 1 && GameObject.Find("submit") != null)
		{
			GameObject.Find("submit").SetActive(false);
		}
	}
	
	void OnGUI ()
	{
		// The field appears after a tap on Textbox and stays until the email reward is taken; its
		// text is what submitData posts.
		if(isKeyboardIsOpened && PlayerPrefs.GetInt("EmailShared",0) == 0)
		{
			emailLink = GUI.TextField(new Rect(Screen.width * 0.3f, Screen.height * 0.05f, Screen.width * 0.4f, Screen.height * 0.1f), emailLink, GUI.skin.textField);
		}
		
	}
	
	
	/// <summary>
	/// Posts the email and, when logged in, the user's name (else an empty name) as a form. After
	/// the request finishes it grants 30 coins and sets EmailShared, which hides submit and the
	/// text field.
	/// </summary>
	IEnumerator submitData()
	{
		WWWForm form = new WWWForm ();
		form.AddField ("email", emailLink);
		if(GCUserDetails.GetInstance().isLoggedIn) {
			GCManager.MakeCall (GCManager.APICall.GetUserDetail);
			string NAME = GCUserDetails.GetInstance().GetName();
			form.AddField ("name", string.Empty +NAME);
		} else {
			form.AddField ("name", string.Empty);
		}
		
		WWW w2 = new WWW ("http://203.0.113.10/feedback/submit.php", form);
		yield return w2;
		
		if (w2.isDone) {
			PlayerPrefs.SetInt("TotalCoins",PlayerPrefs.GetInt("TotalCoins") + 30);
			updateCoinsText();
			PlayerPrefs.SetInt("EmailShared",1);
		}
		
		Debug.Log (w2.text);
		
	}
	/// <summary>
	/// Two-step buy button. If the pack already shows the buy texture, its normal texture returns,
	/// a reset replaces any pending one for 4 seconds later, the pack bounces and the purchase for
	/// the SKU chosen by coinsToGive starts; no coins are added here. Otherwise every button resets
	/// and this pack shows the buy texture, so only one pack is armed at a time.
	/// </summary>
	void inappAction(GameObject inappObj,Texture objNormalTex,int coinsToGive)
	{
		if(inappObj.GetComponent<Renderer>().material.mainTexture == buyButtonTex[0])
		{
			inappObj.GetComponent<Renderer>().material.mainTexture = objNormalTex;
			CancelInvoke("resetToOriginTexutes");
			Invoke("resetToOriginTexutes",4);
			iTween.PunchScale(inappObj, new Vector3(1f, 1f, 1f), 1f );
			if(coinsToGive == 2000)
			{
				GoogleIAB.purchaseProduct("pouch_of_coins");
			}
			else if(coinsToGive == 5000)
			{
				GoogleIAB.purchaseProduct("pot_of_coins");
			}
			else if(coinsToGive == 15000)
			{
				GoogleIAB.purchaseProduct("chest_of_coins");
			}
		}
		else
		{
			resetToOriginTexutes();
			inappObj.GetComponent<Renderer>().material.mainTexture = buyButtonTex[0];
		}
	}
	/// <summary>
	/// Puts the back button and all three packs on their normal textures, disarming any buy state.
	/// </summary>
	void resetToOriginTexutes()
	{
		backButton.GetComponent<Renderer>().material.mainTexture = backButtonTex[0];
		chestOfCoins.GetComponent<Renderer>().material.mainTexture = chestOfCoinsTex[0];
		potOfcoins.GetComponent<Renderer>().material.mainTexture = potOfcoinsTex[0];
		pouchOfcoins.GetComponent<Renderer>().material.mainTexture = pouchOfcoinsTex[0];
		
	}
	
	void updateCoinsText()
	{
		if(coinText != null)
		{
			coinText.text =string.Empty+ PlayerPrefs.GetInt("TotalCoins");
			iTween.PunchScale(coinText.gameObject,new Vector3(0.2f, 0.2f, 1f),1f);
		}	
	}
}
