using UnityEngine;

public class rotateSimple : MonoBehaviour {

	Transform trans;

	// Use this for initialization
	void Start () {
		trans = transform;
	}
	
	// Update is called once per frame
	void Update () {
        // Turns 1000 degrees per second about local y, independent of frame rate; negative means
        // clockwise seen from above.
        trans.Rotate(0.0f, -1000.0f*Time.deltaTime, 0.0f);
    }
}
