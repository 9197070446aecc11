/*
 * Quit confirmation popup that, while shown, blocks both main menus and listens for interstitial
 * closes. Yes shows an interstitial when one is ready and quits once it closes, or quits at once.
 * No and Escape just hide the popup, and OnDisable then undoes the blocking.
 */
using UnityEngine;
using UnityEngine.UI;
using MeldeLia;

public class QuitPopup : MonoBehaviour {

	private AudioManager _audioObject;
	private static QuitPopup _instance;
	public static QuitPopup Instance { get { return _instance; } }
	bool isGameEndInterstitial;

	void Awake()
	{
		_instance = this;
	}

	// Use this for initialization
	void Start () {

		var buttons = GetComponentsInChildren<Button>(true);

		_audioObject = GameObject.Find ("AudioObject").GetComponent<AudioManager>();

		foreach (var button in buttons) {
			var b = button;
			// The true argument also wires buttons that start inactive, and OnClick routes each
			// press by the button's name.
			button.onClick.AddListener(() => OnClick(b));
		}
	
	}

	void OnEnable()
	{
		isGameEndInterstitial = false;
		PrivadorIntertitial.GetInstance ().OnInterstitialClosed += CloseApplication;
		// Both menus under the popup take no press while it shows, as under the version popups.
		VersionCheckerUI.DisableMainMenuButtons (true);
	}

	void OnDisable()
	{
		PrivadorIntertitial.GetInstance ().OnInterstitialClosed -= CloseApplication;
		VersionCheckerUI.DisableMainMenuButtons (false);
	}

	void Update()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			OnEscape();
		}
	}

	void OnClick(Button button)
	{
		PlayAudio (AudioPlayType.eAPT_ButtonClick);
		switch (button.name) {
		case "Yes":
			CloseApplication();
			break;
		case "No":
			OnEscape();
			break;
		}
		
	}

	public void GameEndInterstitial()
	{
		if (isGameEndInterstitial) {
			Application.Quit();
		}
	}

	void PlayAudio(AudioPlayType audioType)
	{
		if (_audioObject != null) {
			_audioObject.PlayAudio(audioType);
		}
	}

	void OnEscape()
	{
		gameObject.SetActive (false);
	}

	void CloseApplication()
	{
		// The first pass with an ad ready sets the flag and shows the ad. The ad's close event
		// re-enters here through the OnEnable subscription, and the set flag sends it to Quit.
		if (PrivadorIntertitial.GetInstance ().IsInterstitialAvailable (false) && !isGameEndInterstitial) {
			isGameEndInterstitial = true;
			PrivadorIntertitial.GetInstance ().ShowInterstitial (false);
		} else {
			Application.Quit();
		}
	}
}
