/*
 * Drives a character-select screen by mouse, raycasting clicks from targetCamera and acting on
 * them according to the camera's exact z position. Releasing on a Player-tagged object tweens the
 * camera to z -33 and fades both character buttons out. At that depth, releasing on either button
 * activates one model, deactivates the other and swaps which button is shown. Holding the mouse
 * feeds horizontal mouse motion into h, and a coming-soon message clears itself five seconds after
 * it appears.
 */
using UnityEngine;

public class characterSelection : MonoBehaviour {
    private Ray ray;
	private RaycastHit hit;
	public Camera targetCamera ;
	private string name2;
	private GameObject clickedobject;
	private Vector3 startPosition;
	private Transform playerTrans;

    public float horizontalSpeed = 2.0f;
    public float verticalSpeed = 2.0f;
    private float targetOrthGraphicSize = 10.0f;

    public Texture [] ranaTex;
    public Texture[] kochadianTex;

    public GameObject characterButton;
    public GameObject characterButton2;

    public Material charButmat;
    public Material charButmat2;

    public TextMesh comingSoonTextMesh;

    //models
    public GameObject ranaModel;
    public GameObject rajniModel;
    private float h ;
    private bool canRotate;

	// Use this for initialization
	void Start () {
        playerTrans = targetCamera.transform;
        startPosition = playerTrans.position;

        iTween.FadeTo(GameObject.Find("weaponsButton"), 1.0f, 1.2f);
        iTween.FadeTo(GameObject.Find("upgradeButton"), 1.0f, 1.2f);
        iTween.FadeTo(characterButton, 1.0f, 0.1f);
        iTween.FadeTo(characterButton2, 1.0f, 0.1f);

	}
	
	// Update is called once per frame
	void Update () {
        // Uses last frame's canRotate, so h only starts changing the frame after the press; with
        // horizontalSpeed 2 and Mouse X 0.5, h drops by 1 that frame.
        if (canRotate)
        {
            h -= horizontalSpeed * Input.GetAxis("Mouse X");
        }
        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            canRotate = true;

        }
        else if (Input.GetKeyUp(KeyCode.Mouse0))
        {
            canRotate = false;
        }


        // Exact float comparison: the rotation is reset to identity every frame unless the camera
        // z equals precisely -14.35403.
        if (playerTrans.position.z == -14.35403f)
        {
        }
        else
        {
            transform.rotation = Quaternion.identity;
        }
        

		ray = targetCamera.ScreenPointToRay(Input.mousePosition);
		if (Input.GetKeyDown (KeyCode.Mouse0)) {
			// Press actions only apply while the camera sits exactly at z -33, the position the
			// Player release tweens it to.
			if(playerTrans.position.z==-33){
				if (Physics.Raycast(ray.origin, ray.direction, out hit)) {
					name2=hit.collider.name;
					string tag;
					tag=hit.collider.gameObject.tag;
					if(name2.Contains(characterButton.name)){
                    }
                    if (name2.Contains(characterButton2.name))
                    {
                        Debug.Log("changed tex");
                    }
                    else if (name2.Contains("comingSoon"))
                    {
                        comingSoonTextMesh.text = "coming soon!";
                        // afterxSec empties the text five seconds later; each press schedules its
                        // own Invoke.
                        Invoke("afterxSec", 5.0f);
                    }
				}
			}

		}
		if (Input.GetKeyUp (KeyCode.Mouse0)) {

			// Unlike the press branch, the raycast here runs at any depth, so a Player-tagged hit
			// works before the camera reaches -33.
			bool atSelectDepth = playerTrans.position.z == -33;
				if (Physics.Raycast(ray.origin, ray.direction, out hit)) {
					name2=hit.collider.name;
					string tag;
					tag=hit.collider.gameObject.tag;

                    // Buttons are matched by a substring of the hit collider's name, not by object
                    // reference.
                    if (atSelectDepth && name2.Contains(characterButton.name))
                    {
                        ranaModel.SetActive(true);
                        rajniModel.SetActive(false);

                        // Hides the pressed button and shows the other one, so only one of the two
                        // can be clicked at a time.
                        characterButton.SetActive(false);
                        characterButton2.SetActive(true);
                        iTween.PunchScale(characterButton2, new Vector3(0.5f, 0.5f, 0.0f), 1.0f);
                    }
                    if (atSelectDepth && name2.Contains(characterButton2.name))
                    {
                        ranaModel.SetActive(false);
                        rajniModel.SetActive(true);

                        characterButton2.SetActive(false);
                        characterButton.SetActive(true);
                        iTween.PunchScale(characterButton, new Vector3(0.5f, 0.5f, 0.0f), 1.0f);
                    }
                    else if (tag.Contains("Player"))
                    {
                        
                        iTween.FadeTo(GameObject.Find("weaponsButton"), 1.0f, 1.2f);
                        iTween.FadeTo(GameObject.Find("upgradeButton"), 1.0f, 1.2f);
                        iTween.MoveTo(targetCamera.gameObject,iTween.Hash("position",new Vector3(0f,0f,-33),"easetype",iTween.EaseType.easeInOutExpo,"time",1f));
                        iTween.FadeTo(characterButton, 0.0f, 1.2f);
                        iTween.FadeTo(characterButton2, 0.0f, 1.2f);
                    }
                    
					
				}
		}
	}

    void afterxSec()
    {
        comingSoonTextMesh.text = string.Empty;
    }


}
