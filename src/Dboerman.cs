/*
 * Sends a Doberman toward the player with a NavMeshAgent and destroys it on arrival. Update steps
 * through Idle, then Run, then Attack. Run cross-fades the run animation until the path is
 * complete and 0.05 or less remains. Attack destroys the object.
 */
using UnityEngine;
using UnityEngine.AI;

public class Dboerman : MonoBehaviour {

	private GameObject m_PlayerObject;
	public GameObject m_Destination;
	private DobermanState m_CurrentState;
	private bool m_DestinationReached;

	// Use this for initialization
	void Start () 
	{
		m_CurrentState = DobermanState.DS_Idle;
		m_PlayerObject = GameObject.FindGameObjectWithTag("Player");

		// The destination is taken once, so the dog heads for where the player stood at Start.
		Vector3 finalTarget = m_PlayerObject.transform.position;
		gameObject.GetComponent<NavMeshAgent>().SetDestination(finalTarget);
		m_DestinationReached = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		switch(m_CurrentState)
		{
		case DobermanState.DS_Idle:
			m_CurrentState = DobermanState.DS_Run;
			break;

		case DobermanState.DS_Run:
			if(m_DestinationReached)
			{
				m_CurrentState = DobermanState.DS_Attack;
			}
			else
			{
				GetComponent<Animation>().CrossFade("DB_Run");

				if(gameObject.GetComponent<NavMeshAgent>().pathStatus == NavMeshPathStatus.PathComplete && gameObject.GetComponent<NavMeshAgent>().remainingDistance <= 0.05f)
				{
					m_DestinationReached = true;
				}
			}
			break;

		case DobermanState.DS_Attack:
			KillUnit();
			break;

		default:
			m_CurrentState = DobermanState.DS_Idle;
			break;
		}
	}

	void KillUnit()
	{
		Destroy (this.gameObject);
	}
}
