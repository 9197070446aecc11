/*
 * Keeps a helmet attached and unaffected by physics until a weapon hits it or LaunchHelmet is
 * called. Either one detaches it and throws it with a world-space impulse. A weapon hit uses a
 * smaller upward push and destroys the weapon object.
 */
using UnityEngine;

public class Helmets : MonoBehaviour {

	// Use this for initialization
	void Awake()
	{

		// Kinematic with no gravity, the helmet stays fixed to its parent's transform.
		GetComponent<Rigidbody>().isKinematic = true;
		GetComponent<Rigidbody>().useGravity = false;
	}
	
	void OnTriggerEnter(Collider hit)
	{
		if(hit.gameObject.tag == "Weapon")
		{
			// DetachChildren releases every child of the parent, not only this helmet.
			if(gameObject.transform.parent != null)
				gameObject.transform.parent.DetachChildren();
			
			GetComponent<Rigidbody>().isKinematic = false;
			GetComponent<Rigidbody>().useGravity = true;
			// An impulse of 3 up and 3 along world +z.
			GetComponent<Rigidbody>().AddForce(new Vector3(0.0f,3.0f,3.0f),ForceMode.Impulse);
			Destroy(hit.gameObject);
		}
	}

	public void LaunchHelmet()
	{
		if(gameObject.transform.parent != null)
			gameObject.transform.parent.DetachChildren();
		
		GetComponent<Rigidbody>().isKinematic = false;
		GetComponent<Rigidbody>().useGravity = true;
		// A stronger upward impulse, 5, than a weapon hit gives.
		GetComponent<Rigidbody>().AddForce(new Vector3(0.0f,5.0f,3.0f),ForceMode.Impulse);
	}
}
