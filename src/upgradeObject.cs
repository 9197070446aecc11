/*
 * Drives a hold-to-buy upgrade button in the store menu. Start restores the tier from PlayerPrefs
 * under the object's own name and the partial payment from "healthPresentUpgrade", then shows that
 * tier's textures, labels and fill bar. While the mouse is held on the object, Update moves coins
 * from "TotalCoins" into the payment every frame and advances the tier once the payment reaches
 * priceLimits[state]. Running out of coins shows a store prompt; its Yes button, handled in the
 * same click code, shrinks the menu and opens the in-app store through openStore.
 */
using UnityEngine;
using System.Collections;
using MeldeLia;
public class upgradeObject : MonoBehaviour
{
		public UnityEngine.Texture activeTex;
		public UnityEngine.Texture normalTex;
		public UnityEngine.Texture buyTex;
		public Transform blackObject;
		public Transform normalBar;
		public Transform activeBar;
		public TextMesh upgradeIndicator;
		public TextMesh upgradeStateName;
		public TextMesh upgradeStateText;
		public TextMesh upgradeStateText2;
		public Transform scaler;
		/// <summary>
		/// Coins needed to fill each tier, indexed by state. Tiers run 0 to 3, so every per-tier
		/// array read with state needs at least four entries.
		/// </summary>
		public int[] priceLimits;
		Transform thisTrans;
		 Ray ray = new Ray();
		 RaycastHit hit = new RaycastHit();
		GameObject clickedObject;
		Material clickedMat;
		public Camera targetCamera;
		Transform camTrans;
		string objName;
		public Renderer activebarRender;
		string name2;
		int state = 0;
		public Texture[] activeStatesTex;
		public Texture[] normalStatesTex;
		public string[] stateStrings;
		public string[] stateDisplayStrings;
		GameObject inAppObject;
		bool canScale = false;
		public int presentUpgradeCount = 1;
		/// <summary>
		/// Coins moved per frame while the button is held. It is reset to 1 on release and raised
		/// by one each second by incrementInTime.
		/// </summary>
		int inTimeIncrement = 1;
		int currentCoins;
		public TextMesh coinsText;
		float scaleCount = 0.30f;
		public GameObject nextPowerUpObject;
		public storeAnimations storeAnim;

		void Start ()
		{
			thisTrans = transform;
			camTrans = targetCamera.transform;
			objName = transform.name;
			state = PlayerPrefs.GetInt (gameObject.name, 0);

			storeAnim = Camera.main.GetComponent<storeAnimations> ();

			activeTex = activeStatesTex [state];
			normalTex = normalStatesTex [state];
			GetComponent<Renderer> ().material.mainTexture = activeTex;
			upgradeStateText.text = stateStrings [state];
			upgradeStateName.text = stateDisplayStrings [state];
		if (state == 3) 
		{
			upgradeStateText2.gameObject.SetActive(true);
		}
			Debug.Log ("state string" + stateStrings [state]);
			// The partial payment uses one fixed key rather than the object's name.
			presentUpgradeCount = PlayerPrefs.GetInt ("healthPresentUpgrade", 1);
			upgradeIndicator.text = "Coins:" + presentUpgradeCount + " /" + priceLimits [state];
			// Reduces to presentUpgradeCount / priceLimits[state]; for example, 25 of 100 coins
			// gives a bar scale of 0.25.
			scaleCount = (((float)presentUpgradeCount * 10) / ((float)priceLimits [state] * 10)) * 100 * 0.01f;
			scaler.transform.localScale = new Vector3 (scaleCount, 1, 1);
		}

		void incrementInTime ()
		{
			inTimeIncrement++;
		}

