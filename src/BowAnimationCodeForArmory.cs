/*
 * Moves the bow from where it is to one hand bone, then parents it to that hand at a fixed local
 * offset. GoToLeftHand or GoToRightHand raises a flag, and Update acts on it each frame until the
 * bow is close enough to attach; if both flags are set, the right hand wins.
 */
using UnityEngine;

public class BowAnimationCodeForArmory : MonoBehaviour 
{
	public Transform m_LeftHand;
	public Transform m_RightHand;
	
	public GameObject m_Bow;
	
	bool m_GoRight = false;
	bool m_GoLeft = false;
	
	void Update()
	{
		if(m_GoRight)
		{
			// A factor of 0.5 halves the gap each frame, assuming the hand holds still: a 4-unit
			// gap becomes 2, 1, 0.5, then 0.25, the first value below the 0.5 threshold, so the
			// bow attaches on the fourth frame.
			m_Bow.transform.position = Vector3.Lerp(m_Bow.transform.position, m_RightHand.position, 0.5f);
			if(Vector3.Distance(m_Bow.transform.position, m_RightHand.position) < 0.5f)
			{
				m_GoRight = false;
				m_Bow.transform.parent = m_RightHand;
				m_Bow.transform.localPosition = new Vector3(0.04793771f, 87.01402f, -94.1048f);
			}
		}
		else if(m_GoLeft)
		{
			m_Bow.transform.position = Vector3.Lerp(m_Bow.transform.position, m_LeftHand.position, 0.5f);
			if(Vector3.Distance(m_Bow.transform.position, m_LeftHand.position) < 0.5f)
			{
				m_GoLeft = false;
				m_Bow.transform.parent = m_LeftHand;
				m_Bow.transform.localPosition = new Vector3(0.04793771f, 87.01402f, -94.1048f);
			}
		}
	}
	
	void GoToLeftHand()
	{
		m_GoLeft = true;
	}
	
	void GoToRightHand()
	{
		m_GoRight = true;
	}
}
