/*
 * Runs a tutorial as a step counter. It first waits for the object tagged Player to enter the
 * KCDNController Aim state, then waits two more seconds. After that it shows the 3D HUD and
 * switches the game state to tutorial without freezing time. Steps 0 to 7 each show one comic
 * panel. NextImage, PrevImage and SkipImage, received as messages, move the counter. Step 8 hides
 * the HUD controls, activates the AI spawner, resumes the game and parks at step 9.
 */
using UnityEngine;


public class TutorialLvlMgr : MonoBehaviour 
{
	public Transform 	_3dHUD;
	/// <summary>
	/// Step meanings: -2 waits for Aim, -1 counts the delay, 0–7 show panels, 8 finishes, 9 does
	/// nothing.
	/// </summary>
	private int 		_levelProgressor=-2;
	private float		_tsMsgShown;
	public Texture[] 	_ComicPanelTextures;
	public GameObject 	_AISpawner;

	// Use this for initialization
	void Start () 
	{
		_3dHUD.gameObject.SendMessage("DisableButtons", "NextButton");
		_3dHUD.gameObject.SendMessage("DisableButtons", "PrevButton");
		_3dHUD.gameObject.SendMessage("DisableButtons", "SkipButton");
		// The HUD stays inactive until the delay in step -1 has passed.
		_3dHUD.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () 
	{
		switch(_levelProgressor)
		{
			case -2:
				GameObject kabloom=GameObject.FindGameObjectWithTag("Player");
				if(kabloom.GetComponent<KCDNController>().GetState() == KCDNController.CharacterState.Aim)
				{
					_tsMsgShown = 0.0f;
					_levelProgressor++;
				}
				break;
			case -1:
				
				//show the tutorial
				_tsMsgShown+=Time.deltaTime;
				// The timer uses scaled delta time, so it only advances while time is running.
				if(_tsMsgShown > 2.0f)
				{
					_3dHUD.gameObject.SetActive(true);
									
					_tsMsgShown = 0.0f;
					// Type 1 sets the tutorial state without touching the time scale, so the scene
					// keeps moving behind the panels.
					GameStateManager.GetInstance().PauseGame(1);
					_levelProgressor++;
				}
				
				break;
			case 0:
				// Each panel step reassigns its texture every frame, so the panel array needs at
				// least eight entries. The Prev button is turned off on the first panel and back
				// on from the second.
				_3dHUD.Find("TutorialBGWall").GetComponent<Renderer>().material.mainTexture=_ComicPanelTextures[0];
				_3dHUD.gameObject.SendMessage("EnableButtons", "NextButton");
				_3dHUD.gameObject.SendMessage("DisableButtons", "PrevButton");
				_3dHUD.gameObject.SendMessage("EnableButtons", "SkipButton");
				break;
			case 1:
				_3dHUD.Find("TutorialBGWall").GetComponent<Renderer>().material.mainTexture=_ComicPanelTextures[1];
				_3dHUD.gameObject.SendMessage("EnableButtons", "NextButton");
				_3dHUD.gameObject.SendMessage("EnableButtons", "PrevButton");
				break;
			case 2:
				_3dHUD.Find("TutorialBGWall").GetComponent<Renderer>().material.mainTexture=_ComicPanelTextures[2];
				break;
			case 3:
				_3dHUD.Find("TutorialBGWall").GetComponent<Renderer>().material.mainTexture=_ComicPanelTextures[3];
				break;
			case 4:
				_3dHUD.Find("TutorialBGWall").GetComponent<Renderer>().material.mainTexture=_ComicPanelTextures[4];
				break;
			case 5:
				_3dHUD.Find("TutorialBGWall").GetComponent<Renderer>().material.mainTexture=_ComicPanelTextures[5];
				break;
			case 6:
				_3dHUD.Find("TutorialBGWall").GetComponent<Renderer>().material.mainTexture=_ComicPanelTextures[6];
				break;
			case 7:
				_3dHUD.Find("TutorialBGWall").GetComponent<Renderer>().material.mainTexture=_ComicPanelTextures[7];
				break;
			case 8:
				// Runs once, because the step is advanced to 9 at the end of this case.
				_3dHUD.gameObject.SendMessage("DisableButtons","NextButton");
				_3dHUD.gameObject.SendMessage("DisableButtons", "PrevButton");
				_3dHUD.gameObject.SendMessage("DisableButtons", "SkipButton");
				_3dHUD.gameObject.SendMessage("DisableButtons","BGWall");
				_3dHUD.gameObject.SendMessage("DisableButtons","TutorialBGWall");
				_3dHUD.gameObject.SendMessage("DisableDirLight");
				_AISpawner.SetActive(true);
				GameStateManager.GetInstance().ResumeGame();	
				_levelProgressor++;
				break;
			case 9:
				break;
		}
	}
	
	void NextImage()
	{
		// Capped at 8, so pressing Next on panel 7 goes straight to the finishing step.
		if(_levelProgressor<8)
		{
			_levelProgressor++;
		}
	}
	
	void PrevImage()
	{
		// Floored at 0, so Prev never goes back into the pre-tutorial steps.
		if(_levelProgressor>0)
		{
			_levelProgressor--;
		}
	}
	
		void SkipImage()
	{
		// Jumps from any panel straight to the finishing step.
		_levelProgressor=8;
	}
}
