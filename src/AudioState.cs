/// <summary>
/// The values run 0 to 2 in listed order, Playing first.
/// </summary>
public enum AudioState
{
	eAS_Playing,
	eAS_Paused,
	eAS_Stopped
}
