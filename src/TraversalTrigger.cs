/*
 * Traversal point data; a dying Spearmen sets IsAvailable back to true.
 */
using UnityEngine;



public class TraversalTrigger : MonoBehaviour 
{
	bool m_IsAvailable = true;

	public bool m_IsFullbody;
	
	public TraversalPointType m_TraversalPointType;
	
	public bool IsAvailable
	{
		get{return m_IsAvailable;}
		set{m_IsAvailable = value;}
	}
}
