/*
 * Sets this camera's orthographic size at start from the screen's reduced aspect ratio, also
 * placing two optional anchors for the 3:2 and 4:3 ratios, with large screens overriding the size.
 */
using UnityEngine;

public class changeOrthoSize : MonoBehaviour {

	public Transform upperAnchor;
	public Transform downAnchor;
	float target=10f;
	float multiplier=1.0f;
	// Use this for initialization
	void Start () {
		SetOrthoCamSize();
	}

	void SetOrthoCamSize()
	{
		// The ratio is width and height divided by their greatest common divisor, e.g. 1920x1080
		// gives 16:9 and 854x480 gives 427:240; unlisted ratios get size 10.
		switch(GetAspectRation(Screen.width,Screen.height))
		{
		case "3:2":
			gameObject.GetComponent<Camera>().orthographicSize=11f*multiplier;
			if(upperAnchor!=null)
			{
				upperAnchor.position = new Vector3(0.0f, 1f, 0f);
			}
			if(downAnchor!=null)
			{
				downAnchor.position = new Vector3(0.0f,-1.34f , 0f);
			}		

			break;
			
		case "4:3":
			gameObject.GetComponent<Camera>().orthographicSize = 12.4f * multiplier;
			if(upperAnchor!=null)
			{
				upperAnchor.position = new Vector3(0.0f,2.4f , 0f);
			}
			
			if(downAnchor!=null)
			{
				downAnchor.position = new Vector3(0.0f,-2.4f , 0f);
			}
			break;
		case  "5:3":
			gameObject.GetComponent<Camera>().orthographicSize = 10.5f * multiplier;
			break;
		case "5:4":
			gameObject.GetComponent<Camera>().orthographicSize = 12.88f * multiplier;
			break;
		case "16:9":
			gameObject.GetComponent<Camera>().orthographicSize = 10.24f * multiplier;
			break;
		case "427:240":
			gameObject.GetComponent<Camera>().orthographicSize = 9.6f * multiplier;
			break;
		default:
			gameObject.GetComponent<Camera>().orthographicSize = 10f * multiplier;
			break;

		}

		// Applied after the switch, so any screen with a side of 1000 pixels or more gets size 11
		// whatever its ratio, while anchors placed above stay where they were put.
		if (isTablet())
		{
			gameObject.GetComponent<Camera>().orthographicSize = 11f * multiplier;
		}

	}


	bool isTablet()
	{
		if (Screen.width >= 1000 || Screen.height >= 1000)
		{
			return true;
		}

		return false;
	}

	string GetAspectRation(int a,int b)
	{
		int divider=GetGreatestDivider(a,b);
		return (a/divider)+":"+(b/divider);
	}
	/// <summary>
	/// Euclid's algorithm: for 1920 and 1080 the remainders run 840, 240, 120, then 0, returning
	/// 120.
	/// </summary>
	int GetGreatestDivider(int a,int b)
	{
		int r;
		while(b!=0)
		{
			r=a%b;
			a=b;
			b=r;
		}
		return a;
	}
	public void TweenedSomeValue(float val)
	{
		target = val;
	}

}
