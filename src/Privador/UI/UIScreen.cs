using UnityEngine;
using UnityEngine.UI;

namespace Privador.UI
{
	/// <summary>
	/// A uGUI screen that UIScreenManager shows by its screenID. Every Button under it, shown or hidden, reports to
	/// OnClick, and Escape raises onEscape while the screen is active.
	/// </summary>
	public class UIScreen : MonoBehaviour
	{
		public UIEnums.UIScreenID screenID;

		protected System.Action onEscape;

		public virtual void Awake()
		{
			foreach (Button button in GetComponentsInChildren<Button>(true))
			{
				Button b = button;
				b.onClick.AddListener(() => OnClick(b));
			}
		}

		public virtual void Update()
		{
			if (Input.GetKeyDown(KeyCode.Escape) && onEscape != null)
			{
				onEscape();
			}
		}

		public virtual void OnClick(Button button)
		{
		}
	}
}
