/*
 * Runs the campaign map screen. Taps are raycast into the 3D map, the hit collider's name is
 * copied onto a hidden dummy button, and that button goes through the same OnClick switch as real
 * UI buttons. Clicking a region button expands that region's level buttons and tweens the map to
 * it. A level button becomes a levelId from 0 to 10, and lateLoad maps that id to a scene. Back
 * collapses an expanded region before it leaves for the menu, and scene objects are looked up by
 * child name once, on the first OnEnable.
 */
using UnityEngine;
using System.Collections.Generic;
using Privador;
using Privador.UI;
using UnityEngine.UI;

public class CampaignMapUI : UIScreen
{
	public GameObject mapMoverObj;
	public Texture[] level1normal;
	public Texture[] level1active;
	public Texture[] level2normal;
	public Texture[] level2active;
	/// <summary>
	/// The map tweens back to this position each time the screen is enabled.
	/// </summary>
	Vector3 mapStartPos = new Vector3(0, 4, 0);

	Button backButton;
	Button dummyButton;
	GameObject level1;
	GameObject level1Lock;
	GameObject level1Buttons;
	GameObject level2;
	GameObject level2Buttons;
	Renderer[] level1Render;
	Renderer[] level2Render;
	List<GameObject> LevelStatDetails;
	string[] levelButtonNames;

	mapMover mScript;
	/// <summary>
	/// Stays -1 until a level is picked, and lateLoad loads nothing for -1.
	/// </summary>
	int levelId  = -1;
	Ray ray;
	RaycastHit hit;
	/// <summary>
	/// Taps are only handled while this is false, and it starts false.
	/// </summary>
	bool isdrag;

	bool isFindingReferenceObjDone ;

	public override void Awake() 
	{
		base.Awake ();

		isFindingReferenceObjDone = false;
	}
	
	void Start () 
	{
		onEscape += OnEscape;
	}

	void OnEnable()
	{
		// The lookups run here rather than in Start, because Unity calls Start after the first
		// OnEnable and the code below needs the references at once.
		if (!isFindingReferenceObjDone) 
		{
			FindReferenceObjects ();
		}

		if (mScript == null) 
		{
			// The mapMover is cached from the main camera, and its onlyX flag is set as regions
			// expand and false as they collapse.
			mScript = Camera.main.gameObject.GetComponent<mapMover> ();
		}

		iTween.MoveTo (mapMoverObj, mapStartPos, 0.6f);

		if (DownloadAssetBundles.Get ())
			DownloadAssetBundles.Get ().DisableView ();

		mScript.onlyX = false;
		// Reopening the screen collapses any region left expanded, as Back does, without leaving
		// the screen. Region 2 is only collapsed when the pref is 1.
		if (level1Buttons.activeSelf)
		{
			level1Buttons.SetActive(false);
			level1.SetActive(true);

			if(PlayerPrefs.GetInt("CourtRoom_Lvl05_unLock") == 1)
			{
				level2Buttons.SetActive(false);
				level2.SetActive(true);
			}
		}
		else if (level2Buttons.activeSelf && PlayerPrefs.GetInt("CourtRoom_Lvl05_unLock") == 1)
		{
			level2Buttons.SetActive(false);
			level2.SetActive(true);
			level1.SetActive(true);
		}
		else
		{
			// With nothing expanded, the object tagged Finish scales to 0.8 after a 1.3 s delay,
			// over 1.1 s.
			iTween.ScaleTo(GameObject.FindGameObjectWithTag("Finish"),iTween.Hash("scale", new Vector3(0.8f,0.8f,0.8f), "delay", 1.3f ,"time", 1.1f));
		}
	}

	void OnEscape()
	{
		OnClick(backButton);
	}

