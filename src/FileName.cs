/// <summary>
/// File names; the only member, RewardsData, has the value 0.
/// </summary>
public enum FileName
{
	RewardsData
}
