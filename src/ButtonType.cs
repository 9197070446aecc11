/// <summary>
/// Button kinds, numbered 0 through 9 in the order listed.
/// </summary>
public enum ButtonType
{
	eBT_Campaign,
	eBT_Settings,
	eBT_Leaderboards,
	eBT_Achievements,
	eBT_Store,
	eBT_Upgrades,
	eBT_Weapons,
	eBT_Back,
	eBT_Retry,
	eBT_Quit
}
