using UnityEngine;

public class PFX_Script : MonoBehaviour {
	
	private float _tsCreated;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		// Removes the effect once accumulated frame time passes three seconds.
		_tsCreated += Time.deltaTime;
		if( _tsCreated > 3.0f ) Destroy( gameObject );
	}
}
