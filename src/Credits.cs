/*
 * Shows the credits text on a text mesh and scrolls it upward at speed units per second. When it
 * climbs past a local y of 150 it jumps back to -15 and scrolls again.
 */
using UnityEngine;

public class Credits : MonoBehaviour {
	public float speed = 5.0f;
	public TextMesh m_CreditsDisplay;
	public TextAsset m_CreditsTextFile;
	
	

	// Use this for initialization
	
	void Start () {
		
		m_CreditsDisplay.GetComponent<Renderer>().material.color = Color.white;

		// The text asset is read without a null check, so m_CreditsTextFile must be assigned.
		if (m_CreditsTextFile.text != null)
						m_CreditsDisplay.text = m_CreditsTextFile.text;

	}
	// Update is called once per frame
	void Update () {
		m_CreditsDisplay.transform.localScale = new Vector3(0.1f,0.1f,1f);
		Vector3 pos = m_CreditsDisplay.transform.localPosition;
		pos.x = -10.0f;
		pos.z = 0;
		pos.y = pos.y + (speed * Time.deltaTime);
		m_CreditsDisplay.transform.localPosition = pos;
	
		if (m_CreditsDisplay.transform.localPosition.y > 150) {
			m_CreditsDisplay.transform.localPosition = new Vector3(-10,-15,0);
		}
	}

	void OnEnable(){
		// Update overwrites x with -10 on the first frame, so only y and z of this reset take
		// effect.
		m_CreditsDisplay.transform.localPosition = new Vector3(10, -15, 0);
	}
}
