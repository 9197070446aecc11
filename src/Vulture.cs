/*
 * Flies forward 5 units per second, turning 30 degrees per second while not flapping; stops while
 * paused.
 */
using UnityEngine;

public class Vulture : MonoBehaviour 
{	
	bool m_Flapping;
	
	void Start () 
	{
		m_Flapping = false;
	}
	
	void Update () 
	{
		if(GameStateManager.GetInstance().IsGamePaused())
		{
			return;
		}

		transform.Translate(0.0f, 0.0f, Time.deltaTime * 5);
		
		if(!m_Flapping)
		{
			transform.Rotate(0.0f, Time.deltaTime * 30, 0.0f);
		}
		
	}
	
	void StartFlying()
	{
	}

}
