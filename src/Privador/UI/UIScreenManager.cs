using UnityEngine;

namespace Privador.UI
{
	/// <summary>
	/// Holds the screens as its children and shows one of them at a time.
	/// </summary>
	public class UIScreenManager : MonoBehaviour
	{
		static UIScreenManager _instance;

		public static UIScreenManager Instance
		{
			get
			{
				return _instance;
			}
		}

		void Awake()
		{
			_instance = this;
		}

		/// <summary>
		/// Shows the screen with this id. With hideOthers every other screen is hidden; without it they stay as they
		/// are.
		/// </summary>
		public void GoToScreen(UIEnums.UIScreenID screenID, bool hideOthers)
		{
			foreach (UIScreen screen in GetComponentsInChildren<UIScreen>(true))
			{
				if (hideOthers || screen.screenID == screenID)
				{
					screen.gameObject.SetActive(screen.screenID == screenID);
				}
			}
		}
	}
}
