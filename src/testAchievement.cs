using UnityEngine;

public class testAchievement : MonoBehaviour {

    // Use this for initialization
    void Start () {
	}

    // Update is called once per frame
    void Update () {

        // J unlocks Firstblood once per key press.
        if (Input.GetKeyDown(KeyCode.J))
        { 

            Achivement.unlock(Achivement.achivements.Firstblood);
        }

    }
}