		void Update ()
		{
			GetComponent<Renderer> ().material.mainTexture = normalTex;

			// Tier 3 is terminal. The object itself takes no more presses, so no more coins can be
			// spent, but the store prompt's buttons are still handled below.
			if (state >= 3) {
				upgradeIndicator.text = "Fully Upgraded";
				scaler.transform.localScale = new Vector3 (1, 1, 1);
				upgradeIndicator.GetComponent<Renderer> ().material.color = Color.red;
				nextPowerUpObject.SetActive (false);
				canScale = false;
			} else if(state > 2) {
				nextPowerUpObject.SetActive(false);
			}
			ray = targetCamera.ScreenPointToRay (Input.mousePosition);

			if (Input.GetKeyDown (KeyCode.Mouse0)) {
				Debug.DrawRay (ray.origin, ray.direction * 50, Color.green, 3f);
				if (Physics.Raycast (ray.origin, ray.direction, out hit)) {
					name2 = hit.collider.name;
					// A press starts buying only on this object and only below tier 3. Any other
					// hit is matched by name against the back button and the store prompt's Yes
					// and No buttons.
					if (name2 == objName && state < 3) {
						clickedObject = hit.collider.gameObject;
						clickedMat = clickedObject.GetComponent<Renderer> ().material;
						clickedMat.mainTexture = activeTex;
						canScale = true;
						upgradeIndicator.GetComponent<Renderer> ().material.color = Color.blue;
						activebarRender.enabled = true;
						InvokeRepeating ("incrementInTime", 0, 1);
						currentCoins = PlayerPrefs.GetInt ("TotalCoins");
						AudioManager.Get ().PlayAudio (AudioPlayType.eAPT_ButtonClick);
						if (currentCoins < priceLimits [0]) {
						

						}
					} else {
						Debug.Log ("::::::::::::::::::::::::::" + name2);
						if (name2.Contains ("back")) {
							Camera.main.gameObject.GetComponent<menuControl> ().enabled = true;

						}else if(name2.Contains ("storeConfrYes"))
						{
							menuControl.Instance.storeConfirPopup_Upgrades.SetActive(false);
							StoreOnYesCallback();
						}
						else if(name2.Contains ("storeConfrNo")) {
							menuControl.Instance.storeConfirPopup_Upgrades.SetActive(false);
							
						}

					}

				}
			} else if (Input.GetKeyUp (KeyCode.Mouse0)) {
				// A release does nothing, and also skips the buying step below, if there has been
				// no press on this object since the component started.
				if (clickedObject == null) {
					return;
				}
				canScale = false;
				upgradeIndicator.GetComponent<Renderer> ().material.color = Color.white;
				activebarRender.enabled = false;
				inTimeIncrement = 1;
				CancelInvoke ();
				currentCoins = PlayerPrefs.GetInt ("TotalCoins");
				clickedMat.mainTexture = normalTex;
				PlayerPrefs.SetInt ("TotalCoins", currentCoins);
				if (Physics.Raycast (ray.origin, ray.direction, out hit)) {
					name2 = hit.collider.name;
					
					if (name2 == objName) {
						
						
						clickedMat.mainTexture = normalTex;
						
						
			
					}
				}
				Debug.Log (activeTex.name + ":::::" + clickedMat.mainTexture.name);
			}



			if (canScale) {
				
				if (presentUpgradeCount >= priceLimits [state]) {
					return;
				}
				scaler.transform.localScale = new Vector3 (scaleCount, 1, 1);
				scaleCount = (((float)presentUpgradeCount * 10) / ((float)priceLimits [state] * 10)) * 100 * 0.01f;
				// Coins must exceed the per-frame amount: with 3 coins and an amount of 3, nothing
				// is bought and the store prompt is shown instead. On a purchase, the coin total
				// and the payment are saved together.
				if (currentCoins > inTimeIncrement && currentCoins != 0) {
					presentUpgradeCount += inTimeIncrement;
					currentCoins -= inTimeIncrement;
					coinsText.text = string.Empty + currentCoins;
					PlayerPrefs.SetInt ("TotalCoins", currentCoins);
					PlayerPrefs.SetInt ("healthPresentUpgrade", presentUpgradeCount);
				} else
				{
					GameObject t =  GameObject.Find("TotalCoinsIcon");
					if(t)
					{
						iTween.PunchScale(t, new Vector3(1,1,1), 1f);
						Debug.Log("Showing popup");
						menuControl.Instance.storeConfirPopup_Upgrades.SetActive(true);
					}
				}
				// Clamping lets the equality test below fire: with 98 paid, a limit of 100 and an
				// amount of 5, the payment becomes 103 and is cut to 100.
				if (presentUpgradeCount > priceLimits [state]) {
					presentUpgradeCount = priceLimits [state];
				}
				if (presentUpgradeCount == priceLimits [state]) {
					// The new tier is saved, the payment restarts at 0 and the bar is hidden.
					state++;
					Debug.Log("Health Upgrade gameObj.name " + gameObject.name + " State " + state);

					PlayerPrefs.SetInt (gameObject.name, state);
					presentUpgradeCount = 0;
					PlayerPrefs.SetInt ("healthPresentUpgrade", presentUpgradeCount);
					scaler.transform.localScale = Vector3.zero;

					// Objects whose name contains "health" also store the player health for the
					// tier: 125, 150, and then 200 from tier 3.
					if (gameObject.name.Contains ("health")) {
						if (state == 1)
							PlayerPrefs.SetInt ("health", 125);
						if (state == 2)
							PlayerPrefs.SetInt ("health", 150);
						if (state >= 3)
						{
							PlayerPrefs.SetInt ("health", 200);
						}
						playStorePlayerAnimations ();
					}

					// The per-tier arrays are read at the new state. Below tier 3, the
					// next-upgrade preview shows the texture at index state + 1.
					activeTex = activeStatesTex [state];
					normalTex = normalStatesTex [state];
					clickedMat.mainTexture = activeTex;
					upgradeStateText.text = stateStrings [state];
					upgradeStateName.text = stateDisplayStrings [state];
					if (state >= 2)
						upgradeStateText2.gameObject.SetActive(true);
					if (state > 2) {
						nextPowerUpObject.SetActive (false);
					} else {
						nextPowerUpObject.GetComponent<Renderer> ().material.mainTexture = normalStatesTex [state + 1];
					}

				// The analytics event is sent once per object: the "_flurry" flag is set first,
				// and the event is logged only when an analytics instance exists.
				if(PlayerPrefs.GetInt (gameObject.name + "_flurry" ,0) != 1)
				{
						PlayerPrefs.SetInt (gameObject.name + "_flurry", 1);
						if (PrivadorAnalytics.GetInstance () != null) {
							PrivadorAnalytics.GetInstance ().LogEvent (gameObject.name + "d_Count");
						}
				}
				}
				upgradeIndicator.text = "Coins: " + presentUpgradeCount + " /" + priceLimits [state];
				coinsText.text = string.Empty + currentCoins;

			}
		}


