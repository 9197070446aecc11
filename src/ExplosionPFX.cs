/*
 * Keeps an effect at the position of the transform given to SetParentObj, updated each unpaused
 * frame.
 */
using UnityEngine;

public class ExplosionPFX : MonoBehaviour {
	Transform _parentArrow;
	void Start () {
	}

	// Update is called once per frame
	void Update ()
	{
		if( GameStateManager.GetInstance().IsGamePaused() )
		{
			return;
		}
		if(_parentArrow)
		{
			transform.position = _parentArrow.position;
		}
	}

	
	public void SetParentObj(Transform parent)
	{
		_parentArrow = parent;
	}
}
