namespace Privador.UI.UIEnums
{
	/// <summary>
	/// The screens UIScreenManager switches between. NONE is the default, plain screen.
	/// </summary>
	public enum UIScreenID
	{
		NONE,
		MenuUI,
		Settings,
		Rewards,
		InApps,
		GPGSPanel,
		CampaignMap
	}

	/// <summary>
	/// Info has a close button, Prompt has yes and no, Timed has no buttons and closes itself.
	/// </summary>
	public enum UIPopupType
	{
		Info,
		Prompt,
		Timed
	}
}
