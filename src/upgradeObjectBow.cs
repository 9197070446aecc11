/*
 * Drives the bow's hold-to-buy upgrade button with the same flow as the health upgrade, but with
 * only one purchasable tier. Start restores the tier from PlayerPrefs under the object's name and
 * the partial payment from "bowPresentUpgrade", guarding its array reads against a tier past the
 * arrays' ends. While the mouse is held on the object, Update moves coins from "TotalCoins" into
 * the payment each frame and raises the tier when priceLimits[state] is reached. From tier 1 on,
 * Update shows the button as fully upgraded and returns at once.
 */
using UnityEngine;
using System.Collections;
public class upgradeObjectBow : MonoBehaviour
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
		public Transform scaler;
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
		public GameObject m_OldBow;
		public GameObject m_newBow;
		public bool justOnceForBowAnims = false;
		bool canScale = false;
		public int presentUpgradeCount = 1;
		/// <summary>
		/// Coins moved per frame while the button is held. It starts at 5, is reset to 5 on release
		/// and is raised by one each second by incrementInTime.
		/// </summary>
		int inTimeIncrement = 5;
		int currentCoins;
		public TextMesh coinsText;
		float scaleCount = 0.30f;
		private bool prevCanScale = false;
		public GameObject nextPowerUpObject;
		public storeAnimations storeAnim;

		void Start ()
		{
			thisTrans = transform;
			camTrans = targetCamera.transform;
			objName = transform.name;
			state = PlayerPrefs.GetInt (gameObject.name, 0);
			Debug.Log("state"+state);

			storeAnim = Camera.main.GetComponent<storeAnimations> ();
			GetComponent<Renderer> ().material.mainTexture = normalTex;
		if (state < stateStrings.Length) 
		{
			upgradeStateText.text = stateStrings [state];
			upgradeStateName.text = stateDisplayStrings [state];

		}
		presentUpgradeCount = PlayerPrefs.GetInt ("bowPresentUpgrade", 1);
		// Past the last tier, the bar ratio uses the final price limit instead of a missing entry.
		if (state < priceLimits.Length) 
		{
			upgradeIndicator.text = "Coins:" + presentUpgradeCount + " /" + priceLimits [state];
			scaleCount = ((float)presentUpgradeCount / (float)priceLimits [state]);
		} else {
			upgradeIndicator.text = "Upgraded";
			scaleCount = ((float)presentUpgradeCount / (float)priceLimits [priceLimits.Length - 1]);
		}
		scaler.transform.localScale = new Vector3 (scaleCount, 1, 1);
		}

		void incrementInTime ()
		{
			inTimeIncrement++;
		}

		void Update ()
		{

		// Tier 1 is terminal here: the bar is filled, the label reads Fully Upgraded, and the rest
		// of Update, including presses and buying, is skipped on every frame.
		if (state >= 1) {
			// On the first terminal frame, the flag is saved to PlayerPrefs and set on the field.
			if(PlayerPrefs.GetInt("justOnceForBowAnims",0) == 0)
			{
				PlayerPrefs.SetInt("justOnceForBowAnims",1);
			}
			if(!justOnceForBowAnims)
			{
				justOnceForBowAnims = true;
			}
				upgradeIndicator.text = "Fully Upgraded";
				scaler.transform.localScale = new Vector3 (1, 1, 1);
				upgradeIndicator.GetComponent<Renderer> ().material.color = Color.red;
				GetComponent<Renderer> ().material.mainTexture = normalTex;
				
				return;
			}
			ray = targetCamera.ScreenPointToRay (Input.mousePosition);

			if (Input.GetKeyDown (KeyCode.Mouse0)) {
				if (Physics.Raycast (ray.origin, ray.direction, out hit)) {
					name2 = hit.collider.name;
					// Only a press on this object starts buying. Unlike the health button, other
					// hits are not matched to the back button or the store prompt buttons.
					if (name2 == objName) {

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
					}
				}
			} else if (Input.GetKeyUp (KeyCode.Mouse0)) {
				// A release before any press on this object does nothing and skips the buying
				// step.
				if (clickedObject == null) {
					return;
				}
				canScale = false;
				upgradeIndicator.GetComponent<Renderer> ().material.color = Color.white;
				activebarRender.enabled = false;
				inTimeIncrement = 5;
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
			}

			if (canScale) {
				if (presentUpgradeCount >= priceLimits [state]) {
					return;
				}
				scaler.transform.localScale = new Vector3 (scaleCount, 1, 1);
				scaleCount = ((float)presentUpgradeCount / (float)priceLimits [state]);
				// Coins must exceed the per-frame amount, so 5 coins against an amount of 5
				// punches the TotalCoinsIcon and shows the store prompt instead.
				if (currentCoins > inTimeIncrement && currentCoins != 0) {
					presentUpgradeCount += inTimeIncrement;
					currentCoins -= inTimeIncrement;
					coinsText.text = string.Empty + currentCoins;
					PlayerPrefs.SetInt ("TotalCoins", currentCoins);
				PlayerPrefs.SetInt ("bowPresentUpgrade", presentUpgradeCount);
			} else {
				iTween.PunchScale(GameObject.Find("TotalCoinsIcon"), new Vector3(1,1,1), 1f);
				Debug.Log("Showing popup");
				menuControl.Instance.storeConfirPopup_Upgrades.SetActive(true);
			}
			// Clamping makes the equality test below fire: 198 paid plus 5, against a limit of
			// 200, is cut to 200.
			if (presentUpgradeCount > priceLimits [state]) {
				presentUpgradeCount = priceLimits [state];
			}
			if (presentUpgradeCount == priceLimits [state]) {
				// The new tier is saved under the object's name, and the next frame's early return
				// then locks the button.
				state++;
			Debug.Log("Bow Upgrade gameObj.name " + gameObject.name + " State " + state);
				PlayerPrefs.SetInt (gameObject.name, state);
				presentUpgradeCount = 0;
				scaler.transform.localScale = Vector3.zero;
				
				// Textures and labels change only while the new tier still has entries in the
				// arrays.
				if (state < stateStrings.Length) {
					activeTex = activeStatesTex [state];
					normalTex = normalStatesTex [state];
					clickedMat.mainTexture = activeTex;
					upgradeStateText.text = stateStrings [state];
					upgradeStateName.text = stateDisplayStrings [state];
				}
				
			}
			if (state < priceLimits.Length) {
				upgradeIndicator.text = "Coins: " + presentUpgradeCount + " /" + priceLimits [state];
			}
			coinsText.text = string.Empty + currentCoins;
		}

		prevCanScale = canScale;
	}



		public void StoreOnYesCallback()
		{
		Debug.Log("StoreOnYesCallback");

		// Shrinks the whole menu hierarchy to zero over one second before openStore shows the
		// store.
		iTween.ScaleTo (transform.root.gameObject, iTween.Hash ("scale", new Vector3 (0, 0, 0), "easetype", iTween.EaseType.easeInOutExpo, "time", 1));
		
		StartCoroutine (openStore ());
		}

		IEnumerator openStore ()
		{
		    GameObject inAppObject ;
			// GameObject.Find returns only active objects, so the store must be active when this
			// runs. It is then hidden at zero scale for one second, matching the menu's shrink,
			// and grown back over one second.
			inAppObject = GameObject.Find ("inAppObject");
			yield return new WaitForEndOfFrame ();
			inAppObject.SetActive (false);
			inAppObject.transform.localScale = Vector3.zero;
			yield return new WaitForSeconds (1);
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
