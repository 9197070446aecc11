using UnityEngine;

public class testItween : MonoBehaviour {

    // Use this for initialization
    void Start () {
    
    }
    
    // Update is called once per frame
    void Update () {
        // Space press is read each frame but nothing responds to it yet.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            
        }
    }
}
