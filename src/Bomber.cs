/*
 * Drives a bomb-throwing enemy each frame by joining a BomberBehaviours state machine to Unity
 * animations, an AITraversal mover and a bomb held in the hand. Start copies values from
 * AIAttributes into the behaviours and traversal. On its first live frame, Update starts the move
 * to cover and spawns a bomb. After that it runs the current state: it plays that state's clip and
 * calls the matching behaviour method, which picks the next state. The collider components on this
 * unit lower Health and add Damage on the same BomberBehaviours, and Update reacts on the next
 * frame.
 */
using UnityEngine;

public class Bomber : MonoBehaviour
{
	public Material m_NonArmoredMaterial;
	public Material m_ArmoredMaterial;

	public Texture m_HealthBarFrame;
	public Texture m_HealthBarFill;

	public GameObject m_ArrowObject;

	private GameObject m_CurrentArrow;
	private float m_LifeTime ;
	private float m_LookAt ;

	public AIAttributes m_Attributes ;
	public BomberBehaviours m_Behaviours ;
	private AITraversal m_Traversal ;

	private AIUnitProperties m_UnitProperties ;
	/// <summary>
	/// Set before Start runs, since Start reads it to turn crouching off.
	/// </summary>
	private bool m_IsTowerUnit ;
	private GameObject m_PlayerObject ;
	/// <summary>
	/// Shared by every clip-driven state. It is true from the moment a clip is started until the
	/// frame that clip finishes. This makes sure each clip is crossfaded once and its behaviour
	/// method is called once.
	/// </summary>
	private bool m_AnimCalled ;

	//root distance gameobject
	private GameObject m_DistanceObject;

	/// <summary>
	/// Set only by SetArmorForUnit. It picks which kill statistic is recorded on death.
	/// </summary>
	private bool m_IsArmored = false;

	public ParticleSystem m_BombExplosion;

	public AudioClip m_DeathSound;

	public GameObject m_EconomyVisual ;
	
	public AIUnitProperties UnitProperties
	{
		get
		{
			return m_UnitProperties;
		}
		
		set
		{
			m_UnitProperties = value ;
		}
	}
	
	public bool SetTowerUnit
	{
		get
		{
			return m_IsTowerUnit;
		}
		set
		{
			m_IsTowerUnit = value ;
		}
	}

	public bool IsArmored
	{
		get
		{
			return m_IsArmored;
		}
	}