		/// <summary>
		/// Shrinks the whole menu hierarchy to zero over one second, while openStore brings up the
		/// store.
		/// </summary>
		public void StoreOnYesCallback()
		{
		Debug.Log("StoreOnYesCallback");

				iTween.ScaleTo (transform.root.gameObject, iTween.Hash ("scale", new Vector3 (0, 0, 0), "easetype", iTween.EaseType.easeInOutExpo, "time", 1));

				StartCoroutine (openStore ());

		}

		/// <summary>
		/// The store is menuControl's, which holds it whether or not it is active.
		/// </summary>
		IEnumerator openStore ()
		{
			if(inAppObject == null)
			{
				inAppObject = menuControl.Instance.inAppObject;
			}
			// The store is hidden at zero scale for one second, so its grow-in starts after the
			// menu's one-second shrink has finished.
			yield return new WaitForEndOfFrame ();
			inAppObject.SetActive (false);
			inAppObject.transform.localScale = Vector3.zero;
			yield return new WaitForSeconds (1);
			// The PaperBackground child is switched on before the store is reactivated and scaled
			// to full size over one second.
			GlobalHelper.FindChildGameObject (inAppObject.transform, "PaperBackground", true).SetActive (true);
			inAppObject.SetActive (true);
			iTween.ScaleTo (inAppObject, iTween.Hash ("scale", new Vector3 (1, 1, 1), "easetype", iTween.EaseType.easeInOutExpo, "time", 1));
		}


		public void StoreNoCallback()
		{
	
		}

		void playStorePlayerAnimations()
		{
			string up = "";
		}
	}
