using UnityEngine;

/// <summary>
/// Start needs an object tagged Player that carries KCDNCameraController, otherwise Update throws.
/// </summary>
public class TapAndShootCamera : MonoBehaviour 
{
	private Transform camTransform;
	private GameObject player;
	private KCDNCameraController controller;
	// Use this for initialization
	void Start () 
	{
		if(Camera.main != null)
			camTransform = Camera.main.transform;

		player = GameObject.FindGameObjectWithTag ("Player");
		controller = player.GetComponent<KCDNCameraController> ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!controller.AimOnTap)
		{
			
		}
			
	}
}
