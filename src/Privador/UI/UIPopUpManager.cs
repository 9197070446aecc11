/*
 * Shows one popup at a time by instantiating a prefab under this object's transform. Every
 * ShowPopup overload forwards to the full version, each choosing a popup type. Info takes a close
 * callback, Prompt takes yes and no callbacks, and Timed takes a close time in seconds. Opening a
 * new popup closes the tracked one first, and IsAnyPopupActive reports whether a tracked panel
 * still exists.
 */
using UnityEngine;
using UnityEngine.Events;
using Privador.UI.UIEnums;

namespace Privador.UI
{
	public class UIPopUpManager : MonoBehaviour
	{
		/// <summary>
		/// Awake sets it with no check, so Instance returns the manager that woke last; it is null
		/// before any Awake.
		/// </summary>
		static UIPopUpManager _instance;
        /// <summary>
        /// Panel of the popup opened last; replaced on each ShowPopup.
        /// </summary>
        UIPopupPanel _currentPopUpPanel;

        public static UIPopUpManager Instance
        {
            get
            {
                return _instance;
            }
        }

        void Awake ()
        {
            _instance = this;
        }

        public void ShowPopup (string msg, UnityAction cancelEvent)
        {
            ShowPopup (string.Empty, msg, cancelEvent);
        }

        public void ShowPopup (string title, string msg, UnityAction cancelEvent)
        {
            ShowPopup (title, (Sprite)null, msg, UIPopupType.Info, null, null, cancelEvent);
        }

        public void ShowPopup (string title, Sprite icon, string msg, UnityAction cancelEvent)
        {
            ShowPopup (title, icon, msg, UIPopupType.Info, null, null, cancelEvent);
        }

        public void ShowPopup (string msg, UnityAction yesEvent, UnityAction noEvent)
        {
            ShowPopup (string.Empty, msg, yesEvent, noEvent);
        }

        public void ShowPopup (string title, string msg, UnityAction yesEvent, UnityAction noEvent)
        {
            ShowPopup (title, (Sprite)null, msg, UIPopupType.Prompt, yesEvent, noEvent, null);
        }

        public void ShowPopup (string title, Sprite icon, string msg, UnityAction yesEvent, UnityAction noEvent)
        {
            ShowPopup (title, icon, msg, UIPopupType.Prompt, yesEvent, noEvent, null);
        }

        /// <summary>
        /// Timed overloads pass no callbacks, so the popup only reacts to timeToClose.
        /// </summary>
        public void ShowPopup (string msg, float timeToClose)
        {
            ShowPopup (string.Empty, msg, timeToClose);
        }

        public void ShowPopup (string title, string msg, float timeToClose)
        {
            ShowPopup (title, (Sprite)null, msg, UIPopupType.Timed, null, null, null, timeToClose);
        }

        public void ShowPopup (string title, Sprite icon, string msg, float timeToClose)
        {
            ShowPopup (title, icon, msg, UIPopupType.Timed, null, null, null, timeToClose);
        }

        /// <summary>
        /// Info and Prompt calls omit timeToClose, so Setup receives the default of 1 for them.
        /// </summary>
        public void ShowPopup (string title, Sprite icon, string msg, UIPopupType type, UnityAction yesEvent, UnityAction noEvent, UnityAction closeEvent, float timeToClose = 1)
        {
            // A popup still open is closed, and the new one takes its place.
            if (_currentPopUpPanel)
            {
                _currentPopUpPanel.ClosePopup ();
                _currentPopUpPanel = null;
            }
            // A prefab must exist at this Resources path with both a RectTransform and a
            // UIPopupPanel, or the calls below fail.
            GameObject popUpObj = Resources.Load ("Popups/POP_UP") as GameObject;

            GameObject popupManager = (GameObject)Instantiate (popUpObj, transform.position, Quaternion.identity);
            popupManager.transform.SetParent (transform);
            RectTransform popupRect = popupManager.GetComponent<RectTransform> ();
            UIUtil.SetDefaultScale (popupRect);
            UIUtil.SetPivotAndAnhors (popupRect, new Vector2 (0.5f, 0.5f), Vector2.zero, Vector2.one);
            // A sizeDelta of zero makes the rect exactly match the anchor area set by the call
            // above, so the popup covers that whole area.
            popupRect.sizeDelta = new Vector2 (0, 0);
            UIPopupPanel popup = popupManager.GetComponent<UIPopupPanel> ();
            popup.Setup (title, icon, msg, type, yesEvent, noEvent, closeEvent, timeToClose);
            // Remembered so the next ShowPopup can close it and IsAnyPopupActive can see it.
            _currentPopUpPanel = popup;
        }

        public bool IsAnyPopupActive
        {
            get
            {
                // Unity's overloaded comparison treats a destroyed panel as null, so a popup that
                // has closed and been destroyed reads as inactive.
                return (_currentPopUpPanel != null);
            }
        }
	}
}
