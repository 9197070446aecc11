/// <summary>
/// Screen kinds, numbered 0 to 8 in the order listed.
/// </summary>
public enum ScreenType
{
	eST_MainMenu,
	eST_Campaign,
	eST_Achievements,
	eST_Leaderboards,
	eST_Settings,
	eST_Store,
	eST_Weapons,
	eST_Upgrades,
	eST_Retry
}
