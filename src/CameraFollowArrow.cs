/*
 * Keeps this camera 0.3 up and 2 back along z from the arrow the controller had spawned at enable
 * time, and turns the controller's slow motion off whenever no such arrow exists.
 */
using UnityEngine;

public class CameraFollowArrow : MonoBehaviour
{
	public KCDNController controller;

	GameObject arrowToFollow;
	float camera_FeildOfViewBackup;

	// Use this for initialization
	void Start ()
    {
	    
	}

    void OnEnable()
    {
        if (controller != null && controller.GetSpwanedArrow() != null)
        {
            arrowToFollow = controller.GetSpwanedArrow();
        }
    }

    void OnDisable()
    {
    }


	// Update is called once per frame
	void Update ()
    {
        // A destroyed arrow compares equal to null, so the follow also ends once the arrow is
        // gone.
        if (arrowToFollow != null)
        {
            this.transform.position = arrowToFollow.transform.position + new Vector3(0.0f, 0.3f, -2.0f);
        }
        else
        {
            controller.IsInSlowMotion = false;
        }
	}
}
