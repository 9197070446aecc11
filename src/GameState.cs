/// <summary>
/// Pause types for GameStateManager.PauseGame: any value but 0 leaves Time.timeScale running.
/// </summary>
public class GameState
{
	public const int Paused_InGameUI = 1;
}
