using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Privador.UI.UIEnums;

namespace Privador.UI
{
	/// <summary>
	/// The popup prefab's panel. It looks up its children Title and Message (Text), Icon (Image) and the buttons Yes,
	/// No and Close. A button runs its action and closes the popup.
	/// </summary>
	public class UIPopupPanel : MonoBehaviour
	{
		public void Setup(string title, Sprite icon, string msg, UIPopupType type, UnityAction yesEvent, UnityAction noEvent, UnityAction closeEvent, float timeToClose)
		{
			transform.Find("Title").GetComponent<Text>().text = title;
			transform.Find("Message").GetComponent<Text>().text = msg;
			Image iconImage = transform.Find("Icon").GetComponent<Image>();
			iconImage.sprite = icon;
			iconImage.gameObject.SetActive(icon != null);

			SetButton("Yes", type == UIPopupType.Prompt, yesEvent);
			SetButton("No", type == UIPopupType.Prompt, noEvent);
			SetButton("Close", type == UIPopupType.Info, closeEvent);

			if (type == UIPopupType.Timed)
			{
				Invoke("ClosePopup", timeToClose);
			}
		}

		void SetButton(string buttonName, bool shown, UnityAction action)
		{
			Transform button = transform.Find(buttonName);
			button.gameObject.SetActive(shown);
			button.GetComponent<Button>().onClick.AddListener(() =>
			{
				if (action != null)
				{
					action();
				}
				ClosePopup();
			});
		}

		public void ClosePopup()
		{
			Destroy(gameObject);
		}
	}
}
