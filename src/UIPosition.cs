/// <summary>
/// Five places on screen: the four corners and the center.
/// </summary>
public enum UIPosition
{
	eUIP_TopLeft,
	eUIP_TopRight,
	eUIP_BottomLeft,
	eUIP_BottomRight,
	eUIP_Center
}
