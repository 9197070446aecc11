/// <summary>
/// The values run 0 to 3 in order, Headshot first.
/// </summary>
public enum BonusType
{
	eBT_Headshot,
	eBT_DoubleKill,
	eBT_TripleKill,
	eBT_MultiKill
}
