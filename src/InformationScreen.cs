/*
 * A modal message panel reached through a static accessor. ShowPage fills in the text, stores a
 * one-shot OK callback and relabels the Ok button. Pressing Ok or Escape clears the callback
 * before calling it, then hides the panel and empties the text.
 */
using UnityEngine;
using UnityEngine.UI;
using Privador;

public class InformationScreen : MonoBehaviour
{
	/// <summary>
	/// Holds only the callback from the latest ShowPage, because each call assigns to it and
	/// replaces any earlier one.
	/// </summary>
	private static event UnityEngine.Events.UnityAction OnOkbuttonClickedEvent;
	private static InformationScreen _instance = null;

	[SerializeField]
	Text message;
	Button[] buttons;

	[SerializeField]
	GameObject panel;

	public static InformationScreen GetInstance
	{
		get 
		{
			if(_instance == null)
			{
				// Used when Awake has not yet set the instance, and the search may come back null.
				_instance = FindObjectOfType(typeof(InformationScreen)) as InformationScreen;
			}
			return _instance;
		}
	}

	void Awake()
	{
		_instance = this;

		buttons = GetComponentsInChildren<Button>(true);

		foreach (Button b in buttons) {
			// Copied into a local so each lambda captures its own button, whatever the compiler's
			// closure rules for the foreach variable.
			var button = b;
			b.onClick.AddListener(() => {OnButtonClick(button);});
		}
	}

	void OnButtonClick(Button button)
	{
		switch (button.name) {
		case "Ok":
			OnOkClicked();
			break;
		}
	}

	void OnOkClicked()
	{
		UnityEngine.Events.UnityAction callback = OnOkbuttonClickedEvent;
		// Cleared before the call, so a callback runs at most once even if Ok is pressed again.
		OnOkbuttonClickedEvent = null;
		if(callback != null)
		{
			callback();
		}

		SetGameObjectActive(false);
		message.text = string.Empty;
	}

	public void ShowPage(string message)
	{
		ShowPage (message, null, "OK");
	}

	public void ShowPage(string message, UnityEngine.Events.UnityAction okButtonCallback)
	{
		ShowPage (message, okButtonCallback, "OK");
	}

	public void ShowPage(string message, UnityEngine.Events.UnityAction okButtonCallback, string okButtonText)
	{
		SetGameObjectActive (true);

		this.message.text = message;
		OnOkbuttonClickedEvent = okButtonCallback;

		if (!string.IsNullOrEmpty (okButtonText)) {
			foreach (Button b in buttons) {
				if(b.name == "Ok")
				{
					// Expects the label to be the button's first child, and skips relabeling if
					// that child has no Text.
					Text okText = b.transform.GetChild(0).GetComponent<Text>();
					if(okText)
					{
						okText.text = okButtonText;
					}
				}
			}
		}
	}

	void SetGameObjectActive(bool isActive)
	{
		panel.SetActive (isActive);
	}

	void Update()
	{
		// Only the panel is toggled, so this runs even while hidden, and Escape then just hides
		// the panel and clears the text.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			OnOkClicked();
		}
	}
}
