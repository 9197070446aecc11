/*
 * Clones the shared statusObject with a given text; each instance slides up 13 units and back
 * after 3.5 seconds, unless the level is under two seconds old.
 */
using UnityEngine;

public class ingamestatusDisplay : MonoBehaviour
{
	public GameObject statusObject;
	public string statusText = string.Empty;
	static GameObject staticObj;
	/// <summary>
	/// Needs a Start to have run first, since staticObj is only set there.
	/// </summary>
	public static void showMessage(string message)
	{
		Debug.Log("Cloned at 1");
		GameObject infoObj = (GameObject)GameObject.Instantiate(staticObj);
		infoObj.GetComponent<TextMesh>().text = message;
		Debug.Log("Cloned at"+infoObj.transform.position);
	}
	void Start ()
	{
		staticObj = statusObject;
		showMessage("WORKING");
		if(Time.timeSinceLevelLoad < 2)
		{
			return;
		}
		iTween.MoveTo(gameObject,transform.position + new Vector3(0,13,0),0.5f);
		
		Invoke("lateFade",3.5f);
		
	}
	
	void lateFade()
	{
		iTween.MoveTo(gameObject,transform.position + new Vector3(0,-13,0),0.5f);
	}
	
	void Updates()
	{
	}
}
