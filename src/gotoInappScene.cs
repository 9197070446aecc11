/*
 * Makes this object a button that opens the in-app scene and handles a separate back button,
 * swapping the back material's texture between pressed and released.
 */
using UnityEngine;

public class gotoInappScene : MonoBehaviour {

    private Ray ray;
    private RaycastHit hit;
    public Camera targetCamera;
    public Texture[] back;
    public Material backMat;

    public static bool fromstore = false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        ray = targetCamera.ScreenPointToRay(Input.mousePosition);
		if (Input.GetKeyUp(KeyCode.Mouse0))
		{
            // Every release restores back[0], so the back[1] set on press shows only while the
            // mouse is held.
            backMat.mainTexture = back[0];
            if (Physics.Raycast(ray.origin, ray.direction, out hit))
			{
                // Matches by name, so any collider with this object's name counts; fromstore is
                // static and is not reset by this class.
                if (hit.collider.gameObject.name == gameObject.name)
                {
                    fromstore = true;

                    Debug.Log("button is okay,but here also comes ");
                    customApplication.LoadLevel("inAppScene");
                }
			   
				else if(hit.collider.gameObject.name.Contains("back"))
				{
					Debug.Log("back is clicked");
					// Passes back handling to a backControl method on the MainCamera-tagged
					// object.
					GameObject.FindWithTag("MainCamera").SendMessage("backControl");
				}

			}
		}

		if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            if (Physics.Raycast(ray.origin, ray.direction, out hit))
			{

                if (hit.collider.gameObject.name == gameObject.name)
			    {
                    iTween.PunchScale(gameObject, new Vector3(0.5f, 0.5f, 0.0f), 1.0f);
                   
			    }
				else if(hit.collider.gameObject.name.Contains("back"))
				{
					Debug.Log("back is clicked");
                    backMat.mainTexture = back[1];

				}

			}
		}
	}
}
