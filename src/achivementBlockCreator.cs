/*
 * Builds a vertical list of achievement rows from comma-separated entries and lets the player drag
 * it up and down. Start clones one row per entry under this object. OnGUI turns mouse presses and
 * drags into a target height held in clamp, and Update moves the list toward that height and keeps
 * clamp in range.
 */
using UnityEngine;

public class achivementBlockCreator : MonoBehaviour {
	public Texture[] achiveIcons;
	public GameObject achivementBlockObj;

	private achivementBlock blockSprit;
	private int i=0;
	private Vector2 mLastPos;
	private float deltaVal;
	private bool isTouched=false;
	public Vector2 limit;
	private Transform trans;
	public float clamp;
	private Vector3 target;
	public float scrollSpeed;
	private int count=0;
	public float scrollTime=.05f;
	/// <summary>
	/// Each entry is title, description and coin reward split on commas; achiveIcons needs at least
	/// as many textures as there are entries, matched by position.
	/// </summary>
	private string[] strings={
		"First blood,First kill \t,200",
		"Bloodlust,Kill 500 enemy soldiers. \t,3000",
		"Between the eyes,Score 100 Headshots \t,1500",
		"Bombs away,10 Kills with Explosive Arrow \t,1800",
		"One for all,50 Kills with Split Shots \t,1500",
		"Highstrung,10 Kills with Rapid Fire \t,1200",
		"Reign of terror,Used Reign Of Arrows 5 times \t,2800",
		"Hellfire,Used  Catapults 10 times \t,5000",
		"Fall of the titan,Take down a Seige unit \t,700",
		"All the kings men,Completed the Courtroom \t,500",
		"Enemy at the gates,Completed the Palace grounds \t,500",
		"Geared up!,Purchased all upgrades \t,5000"};
	void Start () {
		foreach(string str in this.strings)
		{
			GameObject achiveBlockObj=(GameObject)Instantiate(achivementBlockObj);
			blockSprit=achiveBlockObj.GetComponent<achivementBlock>();
			string[] strSplit=str.Split(',');
			achiveBlockObj.name=strSplit[0];
			blockSprit.combinedString=str;
			blockSprit.icon=achiveIcons[i];
			blockSprit.initAchivementBlock();
			// Rows step down 3.3 units from -5.48, so the third row (i = 2) is moved by -12.08.
			achiveBlockObj.transform.Translate(0,-5.48f+-3.3f*i,0);
			achiveBlockObj.transform.parent=transform;
			i++;
		}
		trans=transform;
	}
	void Update()
	{
		target=new Vector3(trans.position.x,clamp,trans.position.z);
		// Moves at most scrollTime units per frame, so the list eases toward the target instead of
		// jumping.
		trans.position= Vector3.MoveTowards(trans.position,target,scrollTime);
		// clamp is kept between 0 and 27, bounding how far the list can scroll.
		clamp=Mathf.Clamp(clamp,-0,27f);
	}
	void OnGUI()
	{

		scroll();


	}
	void scroll()
	{
		if(Event.current.type == EventType.MouseDown){

			mLastPos = Input.mousePosition;
			isTouched=true;
			// Starting the target from the current height keeps the list from jumping on a new
			// press.
			clamp=trans.position.y;
		}

		if(Event.current.type == EventType.MouseUp)
		{
			isTouched=false;
		}
		if(Event.current.type==EventType.MouseDrag && isTouched)
		{

			// mLastPos is only set on press, so the delta is measured from the press point and
			// each drag event keeps adding to clamp. Example: a 50-pixel delta with scrollSpeed 10
			// and deltaTime 0.02 adds 1 unit.
			deltaVal =  Input.mousePosition.y - mLastPos.y;

			clamp+= deltaVal*0.1f*scrollSpeed*Time.deltaTime;

		}



		}
	}