	// Use this for initialization
	void Start ()
	{
		// The behaviours object is made here, so other components can only read m_Behaviours once
		// Start has run.
		m_Behaviours = new BomberBehaviours();
		m_Traversal = this.gameObject.GetComponent<AITraversal>() ;
		m_Traversal.MoveSpeed = m_Attributes.m_MoveSpeed;
		m_Behaviours.AITraversalObject = m_Traversal;
		m_Behaviours.CurrentState = BomberStates.BM_Idle ;
		m_Behaviours.Health = m_Attributes.m_MaxHealth ;
		m_Behaviours.MoveSpeed = m_Attributes.m_MoveSpeed;
		m_Behaviours.m_DamageBeforeCoverSwitch = m_Attributes.m_DamageBeforeCoverSwitch ;
		// The attribute's time between arrows goes into the field the behaviours call
		// m_ArrowsPerTenSeconds.
		m_Behaviours.m_ArrowsPerTenSeconds = m_Attributes.m_TimeBetweenArrows ;
		m_Behaviours.m_TimeToSpendInCrouch = m_Attributes.m_TimeToSpendInCrouch ;
		m_Behaviours.m_NumAttacksBeforeCrouch = m_Attributes.m_NumAttacksBeforeCrouch ;

		if (m_IsTowerUnit) {
			// no crouching for tower units
			m_Behaviours.m_TimeToSpendInCrouch = 0;
		}

		m_PlayerObject = GameObject.FindGameObjectWithTag("Player") ;

		m_DistanceObject = GameObject.FindGameObjectWithTag("BomberDistance");
		// The traversal's range comes from the start and end points of the DistanceTool on the
		// object tagged BomberDistance.
		m_Traversal.MinVector = m_DistanceObject.GetComponent<DistanceTool>().startPoint;
		m_Traversal.MaxVector = m_DistanceObject.GetComponent<DistanceTool>().endPoint;

		m_LifeTime = 0f ;
		m_LookAt = 0.0f ;
		m_AnimCalled = false ;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if ( GameStateManager.GetInstance().IsGamePaused() )
		{
			return ; // game paused, nothing should update
		}

		// Every dead frame sets the Dead state, crossfades the death clip and returns. Nothing
		// after this runs again.
		if(isDead())
		{
			if (m_CurrentArrow != null)
			{
				// A bomb still held at death is exploded where it is and removed. Clearing it
				// makes this happen only once.
				Instantiate(m_BombExplosion,m_CurrentArrow.transform.position,Quaternion.identity);
				Destroy(m_CurrentArrow);
			}


			// When the death clip is within one second of its end, the AIHealth component is
			// removed. It is removed only once, because the null check fails after that. The kill
			// is counted on that same frame, as armored or plain.
			if( GetComponent<Animation>()["AR_Death"].time >=
				GetComponent<Animation>()["AR_Death"].length - 1.0f)
			{
				if (gameObject.GetComponent<AIHealth>() != null)
				{
					Destroy(gameObject.GetComponent<AIHealth>());

					// increment man units defeated stats
					if( !IsArmored )
					{
						GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddUnitKill(AITypes.AIT_Bombers);
					}
					else
					{
						GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddUnitKill(AITypes.AIT_BombersArmored);
					}
					
				}
			}
			
			m_Behaviours.CurrentState = BomberStates.BM_Dead ;
			m_Behaviours.Dead() ;
			
			GetComponent<Animation>().CrossFade("AR_Death");
			
			return ;
		}

		gameObject.GetComponent<AIHealth>().PlayerMaxHealth = m_Attributes.m_MaxHealth;
		gameObject.GetComponent<AIHealth>().PlayerHealth = m_Behaviours.Health;
		
		// This is the angle from the unit to the player on the ground plane, in degrees, measured
		// from +x toward +z. Yaw 90 − angle turns it into Unity's yaw. For example, a player
		// straight along +z gives 90, so the yaw is 0 and the unit faces +z. A player along +x
		// gives 0, so the yaw is 90.
		m_LookAt = Mathf.Atan2(m_PlayerObject.transform.position.z- gameObject.transform.position.z, 
		                       m_PlayerObject.transform.position.x - gameObject.transform.position.x) * Mathf.Rad2Deg;
		// m_LifeTime is 0 only before the first live frame adds to it. So the move to cover, the
		// switch to Run and the bomb spawn happen once.
		if(m_LifeTime == 0)
		{
			m_Traversal.triggerMoveToCover(true);
			m_Behaviours.CurrentState = BomberStates.BM_Run;
			SpawnWeapon() ;
		}
		else
		{
			switch(m_Behaviours.CurrentState)
			{
			case BomberStates.BM_Idle:
				gameObject.transform.eulerAngles = new Vector3(gameObject.transform.eulerAngles.x,90.0f - m_LookAt,gameObject.transform.eulerAngles.z);
				m_Behaviours.StandUp() ;
				GetComponent<Animation>().CrossFade("BM_Idle");
				break ;
			case BomberStates.BM_Crouch:
				m_Behaviours.Crouch();
				if(m_IsTowerUnit == false)
				{
					GetComponent<Animation>().CrossFade("BM_Crouch");
				}
				break ;
			case BomberStates.BM_GetUp:
				
				// The first branch starts the clip. The second waits until the clip is within 0.01
				// seconds of its end, then lets the behaviour choose the next state. The
				// FlinchWhileRun, Flinch and Shoot cases work the same way.
				if(GetComponent<Animation>().IsPlaying("BM_GetUp") == false && m_AnimCalled == false)
				{
					m_AnimCalled = true ;
					GetComponent<Animation>().CrossFade("BM_GetUp");
				}
				else if(GetComponent<Animation>()["BM_GetUp"].time >=
					    GetComponent<Animation>()["BM_GetUp"].length - 0.01f )
				{
					m_Behaviours.GetUp();
					m_AnimCalled = false ;
				}
				
				break;
			case BomberStates.BM_FlinchWhileRun:
				if(GetComponent<Animation>().IsPlaying("BM_GetHit") == false && m_AnimCalled == false)
				{
					m_AnimCalled = true ;
					GetComponent<Animation>().CrossFade("BM_GetHit");
				}
				else if(GetComponent<Animation>()["BM_GetHit"].time >=
				        GetComponent<Animation>()["BM_GetHit"].length - 0.01f )
				{
					m_Behaviours.FlinchWhileRun() ;
					m_AnimCalled = false;
				}
				
				break ;
			case BomberStates.BM_Flinch:
				if(GetComponent<Animation>().IsPlaying("BM_GetHit") == false && m_AnimCalled == false)
				{
					m_AnimCalled = true ;
					GetComponent<Animation>().CrossFade("BM_GetHit");
				}
				else if(GetComponent<Animation>()["BM_GetHit"].time >=
				        GetComponent<Animation>()["BM_GetHit"].length - 0.01f )
				{
					m_Behaviours.Flinch() ;
					m_AnimCalled = false ;
				}
				
				break ;
			case BomberStates.BM_Run:
				m_Behaviours.Run() ;
				GetComponent<Animation>().CrossFade("BM_Run");
				break ;
			case BomberStates.BM_Shoot:
				gameObject.transform.eulerAngles = new Vector3(gameObject.transform.eulerAngles.x,90.0f - m_LookAt,gameObject.transform.eulerAngles.z);
				if(GetComponent<Animation>().IsPlaying("BM_Throw") == false && m_AnimCalled == false)
				{
					m_AnimCalled = true ;
					GetComponent<Animation>().CrossFade("BM_Throw");
				}
				else if(GetComponent<Animation>()["BM_Throw"].time >=
				        GetComponent<Animation>()["BM_Throw"].length - 0.01f )
				{
					m_Behaviours.Shoot();
					// The attack is counted after the throw clip ends. On the next Idle frame
					// StandUp sees a count of at least 1, resets it and crouches.
					m_Behaviours.TimesAttacked ++ ;
					m_AnimCalled = false ;
				}
				
				break ;
			default:
				// Any state not handled above falls back to Idle, so an unexpected value can't
				// leave the unit stuck.
				m_Behaviours.CurrentState = BomberStates.BM_Idle;
				break;
			}
		}
		
		m_LifeTime += Time.deltaTime ;
	}
	
