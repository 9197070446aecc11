/*
 * Steers an AI's NavMeshAgent between scene objects tagged "ArcherTraversePoint". Each point
 * carries a TraversalTrigger whose IsAvailable flag works as a reservation. Start caches the
 * player and all points, and the owner supplies X/Z bounds through MinVector and MaxVector.
 * triggerMoveToCover releases the held point and asks getNextTraversePoint for an unreserved one,
 * which that search reserves and sends the agent to. isNavMeshPathComplete reports arrival, or a
 * one-shot forced completion when a first-time search found nothing.
 */
using UnityEngine;
using UnityEngine.AI;

public class AITraversal : MonoBehaviour
{
	/// <summary>
	/// Read only through X and Z in getNextTraversePoint, so the Y of both corners is ignored.
	/// </summary>
	Vector3 m_MinPosition;
	Vector3 m_MaxPosition;
	GameObject m_PlayerObject;

	string m_AITraversalTag = "ArcherTraversePoint";
	float m_MoveSpeed = 5.0f;
	/// <summary>
	/// Distance in world units from the agent's destination under which a move counts as finished;
	/// both arrival checks use it.
	/// </summary>
	float m_PermissibleOffset = 0.5f;

	public Vector3 MinVector
	{
		set { m_MinPosition = value; }
	}
	public Vector3 MaxVector
	{
		set { m_MaxPosition = value; }
	}

	GameObject [] m_TraversePoints;
	GameObject m_CurrTraversePoint = null;

	/// <summary>
	/// Raised when a first-time search finds no point, so isNavMeshPathComplete can report
	/// completion once even though no destination was given.
	/// </summary>
	bool m_ForcedTraversalQuit = false;

	void Start()
	{
		m_PlayerObject = GameObject.FindGameObjectWithTag( "Player" );
		m_TraversePoints = GameObject.FindGameObjectsWithTag( m_AITraversalTag );
	}

	/// <summary>
	/// Acts only once the agent is within m_PermissibleOffset of its destination, so calls made
	/// mid-route just refresh the speed. Unless firstTime, the held point is released before the
	/// search, so m_CurrTraversePoint must then be non-null. If the search finds nothing, the
	/// previous point comes back and is reserved again.
	/// </summary>
	public void triggerMoveToCover( bool firstTime = false )
	{
		gameObject.GetComponent< NavMeshAgent >().speed = m_MoveSpeed;

		if( gameObject.GetComponent< NavMeshAgent >().remainingDistance <= m_PermissibleOffset )
		{
			if( !firstTime )
			{
				m_CurrTraversePoint.GetComponent< TraversalTrigger >().IsAvailable = true;
			}
			m_CurrTraversePoint = getNextTraversePoint( firstTime );
			if( m_CurrTraversePoint != null )
			{
				m_CurrTraversePoint.GetComponent< TraversalTrigger >().IsAvailable = false;
			}
		}
	}
	
	/// <summary>
	/// Arrival is checked first, so the forced flag is only read and consumed on a frame when the
	/// agent is still farther away than the offset.
	/// </summary>
	public bool isNavMeshPathComplete()
	{
		if( gameObject.GetComponent< NavMeshAgent >().remainingDistance <= m_PermissibleOffset )
		{
			return true;
		}
		else if( m_ForcedTraversalQuit )
		{
			m_ForcedTraversalQuit = false;
			return true;
		}

		return false;
	}

	public void pauseCurrentTraversal()
	{
		gameObject.GetComponent< NavMeshAgent >().Stop( true );
	}

	public void resumeCurrentTraversal()
	{
		gameObject.GetComponent< NavMeshAgent >().Resume();
	}

	/// <summary>
	/// Picks the qualifying point nearest the AI on the X/Z plane. Unless firstTime, a point at the
	/// held point's position is skipped, and a point must be closer to the player than the AI is
	/// and closer to the AI than the player is. Example: with the player at the origin and the AI
	/// at (10,0,0), a point at (6,0,0) gives P2F 10, P2T 6 and F2T 4, so it qualifies. A point at
	/// (12,0,0) has P2T 12 and is rejected.
	/// </summary>
	GameObject getNextTraversePoint( bool firstTime = false )
	{
		// Starting bound for the nearest-point search; a point farther than this from the AI is
		// never chosen.
		float minDistTemp = 1000000.0f;
		// Defaults to the held point, so a failed search hands the caller's point back unchanged,
		// or null on a first search with none held.
		GameObject TraversePointTemp = m_CurrTraversePoint;
		bool foundPoint = false;

		if( gameObject.name.Contains( "Axe" ) )
		{
			Debug.Log ( string.Empty );
		}

		for( int i = 0; i < m_TraversePoints.Length; ++i )
		{
			if( firstTime || ( m_CurrTraversePoint != null && m_TraversePoints[ i ].transform.position != m_CurrTraversePoint.transform.position ) )
			{
				Debug.Log( "inside 1      _Traversal.getCurrentTraversalPoint() " + TraversePointTemp );

				if( m_TraversePoints[ i ].GetComponent< TraversalTrigger >().IsAvailable )
				{
					float distP2F = Vector3.Distance( new Vector3( m_PlayerObject.transform.position.x, 0.0f, m_PlayerObject.transform.position.z ), new Vector3( transform.position.x, 0.0f, transform.position.z ) );
					float distP2T = Vector3.Distance( new Vector3( m_PlayerObject.transform.position.x, 0.0f, m_PlayerObject.transform.position.z ), new Vector3( m_TraversePoints[ i ].transform.position.x, 0.0f, m_TraversePoints[ i ].transform.position.z ) );
					float distF2T = Vector3.Distance( new Vector3( transform.position.x, 0.0f, transform.position.z ), new Vector3( m_TraversePoints[ i ].transform.position.x, 0.0f, m_TraversePoints[ i ].transform.position.z ) );
					
					if( firstTime || ( distP2F > distP2T && distP2F > distF2T ) )
					{
						//Need to check if the AI trying to move is on the same floor. This can,
						//be done using the y coordinates of the AI and the point. The difference b/w the y coordinates can't be more than 2.

						if( transform.position.y >= m_TraversePoints[ i ].transform.position.y - 2.0f ) 
						{
							// Together with the check above, this accepts points within 2 units of
							// the AI's height, inclusive: an AI at y 3 accepts points from 1 to 5.
							if( transform.position.y <= m_TraversePoints[ i ].transform.position.y + 2.0f )
							{
								//Also need to check if the point is inside the allowed area covered by the Distance object which we created to contain some the front area of the village front.
								Vector2 minDist = new Vector2( m_MinPosition.x, m_MinPosition.z );
								Vector2 maxDist = new Vector2( m_MaxPosition.x, m_MaxPosition.z );

								// Strict less-than keeps the earlier entry of m_TraversePoints
								// when two points are equally near.
								if( isInRangeOf( minDist, maxDist, m_TraversePoints[ i ].transform.position ) && distF2T < minDistTemp )
								{
									minDistTemp = distF2T;
									TraversePointTemp = m_TraversePoints[ i ];
									foundPoint = true;
								}
							}
						}
					}
				}
			}
		}

		// The winner is reserved and set as the agent's destination here, so callers only need the
		// returned object.
		if( foundPoint )
		{
			TraversePointTemp.GetComponent< TraversalTrigger >().IsAvailable = false;
			gameObject.GetComponent< NavMeshAgent >().SetDestination( TraversePointTemp.transform.position );
		}
		else if( firstTime )
		{
			// Only a first search raises the flag; a later failed search leaves the agent on its
			// current path.
			m_ForcedTraversalQuit = true;
		}
		
		return TraversePointTemp;
	}

