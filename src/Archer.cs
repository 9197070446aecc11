/*
 * Runs one archer's per-frame behaviour by pairing an ArcherBehaviours state machine with clips on
 * the Animation component and an AITraversal mover. Awake copies tuning values from AIAttributes
 * into the behaviours and gives the traversal its X/Z bounds from the object tagged
 * "ArcherDistance". Each live Update mirrors health into AIHealth, then switches on the current
 * state. Animation-driven states start their clip once, guarded by m_AnimCalled, and near the
 * clip's end they call the matching behaviours method to pick the next state. Arrows are spawned
 * attached to a hand node and released through Shoot.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.AI;

public class Archer : MonoBehaviour
{
	//Public - Legible by Designers
	public Material m_NonArmoredMaterial;
	public Material m_ArmoredMaterial;
	public Texture m_HealthBarFrame;
	public Texture m_HealthBarFill;
	public GameObject m_ArrowObject;

	GameObject m_CurrentArrow;
	
	float m_LifeTime = 0.0f;
	float m_LookAt = 0.0f;
	
	/// <summary>
	/// Must be assigned before Awake runs, since Awake reads it at once.
	/// </summary>
	public AIAttributes m_Attributes;
	public ArcherBehaviours m_Behaviours;
	public AITraversal m_Traversal;

	AIUnitProperties m_UnitProperties;
	
	/// <summary>
	/// Read only in Awake, so SetTowerUnit removes crouch time only if it is set before Awake.
	/// </summary>
	bool m_IsTowerUnit = false;

	public AIUnitProperties UnitProperties{
		get{ return m_UnitProperties;}
		set{ m_UnitProperties = value;}
	}
	public bool SetTowerUnit{
		get{ return m_IsTowerUnit; }
		set{ m_IsTowerUnit = value; }
	}
	
	GameObject m_PlayerObject;
	KCDNController playerController;
	
	/// <summary>
	/// Shared by every animation-driven state. It is true while a clip started by the current state
	/// is expected to play and is reset at the hand-over, so the next state can start its own clip.
	/// </summary>
	bool m_AnimCalled = false;
	GameObject m_DistanceObject;
	
	void Awake()
	{
		m_Behaviours = new ArcherBehaviours();
		
		m_Traversal = gameObject.GetComponent< AITraversal >();
		
		m_Traversal.MoveSpeed = m_Attributes.m_MoveSpeed;
		
		m_Behaviours.AITraversalObject = m_Traversal;
		m_Behaviours.CurrentState = ArcherStates.AS_Idle;

		m_Behaviours.Health = m_Attributes.m_MaxHealth;
		m_Behaviours.MoveSpeed = m_Attributes.m_MoveSpeed;

		m_Behaviours.m_DamageBeforeCoverSwitch = m_Attributes.m_DamageBeforeCoverSwitch;
		// Holds the attributes' time between arrows; StandUp compares it against the seconds
		// counted since the last shot.
		m_Behaviours.m_ArrowsPerTenSeconds = m_Attributes.m_TimeBetweenArrows;
		m_Behaviours.m_TimeToSpendInCrouch = m_Attributes.m_TimeToSpendInCrouch;
		m_Behaviours.m_NumAttacksBeforeCrouch = m_Attributes.m_NumAttacksBeforeCrouch;
		
		// With zero crouch time, Crouch moves on at its first call.
		if( m_IsTowerUnit )
		{
			m_Behaviours.m_TimeToSpendInCrouch = 0.0f;
		}

		m_PlayerObject = GameObject.FindGameObjectWithTag( "Player" );
		playerController = m_PlayerObject.GetComponent< KCDNController >();
		
		m_DistanceObject = GameObject.FindGameObjectWithTag( "ArcherDistance" );
		
		m_Traversal.MinVector = m_DistanceObject.GetComponent< DistanceTool >().startPoint;
		m_Traversal.MaxVector = m_DistanceObject.GetComponent< DistanceTool >().endPoint;
		
		m_LifeTime = 0.0f;
		m_LookAt = 0.0f;
		
		m_AnimCalled = false;
		m_FullBodyCover = false;
		m_FullCoverLeft = false;
		m_PosReductionBegin = false;
		m_PosIncreaseBegin = false;
		m_AnimationName = string.Empty;
		// Seeds the animation-side previous state so the first AS_GetUp frame is seen as an entry.
		m_PrevState = m_Behaviours.CurrentState;
	}
	
	bool m_IsArmored = false;
	
	bool m_FullBodyCover = false;
	bool m_FirstCoverAfterRun = false;
	bool m_FullCoverLeft = false;
	bool m_PosReductionBegin = false;
	bool m_PosIncreaseBegin = false;

	/// <summary>
	/// Separate from the behaviours' own previous state; only the AS_GetUp case uses it, to detect
	/// its first frame.
	/// </summary>
	ArcherStates m_PrevState = ArcherStates.AS_Idle;

	public bool IsArmored{
		get{ return m_IsArmored;}
	}

	string m_AnimationName;

	void Update()
	{
        if (GameStateManager.GetInstance().IsGamePaused())
        {
            return;
        }

        // Non-armored archers have their helmet hidden again every frame, and SetArmorForUnit
        // turns it back on.
        if( m_IsArmored == false )
        {
            if( gameObject.GetComponentInChildren<Helmets>() != null )
			    gameObject.GetComponentInChildren< Helmets >().gameObject.SetActive( false );
        }

		if( isDead() ) 
		{
		
			// Once the death clip is within one second of its end, AIHealth is destroyed and the
			// kill is recorded. Because the component is then gone, the null check lets each kill
			// count once.
			if(GetComponent<Animation>()["AR_Death"].time >=GetComponent<Animation>()["AR_Death"].length-1)
			{
				if(gameObject.GetComponent<AIHealth>() != null)
				{
					Destroy(gameObject.GetComponent<AIHealth>());

					if(m_IsArmored == false)
					{
						GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddUnitKill(AITypes.AIT_Archer);
					}
					else
					{
						GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddUnitKill(AITypes.AIT_ArcherArmored);
					}
				}
			}

			// Every dead frame clears the path and holds the state at AS_Dead, so no live branch
			// runs again.
			m_Traversal.resetNavMesh();

			m_Behaviours.CurrentState = ArcherStates.AS_Dead;
			m_Behaviours.Dead();
			GetComponent<Animation>().CrossFade("AR_Death");

            isEnemyVisible = false;
		}
		else
		{			
			gameObject.GetComponent<AIHealth>().PlayerMaxHealth = m_Attributes.m_MaxHealth;
			gameObject.GetComponent<AIHealth>().PlayerHealth = m_Behaviours.Health;

			// While these flags are set, the archer slides 0.04 units along world X per frame, not
			// per second, so 25 frames move it one unit. The path is cleared each frame so the
			// agent does not steer against the shift.
			if( m_PosIncreaseBegin )
			{
				m_Traversal.resetNavMesh();
				transform.position += new Vector3( 0.04f, 0.0f, 0.0f );
			}
			if( m_PosReductionBegin )
			{
				m_Traversal.resetNavMesh();
				transform.position -= new Vector3( 0.04f, 0.0f, 0.0f );
			}
			
			// Angle in degrees from world +X to the player on the X/Z plane, from -180 to 180. Yaw
			// 90 minus it faces the player: a player straight along +Z gives 90 and yaw 0, and one
			// along +X gives 0 and yaw 90.
			m_LookAt = Mathf.Rad2Deg * Mathf.Atan2( m_PlayerObject.transform.position.z - gameObject.transform.position.z, m_PlayerObject.transform.position.x - gameObject.transform.position.x );

			// True only on the first live frame, since m_LifeTime grows at the end of every live
			// frame. On that frame the archer picks its first cover, starts running and gets its
			// first arrow.
			if( m_LifeTime == 0.0f )
			{
				m_Traversal.triggerMoveToCover( true );
				m_Behaviours.CurrentState = ArcherStates.AS_Run;
				SpawnWeapon();
				// Reset before the one-frame-deferred spawn runs, so the first arrow counts as one
				// attack.
				m_Behaviours.TimesAttacked = 0;
			}
			else
			{
				switch( m_Behaviours.CurrentState ) 
				{
				case ArcherStates.AS_Idle:
					//Idle State: If damaged beyond threshold, cover.
					gameObject.transform.eulerAngles = new Vector3( gameObject.transform.eulerAngles.x, 90 - m_LookAt, gameObject.transform.eulerAngles.z );
					m_Behaviours.StandUp();
					GetComponent<Animation>().CrossFade( "AR_Idle", 0.5f);
					break;
					
				case ArcherStates.AS_Crouch:
					//Cover state: stay in cover, then get out and shoot or run to another cover
                    isEnemyVisible = true;
					gameObject.transform.eulerAngles = new Vector3( gameObject.transform.eulerAngles.x, 90 - m_LookAt, gameObject.transform.eulerAngles.z );
					m_Behaviours.Crouch();

					// Tower units skip both the cover animation and the traversal point lookup.
					if( m_IsTowerUnit )
					{
						break;
					}
					else if( !m_Traversal.getCurrentTraversalPoint().GetComponent< TraversalTrigger >().m_IsFullbody )
					{
						GetComponent<Animation>().CrossFade( "AR_Crouch", 0.5f);
						m_FullBodyCover = false;
					}
					else
					{
						// Straight after a run the full-body cover clip plays; later entries use
						// the side chosen by the last get-out.
						if( m_FirstCoverAfterRun )
						{
							GetComponent<Animation>().CrossFade( "Archer_Full_Cover", 0.5f);
						}
						else if( m_FullCoverLeft )
						{
							GetComponent<Animation>().CrossFade( "Archer_L_Cover", 0.5f);
						}
						else
						{
							GetComponent<Animation>().CrossFade( "Archer_R_Cover", 0.5f);
						}
						m_FullBodyCover = true;
					}
					break;
					
				case ArcherStates.AS_Run:
					m_Behaviours.Run();
					GetComponent<Animation>().CrossFade( "AR_Run", 0.5f);
					m_FirstCoverAfterRun= true;
					break;
					
				case ArcherStates.AS_Shoot:
					//Shoot state: Stop and shoot, when shooting is done, cover
                    isEnemyVisible = true;
					// Starts the clip once, then waits until it is within 0.1 seconds of its end
					// and lets the behaviours return to idle. The arrow is not released in this
					// case.
					if( !GetComponent< Animation >().IsPlaying( "AR_Shoot" ) && !m_AnimCalled )
					{
						m_AnimCalled = true;
						GetComponent<Animation>().CrossFade( "AR_Shoot", 0.5f);
					}
					else
					{
						if(GetComponent<Animation>()["AR_Shoot"].time>=GetComponent<Animation>()["AR_Shoot"].length-0.1f)
						{
							m_Behaviours.Shoot();
							m_AnimCalled = false;
						}
					}
					break;
					
				case ArcherStates.AS_GetUp:
					//GetOut State: Get out and shoot
					if( m_PrevState != m_Behaviours.CurrentState )
					{
						m_FirstCoverAfterRun = false;
						
						if( !m_FullBodyCover ) 
						{
							m_AnimationName = "AR_GetUp";
						}
						else
						{
							bool fullCoverLeft = false;
							
							// Left when the player's angle is at least 89 or at most -89 degrees,
							// such as 120 or -150, while 45 or -60 give right. A left-only or
							// right-only point type then overrides this choice.
							if( m_LookAt > 0.0f )
							{
								if( m_LookAt >= 89.0f )
								{
									fullCoverLeft = true;
								}
							}
							else
							{
								if( m_LookAt <= -89.0f )
								{
									fullCoverLeft = true;
								}
							}
							
							if( m_Traversal.getCurrentTraversalPoint().GetComponent< TraversalTrigger >().m_TraversalPointType == TraversalPointType.TPT_LeftOnly )
							{
								fullCoverLeft = true;
							}
							else if( m_Traversal.getCurrentTraversalPoint().GetComponent< TraversalTrigger >().m_TraversalPointType == TraversalPointType.TPT_RightOnly )
							{
								fullCoverLeft = false;
							}
							
							if( fullCoverLeft ) 
							{
								m_AnimationName = "Archer_L_Get_Out";
								m_FullCoverLeft = true;
							}
							else
							{
								m_AnimationName = "Archer_R_Get_Out";
								m_FullCoverLeft = false;
							}
						}
						
						if( !GetComponent< Animation >().IsPlaying( m_AnimationName ) && !m_AnimCalled )
						{
							m_AnimCalled = true;
							GetComponent<Animation>().CrossFade( m_AnimationName, 0.5f);
						}
						
						m_PrevState = m_Behaviours.CurrentState;
					}
					else
					{
						if(GetComponent<Animation>()[ m_AnimationName ].time >= GetComponent<Animation>()[ m_AnimationName ].length-0.01f)
						{
							m_Behaviours.GetUp();
							m_AnimCalled = false;
							// Resetting to a state other than AS_GetUp makes the next AS_GetUp
							// count as a fresh entry.
							m_PrevState = ArcherStates.AS_Idle;
						}
					}
					break;
					
				case ArcherStates.AS_Flinch:
					//Flinch State: Flinch after hit and resume idle
					if( !GetComponent< Animation >().IsPlaying( "AR_GetHit" ) && !m_AnimCalled )
					{
						m_AnimCalled = true;
						GetComponent<Animation>().CrossFade( "AR_GetHit", 0.5f);
					}
					else
					{
						if(GetComponent<Animation>()["AR_GetHit"].time >= GetComponent<Animation>()["AR_GetHit"].length-0.01f)
						{
							m_Behaviours.Flinch();
							m_AnimCalled = false;
						}
					}
					break;
					
				case ArcherStates.AS_FlinchWhileRun:
					//FlinchWhileRun State: Flinch after hit and resume run
					if( !GetComponent< Animation >().IsPlaying( "AR_GetHit" ) && !m_AnimCalled )
					{
						m_AnimCalled = true;
						GetComponent<Animation>().CrossFade( "AR_GetHit", 0.5f);
					}
					else
					{
						// At the end of the hit clip the behaviours resume the paused agent and
						// return to running.
						if(GetComponent<Animation>()["AR_GetHit"].time >= GetComponent<Animation>()["AR_GetHit"].length-0.01f)
						{
							m_Behaviours.FlinchWhileRun();
							m_AnimCalled = false;
						}
					}
					break;
					
				// Any state without its own case falls back to idle.
				default:
					m_Behaviours.CurrentState = ArcherStates.AS_Idle;
					break;
				}
			}
			// Grows only on live, unpaused frames.
			m_LifeTime += Time.deltaTime;
		}
	}
	
	/// <summary>
	/// Zero health already counts as dead.
	/// </summary>
	public bool isDead()
	{
		if( m_Behaviours.Health <= 0 )
		{
			return true;
		}
		return false;
	}
	
	public void ReduceHealth( float amountToReduceBy )
	{
		m_Behaviours.Health -= amountToReduceBy;
	}
	
	/// <summary>
	/// Defers the arrow by one frame through a coroutine.
	/// </summary>
	public void SpawnWeapon()
	{
		StartCoroutine( SpawnArrowCoroutine() );
	}

	IEnumerator SpawnArrowCoroutine()
	{
		yield return null;

		SpawnArrow();
	}
	
	void SpawnArrow()
	{
		// The arrow is parented to a hand node set to a fixed local pose, so it follows the bow
		// hand. Its collider stays off while it is held.
		m_CurrentArrow = ( GameObject )GameObject.Instantiate( m_ArrowObject, transform.position, Quaternion.identity );
		
		var ArrowPos = gameObject.transform.Find("AI_Archer_Rig").Find("Main_Ctrl").Find("Transform").Find("Cntrls_Grp").Find("R_Thumb_01_Ctrl_Grp").Find("ArrowNode");
		
		ArrowPos.localPosition = new Vector3( -0.08693036f, 5.738688f, -0.5334492f );
		ArrowPos.localRotation = Quaternion.Euler( 323.6041f, 137.6953f, 187.3376f );
		
		m_CurrentArrow.transform.parent = ArrowPos;
		
		m_CurrentArrow.transform.localPosition = Vector3.zero;
		m_CurrentArrow.transform.localRotation = Quaternion.identity;
		
		m_CurrentArrow.GetComponent< BoxCollider >().enabled = false;
		m_CurrentArrow.tag = "AIWeapon";
		
		// Counted at spawn rather than release; StandUp compares this count with the crouch
		// threshold.
		m_Behaviours.TimesAttacked++;
	}
	
	public void Shoot()
	{
		ShootArrow();
	}
	
	/// <summary>
	/// Needs an arrow from SpawnArrow. Detaching every child of the hand node frees the arrow, then
	/// its collider is enabled and it is told to fly.
	/// </summary>
	void ShootArrow()
	{
		gameObject.transform.Find("AI_Archer_Rig").Find("Main_Ctrl").Find("Transform").Find("Cntrls_Grp").Find("R_Thumb_01_Ctrl_Grp").Find("ArrowNode").DetachChildren();
		m_CurrentArrow.GetComponent< BoxCollider >().enabled = true;
		m_CurrentArrow.SendMessage( "SetState", HL_Arrow.ArrowState.FlyFromAI );
	}
	
	public void KillUnit()
	{
		DestroySelf();
	}
	
	void DestroySelf()
	{
		// Frees the held point for other archers before the object is removed two seconds later.
		m_Traversal.getCurrentTraversalPoint().GetComponent< TraversalTrigger >().IsAvailable = true;
		Destroy(gameObject, 2.0f );
	}
	
	public void BeginPosReduction()
	{
		m_PosReductionBegin = true;
	}
	
	public void BeginPosIncrease()
	{
		m_PosIncreaseBegin = true;
	}
	
	public void EndPosReduction()
	{
		m_PosReductionBegin = false;
	}
	
	public void EndPosIncrease()
	{
		m_PosIncreaseBegin = false;
	}
	
	public void DisableFirstCover()
	{
		m_FirstCoverAfterRun = false;
	}
	
	public void EnableFirstCover()
	{
		m_FirstCoverAfterRun = true;
	}
	
	public AudioClip m_DeathSound;

	public Texture debugTexture;

	public GameObject EconomyVisualObject;

	/// <summary>
	/// Needs a child named "Archer" with a SkinnedMeshRenderer and a Helmets child, which may be
	/// inactive. Once m_IsArmored is set, Update stops hiding the helmet.
	/// </summary>
	public void SetArmorForUnit()
	{
		transform.Find( "Archer" ).GetComponent< SkinnedMeshRenderer >().material = m_ArmoredMaterial;
		m_IsArmored = true;
		gameObject.GetComponentInChildren< Helmets >( true ).gameObject.SetActive( true );
	}

	/// <summary>
	/// Set true in cover and while shooting, and false on death.
	/// </summary>
	public bool isEnemyVisible = false;
}
