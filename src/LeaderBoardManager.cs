/*
 * Builds a scrolling list of nine prefab copies under a generated parent on layer 10. It drags the
 * list vertically while the mouse is held over a collider tagged ScrollArea, and the speed decays
 * after release. The lists and speed are static, so every instance shares them, and Space rebuilds
 * the list from scratch.
 */
using UnityEngine;
using System.Collections.Generic;

public class LeaderBoardManager : MonoBehaviour {

	public static List<LeaderboardData> leaderBoardData = new List<LeaderboardData> ();
	public static List<GameObject> TotalScrollableElements = new List<GameObject>();
	/// <summary>
	/// While this equals 8, Scroll cancels any negative speed, so the list only moves up.
	/// </summary>
	public static int MaxIndexIntheList = 8;
	public static float DifferenceBetweenUnits = 4.0f;
	public GameObject Listblock;
	public GameObject ScrollableCollider;
	public Transform InitialposTransform;
	public Transform BottomposTransform;
	public static float ScrollSpeed = 0.0f;

	Ray ray_CheckScrollableArea;
	RaycastHit hit_CheckScrollableArea;
	GameObject ScrolllistItemParentObj;

	Vector3 PrevMousePosition;

	// Use this for initialization
	void Start () 
	{
		ScrolllistItemParentObj = new GameObject("ScrollParent");
		ScrolllistItemParentObj.layer = 10;
		ScrolllistItemParentObj.transform.parent = ScrollableCollider.transform;
		PopulateleaderBoardList ();

		foreach (Transform t in ScrolllistItemParentObj.transform) {
			t.gameObject.layer = 10;
		}
		ScrolllistItemParentObj.transform.position = InitialposTransform.position;
	}
	
	// Update is called once per frame
	void Update () 
	{
		Scroll();

		if (Input.GetKeyDown (KeyCode.Space)) {
			ResetLeaderBoardList();
		}
	}

	#region Only_Leaderboard

	bool IsInScrollableArea()
	{
		Vector3 _touchScreenPos = Input.mousePosition;
		
		ray_CheckScrollableArea = Camera.main.ScreenPointToRay(_touchScreenPos);

		if (Physics.Raycast (ray_CheckScrollableArea.origin, ray_CheckScrollableArea.direction, out hit_CheckScrollableArea))
		{
			if(hit_CheckScrollableArea.collider.tag.Contains("ScrollArea"))
			{
				return true;
			}
		}
		return false;
	}

	void Scroll()
	{
		Vector3 dir = Input.mousePosition - PrevMousePosition;
		// x and z are zeroed after normalizing, so a diagonal drag yields a smaller y. A straight
		// upward drag at 60 fps gives 1 * 0.0167 * 30, about 0.5 units per frame.
		dir.Normalize ();
		dir.x = 0;
		dir.z = 0;

		if (Input.GetKey (KeyCode.Mouse0) && IsInScrollableArea()) {

			ScrollSpeed = dir.y * (Time.deltaTime * 30);

		} else if ( ScrollSpeed > 0.1f) {

			// After release, speed moves toward zero by deltaTime each frame and snaps to 0 within
			// ±0.1. For example, 0.5 at 60 fps takes about 24 frames.
			ScrollSpeed -= Time.deltaTime;

		} else if (ScrollSpeed < -0.1f) {
			
			ScrollSpeed += Time.deltaTime;
			
		} else {

			ScrollSpeed = 0.0f;

		}
		
		PrevMousePosition = Input.mousePosition;

		bool atTop = MaxIndexIntheList == 8 && ScrollSpeed < 0;

		if (atTop) {
			ScrollSpeed = 0;
		}

		Vector3 pos = ScrolllistItemParentObj.transform.position;
		pos.y += ScrollSpeed;
		ScrolllistItemParentObj.transform.position = pos;

	}

	void PopulateleaderBoardList()
	{
		for (int i = 0; i < 9; i++) 
		{

			GameObject obj = (GameObject)Instantiate(Listblock,new Vector3(0,0,0),Listblock.transform.localRotation);
			obj.transform.parent = ScrolllistItemParentObj.transform;
			// Items sit 4 units apart at y 0, -4, down to -32. Moving the parent afterwards
			// carries them along and keeps the spacing.
			Vector3 pos = new Vector3(0,-( i * DifferenceBetweenUnits) , 0);
			obj.transform.position = pos;

			TotalScrollableElements.Add(obj);

			foreach (Transform t in obj.transform) {
				t.gameObject.layer = 10;
			}
		}
	}

	void FreeLeaderBoardList()
	{
		// There is no increment, because removing index 0 each pass shrinks Count until the list
		// is empty.
		for (int i = 0; i < TotalScrollableElements.Count;) 
		{
			Destroy(TotalScrollableElements[i]);
			TotalScrollableElements.RemoveAt(i);
		}

		TotalScrollableElements.Clear();
		Destroy (ScrolllistItemParentObj);
		ScrolllistItemParentObj = null ;
	}

	void ResetLeaderBoardList()
	{
		FreeLeaderBoardList ();
		ScrolllistItemParentObj = new GameObject("ScrollParent");
		ScrolllistItemParentObj.layer = 10;
		ScrolllistItemParentObj.transform.parent = ScrollableCollider.transform;
		PopulateleaderBoardList ();
		
		foreach (Transform t in ScrolllistItemParentObj.transform) {
			t.gameObject.layer = 10;
		}
		ScrolllistItemParentObj.transform.position = InitialposTransform.position;
	}
#endregion
}
