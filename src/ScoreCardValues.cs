/// <summary>
/// Score card entries with fixed values: accuracy 0, headshots 1, multi-kills 2.
/// </summary>
public enum ScoreCardValues
{
	eSCV_Accuracy = 0,
	eSCV_Headshots = 1,
	eSCV_MultiKills = 2
}
