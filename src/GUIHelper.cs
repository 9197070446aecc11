using UnityEngine;

public static class GUIHelper
{
	/// <summary>
	/// Rect values are screen fractions with x and y at the centre, as in
	/// ScorecardScreen.ConvertRectToScreenSpace. With useAspectRatio the height is a fraction of the
	/// screen width, so the rect keeps its shape on any screen.
	/// </summary>
	public static Rect screenRect(Rect rect, bool useAspectRatio)
	{
		float w = rect.width * Screen.width;
		float h = rect.height * (useAspectRatio ? Screen.width : Screen.height);
		return new Rect(rect.x * Screen.width - w / 2.0f, rect.y * Screen.height - h / 2.0f, w, h);
	}
}
