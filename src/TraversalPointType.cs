/// <summary>
/// Three kinds of traversal point: both, left only and right only.
/// </summary>
public enum TraversalPointType
{
	TPT_Both,
	TPT_LeftOnly,
	TPT_RightOnly
}