	public GameObject getCurrentTraversalPoint()
	{
		// Lazy first pick: a full first-time search reserves a point and sets the destination. It
		// stays null if nothing qualifies, so the next call searches again.
		if( m_CurrTraversePoint == null )
		{
			m_CurrTraversePoint = getNextTraversePoint( true );
		}
		
		return m_CurrTraversePoint;
	}

	public void resetNavMesh()
	{
		gameObject.GetComponent< NavMeshAgent >().ResetPath();
	}

	public bool isInRangeOf( Vector2 minCoord, Vector2 maxCoord, Vector3 currentPoint )
	{
		float maxX = -100;
		float minX = 100;
		float maxZ = maxCoord.y;
		float minZ = minCoord.y;
		if( currentPoint.x > maxX && currentPoint.x < minX && currentPoint.z > maxZ && currentPoint.z < minZ)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	public float MoveSpeed{
		get{ return m_MoveSpeed;}
		set{ m_MoveSpeed = value;}
	}

	/// <summary>
	/// Projects four skeleton bones to screen space and tests their box against a band centred on
	/// the screen, half the screen wide and a hundredth of it tall, then sets the AIHealth flag to
	/// match. Screen sizes are ints, so the divisions truncate: at 1920x1080 the band is 960 by 10
	/// pixels with its corner at (480, 535).
	/// </summary>
	void MarkAIUnderSplitShotCrossHair()
	{
		Vector3 m_Position1 = Camera.main.WorldToScreenPoint( gameObject.transform.Find( "Root" ).position );
		Vector3 m_Position2 = Camera.main.WorldToScreenPoint( gameObject.transform.Find( "Root/Chr_Root_J/Spine_01_J/Spine_02_J/Spine_03_J/Neck_J" ).position );
		Vector3 m_Position3 = Camera.main.WorldToScreenPoint( gameObject.transform.Find( "Root/Chr_Root_J/Spine_01_J/Spine_02_J/Spine_03_J/L_Clavicle_J/L_Shoulder_J" ).position );
		Vector3 m_Position4 = Camera.main.WorldToScreenPoint( gameObject.transform.Find( "Root/Chr_Root_J/Spine_01_J/Spine_02_J/Spine_03_J/R_Clavicle_J/R_Shoulder_J" ).position );

		float width1, height1;
		width1 = Screen.width * 50/100;
		height1 = Screen.height/100;
		float offset_X_1, offset_Y_1;
		offset_X_1 = Screen.width /2 - width1/2;
		offset_Y_1 = Screen.height/2 - height1/2;

		if ( Rect_collision(m_Position4.x,m_Position1.y,  m_Position3.x-m_Position4.x, m_Position2.y - m_Position1.y , offset_X_1, offset_Y_1, width1, height1 ) )
		{
		if( gameObject.GetComponent<AIHealth>() )
			gameObject.GetComponent<AIHealth>().UnderSplitShot(true);
		}
		else
		{
		if( gameObject.GetComponent<AIHealth>() )
			gameObject.GetComponent<AIHealth>().UnderSplitShot(false);
		}
	}

	void UnMarkAllAI()
	{
		if( gameObject.GetComponent<AIHealth>() )
			gameObject.GetComponent<AIHealth>().UnderSplitShot(false);
	}

	/// <summary>
	/// Axis-aligned overlap of two rectangles, each given as corner plus size. Rectangles that only
	/// touch along an edge still count as overlapping.
	/// </summary>
	bool Rect_collision(float x_1, float y_1, float width_1, float height_1, float x_2, float y_2, float width_2, float height_2)
	{
		 return !(x_1 > x_2+width_2 || x_1+width_1 < x_2 || y_1 > y_2+height_2 || y_1+height_1 < y_2);
	}
}
