/*
 * Tracks the current game state, the state before it, and a flag saying whether the current state
 * counts as in-game. Callers reach the one shared instance through GetInstance, which creates it
 * on first use. They then either set a state directly or call helpers that load a scene, pause or
 * resume. Each of these updates the flag, and most also record the previous state before setting a
 * fixed new one. Pausing and resuming also stop and restart Unity's time scale.
 */
using UnityEngine; 

/// <summary>
/// Game State Manager
/// </summary>
public class GameStateManager
{
	public enum GameStates
	{
		eGS_Intro,
		eGS_Splash,
		eGS_Menus,
		eGS_Loading,
		eGS_PreGame,
		eGS_Game,
		eGS_InGameTutorial,
		eGS_InGamePause,
		eGS_EndGame
	};
	private static GameStateManager m_GameStateInstance;

	//current state variables
	private GameStates m_CurrentGameState;
	private GameStates m_PreviousGameState;
	private bool m_IsGame;
	public bool IsInGame { get { return m_IsGame; } }
	public GameStateManager() { m_CurrentGameState = GameStates.eGS_Intro; m_PreviousGameState = GameStates.eGS_Intro; m_IsGame = false; }

	/// <summary>
	/// Gets the instance of the object.
	/// Note: Should only be one manager in the game
	/// </summary>
	public static GameStateManager GetInstance()
	{
		//verify we have been instantiated
		if(m_GameStateInstance==null)
		{
			m_GameStateInstance = new GameStateManager();
		}

		//return reference to instance
		return m_GameStateInstance;
	}

	public void SetGameState( GameStates state) 
	{
		m_PreviousGameState = m_CurrentGameState;
		m_CurrentGameState = state;
		// Five of the nine states count as in-game, while Intro, Splash, Menus and Loading clear
		// the flag.
		if(	state == GameStates.eGS_Game || state == GameStates.eGS_EndGame ||
			state == GameStates.eGS_PreGame || state == GameStates.eGS_InGamePause ||
			state == GameStates.eGS_InGameTutorial)
		{
			m_IsGame = true;
		}
		else
		{
			m_IsGame = false;
		}
	}

	public GameStates GetCurrentGameState() { return m_CurrentGameState; }
	public GameStates GetPreviousGameState() { return m_PreviousGameState; }

	public void LoadLevel(int index)
	{
		m_PreviousGameState = m_CurrentGameState;
		// The state is set to PreGame before the scene load is requested, so code that reads it
		// during loading already sees PreGame.
		m_CurrentGameState = GameStates.eGS_PreGame;
		Application.LoadLevel(index);
		m_IsGame = true;
	}

	public void LoadNextLevel()
	{
		m_PreviousGameState = m_CurrentGameState;
		m_CurrentGameState = GameStates.eGS_PreGame;
		// Relies on build index order, e.g. from scene index 3 this loads index 4.
		customApplication.LoadLevel(Application.loadedLevel + 1);
		m_IsGame = true;
	}

	public void LoadPrevLevel()
	{
		m_PreviousGameState = m_CurrentGameState;
		m_CurrentGameState = GameStates.eGS_PreGame;		
		customApplication.LoadLevel(Application.loadedLevel - 1 );
		m_IsGame = true;
	}

	public void RestartCurrentLevel()
	{
		m_PreviousGameState = m_CurrentGameState;
		m_CurrentGameState = GameStates.eGS_PreGame;			
		customApplication.LoadLevel(Application.loadedLevel);
		m_IsGame = true;
	}

	public void GoToMenu()
	{
		m_PreviousGameState = m_CurrentGameState;
		m_CurrentGameState = GameStates.eGS_Menus;			
		customApplication.LoadLevel("MainMenu");
		m_IsGame = false;
	}

	public void PauseGame(int pauseType = 0)
	{
		m_PreviousGameState = m_CurrentGameState;
		// Only type 0 freezes time. Any other value marks the tutorial state and leaves the time
		// scale as it was.
		if(pauseType == 0)
		{
			Time.timeScale = 0.0f;
			m_CurrentGameState = GameStates.eGS_InGamePause;
		}
		else
		{
			m_CurrentGameState = GameStates.eGS_InGameTutorial;			
		}
		m_IsGame = true;

	}

	public void ResumeGame()
	{
		// The state and time scale change only from a paused or tutorial state. Unlike the other
		// transitions, the previous state is not recorded here.
		if(m_CurrentGameState == GameStates.eGS_InGamePause || m_CurrentGameState == GameStates.eGS_InGameTutorial)
		{
			m_CurrentGameState = GameStates.eGS_Game;
			Time.timeScale = 1.0f;
		}
		m_IsGame = true;
	}

	public bool IsGamePaused()
	{
		// Reports paused only when the in-game flag is set as well as a pause or tutorial state.
		if(m_IsGame)
		{
			if(m_CurrentGameState == GameStates.eGS_InGamePause || m_CurrentGameState == GameStates.eGS_InGameTutorial)
			{
				return true;
			}			
		}
		return false;
	}

	public void QuitGame()
	{
		m_IsGame = false;
		Application.Quit();
	}
}
