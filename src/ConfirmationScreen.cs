/*
 * A modal yes/no prompt. ShowPage shows the panel, sets the message, stores both callbacks and
 * relabels the buttons. Clicking a child button named "Yes" or "No", or pressing Escape while the
 * panel is visible, runs the matching callback and hides the panel. The callbacks are static and
 * replaced on each ShowPage call, so only the latest pair runs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ConfirmationScreen : MonoBehaviour {
	private static ConfirmationScreen _instance = null;
	/// <summary>
	/// Returns the instance set in Awake, or falls back to a scene search when Awake has not yet
	/// run; the result is null if none exists.
	/// </summary>
	public static ConfirmationScreen GetInstance
	{
		get{
			if(_instance == null)
				_instance = FindObjectOfType (typeof(ConfirmationScreen)) as ConfirmationScreen;			
			return _instance;
		}
	}

	[SerializeField]Text message;
	[SerializeField]GameObject panel;
	private static event UnityAction OnYesbuttonClickedEvent;
	private static event UnityAction OnNobuttonClickedEvent;


	Button[] buttons;


	void Awake()
	{
		_instance = this;
		// Passing true also collects buttons on inactive children, so the hidden panel's buttons
		// are found.
		buttons = this.GetComponentsInChildren<Button> (true);
		
		foreach(Button button in buttons)
		{
			// Each lambda captures its own button through this copy rather than the loop variable.
			Button id = button;
			button.onClick.AddListener(() => OnButtonClick(id));
		}
	}

	void OnButtonClick(Button button){
		Debug.Log("Button Click :" + button.name);
		// Buttons are told apart only by GameObject name; any other name is logged and ignored.
		switch (button.name) {
		case "Yes":
			OnYesClicked();
			break;
		case "No":
			OnNoClicked();
			break;
		}
	}

	public void OnYesClicked()
	{
		if (OnYesbuttonClickedEvent != null) 
			OnYesbuttonClickedEvent ();
		SetGameObjectActive (false);
	}

	public void OnNoClicked()
	{
		if (OnNobuttonClickedEvent != null) 
			OnNobuttonClickedEvent ();

		SetGameObjectActive (false);
	}

	public void ShowPage(string message, UnityAction yesbuttoncallback, UnityAction nobuttoncallback)
	{
		ShowPage (message, yesbuttoncallback, nobuttoncallback, "YES", "NO");
	}

	public void ShowPage(string message, UnityAction yesbuttoncallback, UnityAction nobuttoncallback, string yesButtonText, string noButtonText)
	{
		SetGameObjectActive (true);
		this.message.text = message;
		// Assignment replaces any earlier handlers, so only this call's callbacks run.
		OnYesbuttonClickedEvent = yesbuttoncallback;
		OnNobuttonClickedEvent = nobuttoncallback;


		// With the four-argument overload, the buttons are always relabelled "YES" and "NO". If
		// only one text is given, the other label is set to that null or empty value.
		if (!string.IsNullOrEmpty (yesButtonText) || !string.IsNullOrEmpty (noButtonText)) {

			foreach(Button button in buttons)
			{
				if(button.name == "Yes"){
					// The label is expected as a Text component on the button's first child.
					Text buttonText = button.transform.GetChild(0).GetComponent<Text>();

					if(buttonText){
						buttonText.text= yesButtonText;
					}
				}


				if(button.name == "No"){
					Text buttonText = button.transform.GetChild(0).GetComponent<Text>();
			
					if(buttonText){
						buttonText.text= noButtonText;
					}
				}
			}
		}


	}

	void SetGameObjectActive(bool isActive)
	{
		panel.SetActive (isActive);
	}
	void Update () 
	{
		if (panel.activeSelf && Input.GetKeyDown (KeyCode.Escape)) 
		{
			this.OnNoClicked();
		}
	}
}
