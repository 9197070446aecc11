/*
 * Handles touches on the tutorial's 3D HUD and a powerup popup. Update raycasts each new touch
 * from the UI camera and forwards Next, Prev and Skip hits to the level manager by message, then
 * applies a short cooldown. ShowTutorialPowerupPopup freezes time and blocks the HUD's raycasts.
 * PowerupPopupHandler undoes both, hides the popup and calls the three3dHud handler that matches.
 * The class also receives messages that toggle its named children and its light.
 */
using UnityEngine;
using UnityEngine.UI;


public class TutorialUIMgr : MonoBehaviour 
{
	public Transform	_lvlMgr;
	public Camera		_uiCam;
	private float			_tsClickedButton;


	public Sprite reginOfArrowsSprite;

	public Transform tutorialPopup;
	Transform powerupTransform;

	bool isReginOfArrows;


	// Use this for initialization
	void Start () 
	{
		powerupTransform = tutorialPopup.Find("BG/Holder/MessagePanel/Powerup");
		Button powerupButton = powerupTransform.GetComponent<Button>();

	}
	
	// Update is called once per frame
	void Update () 
	{
	
		for(int i=0; i<Input.touchCount; ++i)
		{
			if(Input.GetTouch(i).phase == TouchPhase.Began)
			{
				Vector3 touchPos = new Vector3(Input.GetTouch(i).position.x, 
				                               Input.GetTouch(i).position.y, 
				                               0.0f);
				// Zero means ready. Once a hit sets the timer, any later touches in the same frame
				// are also ignored.
				if(_tsClickedButton==0.0f)
				{
					bool hit=Handle3DButtonInput(touchPos, i);
				}
			}
		}
		if(_tsClickedButton > 0.0f)
		{
			_tsClickedButton+=Time.deltaTime;
			// A hit sets 0.1 and the timer grows until it passes 0.5, so buttons stay locked for
			// about 0.4 seconds of scaled time.
			if(_tsClickedButton>0.5f)
			{
				_tsClickedButton=0.0f;
			}
		}
	}

	public void PowerupPopupHandler ()
    {

        Time.timeScale = 1.0f;
		tutorialPopup.gameObject.SetActive(false);

		// The flag comes from the last ShowTutorialPowerupPopup call.
		if(isReginOfArrows)
		{
			_uiCam.GetComponent< three3dHud >().ReginOfFireHUDButtonHandler ();
		}else
		{
			_uiCam.GetComponent< three3dHud >().CatapultHUDButtonHandler ();
		}

		_uiCam.GetComponent< three3dHud >().BlockRaycast = false;
    }

	public void ShowTutorialPowerupPopup (bool reginOfArrows = false)
	{
		Time.timeScale = 0.0f;
		tutorialPopup.gameObject.SetActive(true);

		isReginOfArrows = reginOfArrows;

		// The sprite is only replaced when the flag is true, so otherwise it keeps whatever was
		// shown before.
		if(reginOfArrows)
		{
			powerupTransform.GetComponent<Image>().sprite = reginOfArrowsSprite;
		}

		_uiCam.GetComponent< three3dHud >().BlockRaycast = true;
	}

	private bool Handle3DButtonInput(Vector3 touchPos, int touchId)
	{
		bool retVal=false;
		
		//get ray from the 3d camera
		Ray ray = _uiCam.ScreenPointToRay(touchPos);
		
		RaycastHit hit;
		if(Physics.Raycast(ray.origin,ray.direction,out hit))
		{
			string gObjName=hit.collider.name;
			
			GameObject hitCObject=hit.collider.gameObject;
			
			Material mat=hitCObject.GetComponent<Renderer>().material;

			
			// Matched by collider name. Any other object hit leaves the return value false.
			switch(gObjName)
			{
			case "NextButton":
				retVal=true;	
				_lvlMgr.SendMessage("NextImage");
				_tsClickedButton=0.1f;
				break;
			case "PrevButton":
				retVal=true;	
				_lvlMgr.SendMessage("PrevImage");
				_tsClickedButton=0.1f;
				break;
			case "SkipButton":
				retVal=true;	
				_lvlMgr.SendMessage("SkipImage");
				_tsClickedButton=0.1f;
				break;
			}
		}
		return retVal;
	}

	public void DisableButtons(string btnName)
	{
		// Looks up the child by name or path under this object's transform.
		transform.Find(btnName).gameObject.SetActive(false);
	}

	public void EnableButtons(string btnName)
	{
		transform.Find(btnName).gameObject.SetActive(true);
	}

	void DisableDirLight()
	{
		transform.Find("Directional light").GetComponent<Light>().enabled=false;
	}

}
