/*
 * While the left mouse button is held, raycasts from the main camera and moves trans to the hit
 * point at z zero.
 */
using UnityEngine;

public class testscreen : MonoBehaviour {

	public Transform trans;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKey(KeyCode.Mouse0))
		{
			var hit = new RaycastHit ();
	        var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
	        if (Physics.Raycast(ray, out hit))
	        {
	            if (hit.collider != null)
	            {
	                Debug.Log(hit.point);

	                Vector3 original=new Vector3(hit.point.x,hit.point.y,-5.5f);
	                // Offsets by half of localScale in x and minus half in y, which puts the
	                // top-left corner at the hit when scale equals size.
	                trans.position=new Vector3(original.x+trans.localScale.x/2,original.y-trans.localScale.y/2,0);
	            }
	        }
		}
	}
}
