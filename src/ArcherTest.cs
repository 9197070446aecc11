/*
 * Moves a CharacterController under gravity, turns it toward the object tagged "Player" each
 * frame, and every six seconds toggles its height between 1.8 and 0.5. moveSpeed stays 0, so only
 * vertical motion reaches Move.
 */
using UnityEngine;

public class ArcherTest : MonoBehaviour 
{

	private CollisionFlags collisionFlags = 0;
	private Vector3 moveDirection= Vector3.zero;
	private float verticalSpeed = 0.0f;
	private float Gravity = 9.81f;
	private float moveSpeed = 0f;
	private float _totalTime=0;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		ApplyGravity();
			
		Vector3 moveVector =moveDirection * moveSpeed+ new Vector3(0, verticalSpeed, 0);
		moveVector *= Time.deltaTime;
			
		CharacterController heightController = GetComponent < CharacterController > ();
			
		collisionFlags = heightController.Move(moveVector);

		GameObject Players = GameObject.FindWithTag("Player");

		transform.LookAt(Players.transform);
		_totalTime+=Time.deltaTime;
		// A height above 1 counts as standing and shrinks to 0.5; otherwise the height returns to
		// 1.8 and the transform is lifted 0.5 units.
		if(_totalTime >6f)
		{
			if(heightController.height >1f)
			{
				heightController.height = 0.5f;
				
			}
			else
			{
				heightController.height = 1.8f;
				transform.position = new Vector3(transform.position.x,transform.position.y +0.5f,transform.position.z);
			}
			_totalTime =0;
		}
	}

	void ApplyGravity ()
	{
		// Reads the flags from the previous frame's Move, so falling speed resets on the frame
		// after landing.
		if (IsGrounded ())
		{
			verticalSpeed = 0f;
		}
		else
		{
			verticalSpeed -= Gravity * Time.deltaTime;
		}
	}
	
	bool IsGrounded () {
		return (collisionFlags & CollisionFlags.CollidedBelow) != 0;
	}

}
