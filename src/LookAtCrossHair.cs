/*
 * Turns _nodeToRotate about its local Y axis by the vertical drag of the first touch, and skips
 * this while paused. Mouse button state is tracked but does not drive the rotation.
 */
using UnityEngine;

public class LookAtCrossHair : MonoBehaviour {

	public Transform _nodeToRotate;
	
	public Transform _target;
	
	public float AimControlSpeed = 1.0f;
	
	
	Vector3 prevMousePos;
	
	bool _mouseDown;
	
	
	// Use this for initialization
	void Start () {
	}
	
	void Awake()
	{
		prevMousePos = Input.mousePosition;
	}
	
	// Update is called once per frame
	void Update () {
		if(GameStateManager.GetInstance().IsGamePaused())
			return;
		
		if(Input.GetMouseButtonDown(0))
		{
			_mouseDown = true;
		}
		if(Input.GetMouseButtonUp(0))
		{
			_mouseDown = false;
			
		}
			
		if(Input.touchCount > 0) 
		{ 
		    if(Input.GetTouch(0).phase == TouchPhase.Moved) 
		    { 
		        Vector2 deltaPosition = Input.GetTouch(0).deltaPosition; 
				// A drag of 5 pixels upward at AimControlSpeed 1 turns the node 5 degrees.
				_nodeToRotate.Rotate(new Vector3(0, deltaPosition.y * AimControlSpeed, 0));
		    } 	
		}
	}
}
