using UnityEngine;

/// <summary>
/// Removes the blast effect after 3 seconds of unpaused game time. The timer does not advance while
/// paused.
/// </summary>
public class BombBlastPFX : MonoBehaviour {
    float _tsSpawned;
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update()
	{
		if(GameStateManager.GetInstance().IsGamePaused())
		{
			return;
		}

		_tsSpawned += Time.deltaTime;
		if(_tsSpawned> 3.0f)
		{
			Destroy(gameObject);
		}
	}
}
