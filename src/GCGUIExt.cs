using UnityEngine;

/// <summary>
/// Drawing helpers for the common board's pages. Rects and font sizes are in GCInfo's canvas units (MAX_WIDTH by
/// MAX_HEIGHT) and are turned into screen pixels with GCInfo's converters before the GUI call. Labels and buttons
/// set the style's font size on every call, so a style shared between sizes draws at the size asked for.
/// </summary>
public static class GCGUIExt
{
	public enum FontType
	{
		Small
	}

	const int m_normalFontSize = 25;
	const int m_smallFontSize = 20;

	public static void DrawTexture(Rect rect, Texture2D texture)
	{
		GUI.DrawTexture(GCInfo.Converter(rect), texture);
	}

	/// <summary>
	/// Draws the texture at its own aspect ratio, centred in the rect.
	/// </summary>
	public static void DrawTextureAspect(Rect rect, Texture2D texture)
	{
		GUI.DrawTexture(GCInfo.Converter(rect), texture, ScaleMode.ScaleToFit);
	}

	/// <summary>
	/// Draws the texture turned by angle degrees about its centre, keeping the rect's shape.
	/// </summary>
	public static void RotatingTexture(Rect rect, Texture2D texture, float angle)
	{
		Rect screenRect = GetAspectbuttonRect(rect);
		Matrix4x4 matrix = GUI.matrix;
		GUIUtility.RotateAroundPivot(angle, screenRect.center);
		GUI.DrawTexture(screenRect, texture);
		GUI.matrix = matrix;
	}

	public static void Label(Rect rect, string text, GUIStyle style)
	{
		Label(rect, text, style, m_normalFontSize);
	}

	public static void Label(Rect rect, string text, GUIStyle style, int fontSize)
	{
		style.fontSize = GCInfo.ConverterHeight(fontSize);
		GUI.Label(GCInfo.Converter(rect), text, style);
	}

	public static void LabelSmall(Rect rect, string text, GUIStyle style)
	{
		Label(rect, text, style, m_smallFontSize);
	}

	/// <summary>
	/// Draws the label as tall as its text needs, at least the rect's height, and gives that height in canvas units.
	/// </summary>
	public static float LabelAutoSize(Rect rect, string text, GUIStyle style)
	{
		style.fontSize = GCInfo.ConverterHeight(m_normalFontSize);
		Rect screenRect = GCInfo.Converter(rect);
		screenRect.height = Mathf.Max(screenRect.height, style.CalcSize(new GUIContent(text)).y);
		GUI.Label(screenRect, text, style);
		return screenRect.height / GCInfo.TARGET_HEIGHT * GCInfo.MAX_HEIGHT;
	}

	public static bool Button(Rect rect, string text, GUIStyle style)
	{
		return Button(rect, text, style, m_normalFontSize);
	}

	public static bool Button(Rect rect, string text, GUIStyle style, int fontSize)
	{
		style.fontSize = GCInfo.ConverterHeight(fontSize);
		return GUI.Button(GCInfo.Converter(rect), text, style);
	}

	public static bool ButtonSmall(Rect rect, string text, GUIStyle style)
	{
		return Button(rect, text, style, m_smallFontSize);
	}

	/// <summary>
	/// The popup's button keeps its rect's shape, as the popup art does.
	/// </summary>
	public static bool PopUpButton(Rect rect, string text, GUIStyle style)
	{
		style.fontSize = GCInfo.ConverterHeight(m_normalFontSize);
		return GUI.Button(GetAspectbuttonRect(rect), text, style);
	}

	/// <summary>
	/// A button that keeps its rect's shape, with the image drawn over it.
	/// </summary>
	public static bool AspectButton(Rect rect, string text, GUIStyle style, Texture2D image)
	{
		Rect screenRect = GetAspectbuttonRect(rect);
		style.fontSize = GCInfo.ConverterHeight(m_normalFontSize);
		bool clicked = GUI.Button(screenRect, text, style);
		GUI.DrawTexture(screenRect, image);
		return clicked;
	}

	/// <summary>
	/// The screen rect of a canvas rect scaled the same way along both axes (by the smaller of the two scales) and
	/// centred where the plain conversion puts it. It is in screen pixels, ready for GUI calls.
	/// </summary>
	public static Rect GetAspectbuttonRect(Rect rect)
	{
		Rect screenRect = GCInfo.Converter(rect);
		float scale = Mathf.Min(GCInfo.TARGET_WIDTH / GCInfo.MAX_WIDTH, GCInfo.TARGET_HEIGHT / GCInfo.MAX_HEIGHT);
		float width = rect.width * scale;
		float height = rect.height * scale;
		return new Rect(screenRect.x + (screenRect.width - width) / 2, screenRect.y + (screenRect.height - height) / 2, width, height);
	}

	/// <summary>
	/// A text field that shows its label while it is empty.
	/// </summary>
	public static string TextAreaLabled(Rect rect, string text, string label, GUIStyle style)
	{
		style.fontSize = GCInfo.ConverterHeight(m_normalFontSize);
		Rect screenRect = GCInfo.Converter(rect);
		text = GUI.TextField(screenRect, text, style);
		if (text == string.Empty)
		{
			GUI.Label(screenRect, label, style);
		}
		return text;
	}

	/// <summary>
	/// A password field, its characters shown as '*', that shows its label while it is empty.
	/// </summary>
	public static string PasswordLabled(Rect rect, string text, string label, GUIStyle style)
	{
		style.fontSize = GCInfo.ConverterHeight(m_normalFontSize);
		Rect screenRect = GCInfo.Converter(rect);
		text = GUI.PasswordField(screenRect, text, '*', style);
		if (text == string.Empty)
		{
			GUI.Label(screenRect, label, style);
		}
		return text;
	}

	/// <summary>
	/// The font for a text size, loaded from Resources/Fonts by the type's name; null leaves the style's default
	/// font.
	/// </summary>
	public static Font getRightFont(FontType type)
	{
		return Resources.Load("Fonts/" + type) as Font;
	}
}