	public override void Update ()
	{
		base.Update ();

		//raytracing
		if (Input.GetKeyDown(KeyCode.Mouse0) && !isdrag) 
		{
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);

			// Only the nearest collider along the ray is considered.
			if (Physics.Raycast(ray.origin, ray.direction, out hit))
			{
				string hitObjName = hit.collider.name;
				dummyButton.name = "DummyButton";

				Debug.Log("collider name : " + hitObjName);
				if(hitObjName.Equals("level1Button"))
				{
					// The dummy button is renamed each tap, so an unmatched hit triggers no
					// action.
					dummyButton.name = "level1Button";
				}
				else if(hitObjName.Equals("levelmoverOne")) 		
				{
					dummyButton.name = "levelmoverOne";
				}
				else if(hitObjName.Equals("lock"))
				{
					dummyButton.name = "lock";
				}
				else if(hitObjName.Equals("level2Button"))
				{
					dummyButton.name = "level2Button";
				}
				else if(hitObjName.Equals("levelmoverTwo"))
				{
					dummyButton.name = "levelmoverTwo";
				}
				else if(hitObjName.Contains("LevelSelection_")) 
				{
					// A name that has the prefix but is not in levelButtonNames leaves the dummy
					// named "DummyButton".
					for(int j = 0; j < levelButtonNames.Length; j++)
					{
						if(hitObjName.Equals(levelButtonNames[j]))
						{
							dummyButton.name = levelButtonNames[j];
						}
					}
				}

				// The names levelmoverOne, lock and levelmoverTwo have no case in the switch
				// below, so they reach only base.OnClick.
				OnClick(dummyButton);
			}
		}
	}

	public override void OnClick (Button b)
	{
		base.OnClick (b);

		// Dispatch is by name, so real buttons and the renamed dummy share these cases.
		switch (b.name) 
		{
			case "level1Button":
			{
				level1Buttons.SetActive(true);
				level2.SetActive(true);
				level1.SetActive(false);

				// Region 1 is shown with the map at x 8.39, y 0, and region 2 at x 8.39, y 18.4.
				iTween.MoveTo(mapMoverObj, new Vector3(8.39f,0,0), 0.6f);
				mScript.onlyX = true;
				break;
			}
			case "level2Button":
			{
				iTween.MoveTo(mapMoverObj, new Vector3(8.39f,18.4f,0), 0.6f);
				mScript.onlyX = true;
				level2Buttons.SetActive(true);
				level1.SetActive(true);
				level2.SetActive(false);
				break;
			}
			case "LevelSelection_Courtroom_Level1":
			{
				// hit still holds the raycast from the tap that renamed the dummy.
				level1DownState(0,hit.collider.gameObject);
				break;
			}
			case "LevelSelection_Courtroom_Level2":
			{
				level1DownState(1,hit.collider.gameObject);
				break;
			}
			case "LevelSelection_Courtroom_Level3":
			{
				level1DownState(2,hit.collider.gameObject);
				break;
			}
			case "LevelSelection_Courtroom_Level4":
			{
				level1DownState(3,hit.collider.gameObject);
				break;
			}
			case "LevelSelection_Courtroom_Level5":
			{
				level1DownState(4,hit.collider.gameObject);
				break;
			}
			case "LevelSelection_Courtroom_Level6_A":
			{
				// Level6_A is index 5, which lateLoad maps to CourtRoom_Lvl05, while Level1 (index
				// 0) loads Tutorial_Level.
				level1DownState(5,hit.collider.gameObject);
				break;
			}
			case "LevelSelection_PalaceGrounds_Level1":
			{
				level2DownState(0,hit.collider.gameObject);
				break;
			}
			case "LevelSelection_PalaceGrounds_Level2":
			{
				level2DownState(1,hit.collider.gameObject);
				break;
			}
			case "LevelSelection_PalaceGrounds_Level3":
			{
				level2DownState(2,hit.collider.gameObject);
				break;
			}
			case "LevelSelection_PalaceGrounds_Level4":
			{
				level2DownState(3,hit.collider.gameObject);
				break;
			}
			case "LevelSelection_PalaceGrounds_Level5":
			{
				level2DownState(4,hit.collider.gameObject);
				break;
			}
			case "Back":
			{
				// Back collapses whichever region is expanded, and it only goes to the menu when
				// neither region is expanded.
				if(level1Buttons.activeSelf)
				{
					level1Buttons.SetActive(false);
					level1.SetActive(true);
					if(PlayerPrefs.GetInt("CourtRoom_Lvl05_unLock") == 1)
					{
						level2Buttons.SetActive(false);
						level2.SetActive(true);
					}
					mScript.onlyX = false;
				}
				else if(level2Buttons.activeSelf)
				{
					level2Buttons.SetActive(false);
					level2.SetActive(true);
					level1.SetActive(true);
					mScript.onlyX = false;
				}
				else
				{
					UIScreenManager.Instance.GoToScreen(UIEnums.UIScreenID.MenuUI, true);
				
					// The camera is put back at (0,0,-100) only if it has moved along x.
					if(Camera.main.transform.position.x != 0)
					{
						Camera.main.transform.position = new Vector3(0,0,-100);
					}
				}
				break;
			}
		}
	}

	void FindReferenceObjects()
	{
		if (level1 == null) 
		{
			level1 = GlobalHelper.FindChildGameObject(mapMoverObj.transform, "level1Button");
		}
		
		if (level1Buttons == null) 
		{
			level1Buttons = GlobalHelper.FindChildGameObject(mapMoverObj.transform, "levelmoverOne");
		}
		
		if (level1Lock == null) 
		{
			level1Lock = GlobalHelper.FindChildGameObject(mapMoverObj.transform, "lock");
		}
		
		if (level2 == null) 
		{
			level2 = GlobalHelper.FindChildGameObject(mapMoverObj.transform, "level2Button");
		}
		
		if (level2Buttons == null) 
		{
			level2Buttons = GlobalHelper.FindChildGameObject(mapMoverObj.transform, "levelmoverTwo");
		}
		
		if (backButton == null) 
		{
			// Back and DummyButton are searched under this screen, while the level objects are
			// searched under the map object.
			backButton = GlobalHelper.FindChildGameObject(this.transform, "Back").GetComponent<Button>();
		}

		if (dummyButton == null) 
		{
			dummyButton = GlobalHelper.FindChildGameObject(this.transform, "DummyButton").GetComponent<Button>();
		}

		string levelName = string.Empty;
		level1Render = new Renderer[6];
		// Builds six courtroom renderers. The sixth name takes the "_A" suffix, so i = 6 gives
		// LevelSelection_Courtroom_Level6_A.
		for(int i = 1; i<= 6 ; i++)
		{
			levelName = "LevelSelection_Courtroom_Level" + i;
			if(i == 6)
				levelName += "_A";
			level1Render[i-1] = GlobalHelper.FindChildGameObject(mapMoverObj.transform, levelName).GetComponent<MeshRenderer>();
		}

		level2Render = new Renderer[5];
		for(int i = 1; i<= 5 ; i++)
		{
			levelName = "LevelSelection_PalaceGrounds_Level" + i;
			level2Render[i-1] = GlobalHelper.FindChildGameObject(mapMoverObj.transform, levelName).GetComponent<MeshRenderer>();
		}


		// The order matches levelId: indexes 0 to 5 are courtroom levels and 6 to 10 are palace
		// levels.
		levelButtonNames = new string[] {"LevelSelection_Courtroom_Level1" , "LevelSelection_Courtroom_Level2" 
									   , "LevelSelection_Courtroom_Level3" , "LevelSelection_Courtroom_Level4"
									   , "LevelSelection_Courtroom_Level5" , "LevelSelection_Courtroom_Level6_A"
									   , "LevelSelection_PalaceGrounds_Level1" , "LevelSelection_PalaceGrounds_Level2" 
									   , "LevelSelection_PalaceGrounds_Level3" , "LevelSelection_PalaceGrounds_Level4"
									   , "LevelSelection_PalaceGrounds_Level5"};

		LevelStatDetails = new List<GameObject>();
		// level1Stats to level11Stats are stored at indexes 0 to 10, so a palace level's stats are
		// at id + 6.
		for(int i = 1; i<= 11 ; i++)
		{
			levelName = "level" + i + "Stats";
			LevelStatDetails.Add(GlobalHelper.FindChildGameObject(mapMoverObj.transform, levelName));
		}

		isFindingReferenceObjDone = true;
	}

	void level1DownState(int id,GameObject hitObj)
	{
		levelId = id;
		lateLoad ();
	}

	void level2DownState(int id , GameObject hitObj)
	{
		// Palace ids are offset past the six courtroom slots. For example, PalaceGrounds_Level3
		// (id 2) becomes 8, which loads PalaceGrounds_Lvl03.
		levelId = id + 6;
		lateLoad ();
	}

	/// <summary>
	/// Works in two taps. A tap on a normal texture swaps it to the active one and sets the stats
	/// alpha to 0. A tap on an active texture loads only when the hit object's x scale is exactly
	/// -10, and it loads levelid (default 2, CourtRoom_Lvl02), not id.
	/// </summary>
	void level1UpState(int id,Transform hitTransform,int levelid = 2)
	{
		Debug.Log("UpState");
		if (level1Render [id].material.mainTexture != level1active [id]) {
			level1Render [id].material.mainTexture = level1active [id];
			SetAlphaToZero(LevelStatDetails[id],0);
		} else if (level1Render [id].material.mainTexture == level1active [id]) {
			if (hitTransform.localScale.x == -10) {
				SetAlphaToZero(LevelStatDetails[id],0);
				level1Render [id].material.mainTexture = level1active [id];
				levelId = levelid;
				lateLoad ();
			
			}
		}
	}

	/// <summary>
	/// Same two-tap flow as level1UpState, applied to the palace renderers, with the stats at id +
	/// 6.
	/// </summary>
	void level2UpState(int id,Transform hitTransform,int levelid = 2)
	{
		if (level2Render[id].material.mainTexture != level2active[id]) {
			SetAlphaToZero(LevelStatDetails[id + 6], 0);
			level2Render [id].material.mainTexture = level2active [id];
		} else if (level2Render [id].material.mainTexture == level2active [id]) {
			if (hitTransform.localScale.x == -10) {
				SetAlphaToZero(LevelStatDetails[id + 6], 0);
				level2Render [id].material.mainTexture = level2active [id];
				levelId = levelid;
				lateLoad ();  
			}
		}
	}

	void lateLoad()
	{
		Debug.Log("levelload called");
		// Any value outside 0 to 10 falls through without loading a scene.
		switch(levelId)
		{
		case 0:
			customApplication.LoadLevel("Tutorial_Level");
			break;	
		case 1:
			customApplication.LoadLevel("CourtRoom_Lvl01");
			break;	
		case 2:
			customApplication.LoadLevel("CourtRoom_Lvl02");
			break;	
		case 3:
			customApplication.LoadLevel("CourtRoom_Lvl03");
			break;	
		case 4:
			customApplication.LoadLevel("CourtRoom_Lvl04");
			break;	
		case 5:
			customApplication.LoadLevel("CourtRoom_Lvl05");
			break;	
		case 6:
			customApplication.LoadLevel("PalaceGrounds_Lvl01");
			break;	
		case 7:
			customApplication.LoadLevel("PalaceGrounds_Lvl02");
			break;	
		case 8:
			customApplication.LoadLevel("PalaceGrounds_Lvl03");
			break;	
		case 9:
			customApplication.LoadLevel("PalaceGrounds_Lvl04");
			break;	
		case 10:
			customApplication.LoadLevel("PalaceGrounds_Lvl05");
			break;	
		}
	}

	void resetLevelTexturesTonormal()
	{
		// All stats are made fully visible again before the textures are reset.
		RestAlpha();
		int i = 0;
		foreach (Renderer level in level1Render) 
		{
			// i walks level1normal in step with the renderers, so level1normal needs at least six
			// entries and level2normal needs five.
			level.material.mainTexture = level1normal [i]; 
			i++;
			// Tweens the scale back to -8 only when x is not already -8.
			if(level.transform.localScale.x != -8)
			{
				iTween.ScaleTo(level.gameObject,new Vector3(-8,-8,1),0.5f);
			}
		}
		
		i = 0;
		foreach (Renderer level in level2Render) 
		{
			level.material.mainTexture = level2normal [i];
			i++;
			if(level.transform.localScale.x != -8)
			{
				iTween.ScaleTo(level.gameObject,new Vector3(-8,-8,1),0.5f);
			}
		}
	}

	void RestAlpha()
	{
		for(int i = 0 ; i < LevelStatDetails.Count ; i++ )
		{
			SetAlphaToZero(LevelStatDetails[i] , 1);
		}
	}
	
	/// <summary>
	/// Sets alpha to alphaVAlue (0 hides, 1 shows) on direct children only. Children named Medal
	/// change through their material color and children named Time through their TextMesh color, a
	/// child matching both counts as Medal, and all others are left alone.
	/// </summary>
	void SetAlphaToZero(GameObject obj , float alphaVAlue)
	{
		foreach (Transform child in obj.transform) 
		{
			if(child.gameObject.name.Contains("Medal"))
			{
				var tempColor = child.GetComponent<Renderer>().material.color;
				tempColor.a = alphaVAlue;
				child.GetComponent<Renderer>().material.color = tempColor;
			}
			else if(child.gameObject.name.Contains("Time"))
			{
				var tempColor = child.GetComponent<TextMesh>().color;
				tempColor.a = alphaVAlue;
				child.GetComponent<TextMesh>().color = tempColor;
			}
		}
	}
}
