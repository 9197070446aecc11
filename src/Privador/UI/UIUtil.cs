/*
 * Small static helpers that set a RectTransform's scale, pivot and anchors, or a button's
 * interactable flag, directly from their arguments.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Privador.UI
{
	public static class UIUtil
	{
		public static void SetDefaultScale(RectTransform rectTransform)
		{
			rectTransform.localScale = Vector3.one;
		}

		/// <summary>
		/// Sets the pivot, then both anchor corners; equal min and max give a single anchor point.
		/// </summary>
		public static void SetPivotAndAnhors(RectTransform rectTransform, Vector2 pivot, Vector2 anchorMin, Vector2 anchorMax)
		{
			rectTransform.pivot = pivot;
			rectTransform.anchorMin = anchorMin;
			rectTransform.anchorMax = anchorMax;
		}

		public static void SetInteractability(Button button, bool interactable)
		{
			button.interactable = interactable;
		}
	}
}
