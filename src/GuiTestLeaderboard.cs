/*
 * Draws a scroll view in OnGUI. Its visible area and scrollable content area are set in the
 * inspector as fractions of the screen and converted to pixels on every GUI pass, so the layout
 * follows the current resolution. The buttons inside are placed in fixed pixel coordinates. With
 * ExecuteInEditMode the view also draws in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GuiTestLeaderboard : MonoBehaviour
{
	public Rect SCrollViewRect;
	public Rect ScrollListDimensions;

	public Rect ItemDimensionsAndStartPos;

	Vector2 ScrollPos = new Vector2();

	public float ItemDifference;

	/// <summary>
	/// Takes a centre point and a size as fractions of the screen and returns a pixel rect whose
	/// top-left corner is moved back by half the size; for example, x 0.5 and width 0.2 on a
	/// 1000-pixel-wide screen give a left edge of 400 and a width of 200.
	/// </summary>
	public Rect ConvertRectToScreenSpace(float x, float y, float width, float height)
	{
		float newX = x * Screen.width;
		float newY = y * Screen.height;

		float newWidth = width * Screen.width;
		float newHeight = height * Screen.height;

		Rect rect = new Rect(newX - newWidth / 2.0f, newY - newHeight / 2.0f, newWidth, newHeight);
		return rect;
	}

	/// <summary>
	/// Applies the same centre-to-corner conversion to a Rect, reading its x and y as the centre
	/// rather than the corner.
	/// </summary>
	public Rect ConvertRectToScreenSpace(Rect rect)
	{
		float newX = rect.x * Screen.width;
		float newY = rect.y * Screen.height;

		float newWidth = rect.width * Screen.width;
		float newHeight = rect.height * Screen.height;

		Rect newRect = new Rect(newX - newWidth / 2.0f, newY - newHeight / 2.0f, newWidth, newHeight);
		return newRect;
	}

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void OnGUI()
	{
		// The returned offset is stored back into ScrollPos so the scroll position carries over
		// between GUI calls, and each call must be matched by the EndScrollView below.
		ScrollPos = GUI.BeginScrollView(this.ConvertRectToScreenSpace(SCrollViewRect), ScrollPos, 
			                            this.ConvertRectToScreenSpace(ScrollListDimensions));
		// Button rects are in the scroll content's own pixel space, measured from the content's
		// top-left corner rather than the screen's.
		GUI.Button(new Rect(0, 0, 500, 20 ), "ASDSAD");

		GUI.Button(new Rect(0, 30, 100, 20 ), "ASDSAD");
		GUI.Button(new Rect(0, 60, 100, 20 ), "ASDSAD");
		GUI.Button(new Rect(0, 90, 100, 20 ), "ASDSAD");
		GUI.Button(new Rect(0, 120, 100, 20 ), "ASDSAD");
		GUI.Button(new Rect(0, 150, 100, 20 ), "ASDSAD");
		GUI.Button(new Rect(0, 180, 100, 20 ), "ASDSAD");


		GUI.EndScrollView();
	}

}