	public bool isDead()
	{
		// Zero or negative health counts as dead. A headshot drives health far below zero.
		if(m_Behaviours.Health <= 0)
		{
			return true;
		}
		
		return false ;
	}
	
	public void ReduceHealth(float amountToReduceBy)
	{
		m_Behaviours.Health -= amountToReduceBy;
	}
	
	public void SpawnWeapon()
	{
		SpawnArrow() ;
	}
	
	private void SpawnArrow()
	{
		m_CurrentArrow = Instantiate(m_ArrowObject,transform.position,Quaternion.identity) as GameObject ;
		Transform tmpTransform ;
		// The bomb is parented to the BombNode bone on the right hand. It is given zero local
		// position and rotation so it sits exactly on that node and follows the throw animation.
		tmpTransform = gameObject.transform.Find("Root")
						.Find("Chr_Root_J")
						.Find("Spine_01_J")
						.Find("Spine_02_J")
						.Find("Spine_03_J") 
						.Find("R_Clavicle_J")
						.Find("R_Shoulder_J")
						.Find("R_Elbow_J")
						.Find("R_Wrist_J")
						.Find("R_Middle_01_J")
						.Find("BombNode");
		m_CurrentArrow.transform.parent = tmpTransform ;
		m_CurrentArrow.transform.localPosition = Vector3.zero;
		m_CurrentArrow.transform.localRotation = Quaternion.identity ;
		m_CurrentArrow.tag = "AIWeapon" ;
	}

	public void Shoot()
	{
		ShootArrow() ;
	}

	private void ShootArrow()
	{
		      // The held bomb is launched at the player, then destroyed, and the attack is
		      // counted.
		      m_CurrentArrow.GetComponent<HL_Projectile>().LaunchProjectileToward(m_PlayerObject) ;
		      Destroy(m_CurrentArrow) ;
		      m_Behaviours.TimesAttacked ++ ;
	}

	public void KillUnit()
	{
		DestroySelf();
	}

	void DestroySelf()
	{
		// The cover point this unit was using is marked free again before the object is destroyed
		// two seconds later.
		m_Traversal.getCurrentTraversalPoint().GetComponent<TraversalTrigger>().IsAvailable = true;
		Destroy(this.gameObject,2);
	}
	
	public void SetArmorForUnit()
	{
		Transform tmpTransform = transform.Find("AxeMan");
		// The armored material goes on the SkinnedMeshRenderer of the child named AxeMan.
		tmpTransform.GetComponent<SkinnedMeshRenderer>().material = m_ArmoredMaterial;
		m_IsArmored = true ;
	}
}
