/*
 * Runs one spearman: Start copies AIAttributes into a new SpearerBehaviours and bounds AITraversal
 * by the SpearmenDistance object's points, then Update plays animations per state while the
 * behaviours object holds health and state. The first living frame sends the unit to cover in the
 * run state and attaches a spear to a hand bone. Timed states start their clip once and report
 * back to the behaviours object when it is within 0.01 s of its end. At zero health the death clip
 * plays, and AIHealth is removed and the kill recorded once.
 */
using UnityEngine;

public class Spearmen : MonoBehaviour
{
	public AIAttributes        m_Attributes;
	public SpearerBehaviours   m_Behaviours;
	
	AITraversal                m_Traversal;
	AIUnitProperties           m_UnitProperties;
	bool                       m_IsTowerUnit = false;
	GameObject                 m_PlayerObject;
	/// <summary>
	/// Shared by every timed state: set when a state's clip is started and cleared when it
	/// finishes, so each clip starts once per pass.
	/// </summary>
	bool                       m_AnimCalled = false;
	GameObject                 m_DistanceObject;

    /// <summary>
    /// False until SetArmorForUnit; while false, Update hides the helmet and kills count as plain
    /// spearmen.
    /// </summary>
    bool m_IsArmored = false;

    public Material m_NonArmoredMaterial, m_ArmoredMaterial;
    public AudioClip m_DeathSound;

	public AIUnitProperties UnitProperties
	{
		get {return m_UnitProperties;}
		set {m_UnitProperties = value;}
	}

	/// <summary>
	/// Start reads this only once, so it must be set before Start to zero the crouch time; Update
	/// reads it every frame to skip the crouch clip.
	/// </summary>
	public bool SetTowerUnit
	{
		get {return m_IsTowerUnit;}
		set {m_IsTowerUnit = value;}
	}

    public bool IsArmored
    {
        get { return m_IsArmored; }
    }

    public Texture m_HealthBarFrame;		//Health bar frame texture
	public Texture m_HealthBarFill;			//Health bar fill texture

	public GameObject   m_ArrowObject;
	GameObject          m_CurrentArrow;
	/// <summary>
	/// Seconds of unpaused living time; zero only before the first living Update, which runs the
	/// spawn setup.
	/// </summary>
	float               m_LifeTime;
	/// <summary>
	/// Bearing to the player in degrees, taken in the x-z plane.
	/// </summary>
	float               m_LookAt;
	
	void Start ()
	{
		m_Behaviours = new SpearerBehaviours();
		m_Traversal = gameObject.GetComponent<AITraversal>();
		m_Traversal.MoveSpeed = m_Attributes.m_MoveSpeed;
		m_Behaviours.AITraversalObject = m_Traversal;
		m_Behaviours.CurrentState = SpearmenStates.SP_Idle;
		m_Behaviours.Health = m_Attributes.m_MaxHealth;								
		m_Behaviours.MoveSpeed = m_Attributes.m_MoveSpeed;
		m_Behaviours.m_DamageBeforeCoverSwitch = m_Attributes.m_DamageBeforeCoverSwitch;
		m_Behaviours.m_ArrowsPerTenSeconds = m_Attributes.m_TimeBetweenArrows;
		m_Behaviours.m_TimeToSpendInCrouch = m_Attributes.m_TimeToSpendInCrouch;
		m_Behaviours.m_NumAttacksBeforeCrouch = m_Attributes.m_NumAttacksBeforeCrouch;
		
		if(m_IsTowerUnit)
		{
			m_Behaviours.m_TimeToSpendInCrouch = 0.0f;
		}

		m_PlayerObject = GameObject.FindGameObjectWithTag("Player");
		m_DistanceObject = GameObject.FindGameObjectWithTag("SpearmenDistance");
		// The DistanceTool's start and end points bound where traversal can move the unit.
		m_Traversal.MinVector = m_DistanceObject.GetComponent<DistanceTool>().startPoint;
		m_Traversal.MaxVector = m_DistanceObject.GetComponent<DistanceTool>().endPoint;
		m_LifeTime = 0.0f;
		m_LookAt = 0.0f;
		m_AnimCalled = false;
	}

    /// <summary>
    /// Set by the body and head colliders on the first lethal hit and never cleared, so they don't
    /// spawn a second score visual.
    /// </summary>
    public GameObject m_EconomyVisual;
	
	void Update()
	{

		if(GameStateManager.GetInstance().IsGamePaused())
		{
			return;
		}

        // GetComponentInChildren skips inactive objects, so once the helmet is hidden this finds
        // nothing and does no more.
        if (!m_IsArmored && gameObject.GetComponentInChildren<Helmets>() != null)
        {
            gameObject.GetComponentInChildren<Helmets>().gameObject.SetActive(false);
        }


		if(isDead()) //If is dead, play animation and delete
		{

			// Waits until the death clip is within a second of its end; removing AIHealth then
			// stops this block from running again, so the kill is recorded once.
			if (GetComponent<Animation>()["AR_Death"].time >= GetComponent<Animation>()["AR_Death"].length - 1.0f
			&& gameObject.GetComponent<AIHealth>() != null)
			{
				Destroy(gameObject.GetComponent<AIHealth>());
				if (!m_IsArmored)
				{
					GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddUnitKill(AITypes.AIT_Spearmen);
				}
				else
				{
					GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddUnitKill(AITypes.AIT_SpearmenArmored);
				}

			}
				
			m_Behaviours.CurrentState = SpearmenStates.SP_Dead;
			m_Behaviours.Dead();
			GetComponent<Animation>().CrossFade ("AR_Death");
		}
		else
		{	
			gameObject.GetComponent<AIHealth>().PlayerMaxHealth = m_Attributes.m_MaxHealth;
			gameObject.GetComponent<AIHealth>().PlayerHealth = m_Behaviours.Health;
			// With the player straight along +z, Atan2 gives 90 and the yaw 90 - m_LookAt is 0,
			// facing +z; with the player along +x, it gives 0 and the yaw is 90, facing +x.
			m_LookAt = Mathf.Atan2(m_PlayerObject.transform.position.z - gameObject.transform.position.z, m_PlayerObject.transform.position.x - gameObject.transform.position.x) * Mathf.Rad2Deg;
			
			// Only the first living frame reaches this branch, since m_LifeTime grows after it.
			if(m_LifeTime == 0.0f)
			{
				m_Traversal.triggerMoveToCover(true);
				m_Behaviours.CurrentState = SpearmenStates.SP_Run;
				SpawnWeapon();
			}
			else
			{
				switch (m_Behaviours.CurrentState)
				{
					case SpearmenStates.SP_Idle:
					{
						gameObject.transform.eulerAngles = new Vector3(gameObject.transform.eulerAngles.x, 90.0f - m_LookAt, gameObject.transform.eulerAngles.z);
						m_Behaviours.StandUp();
						GetComponent<Animation>().CrossFade ("SP_Idle");
						break;
					}
					case SpearmenStates.SP_Crouch:
					{
						m_Behaviours.Crouch();
						if(!m_IsTowerUnit)
						{
							GetComponent<Animation>().CrossFade ("SP_Crouch");
						}
						break;
					}
					case SpearmenStates.SP_GetUp:
					{
						if(!GetComponent<Animation>().IsPlaying("SP_GetUp") && !m_AnimCalled)
						{
							m_AnimCalled = true;
							GetComponent<Animation>().CrossFade("SP_GetUp");
						}
						else if(GetComponent<Animation>()["SP_GetUp"].time >= GetComponent<Animation>()["SP_GetUp"].length - .01f)
						{
							m_Behaviours.GetUp();
							m_AnimCalled = false;
						} 
						break;
					}
					case SpearmenStates.SP_FlinchWhileRun:
					{
						if(!GetComponent<Animation>().IsPlaying("SP_GetHit") && !m_AnimCalled)
						{
							m_AnimCalled = true;
							GetComponent<Animation>().CrossFade ("SP_GetHit");
						}
						else if(GetComponent<Animation>()["SP_GetHit"].time >= GetComponent<Animation>()["SP_GetHit"].length - .01f)
						{
							m_Behaviours.FlinchWhileRun();
							m_AnimCalled = false;
						}
						break;
					}
					case SpearmenStates.SP_Flinch:
					{
						if(!GetComponent<Animation>().IsPlaying("SP_GetHit") && !m_AnimCalled)
						{
							m_AnimCalled = true;
							GetComponent<Animation>().CrossFade ("SP_GetHit");
						}
						else if(GetComponent<Animation>()["SP_GetHit"].time >= GetComponent<Animation>()["SP_GetHit"].length - .01f)
						{
							m_Behaviours.Flinch();
							m_AnimCalled = false;
						}
						break;
					}
					case SpearmenStates.SP_Run:
					{
						m_Behaviours.Run();
						GetComponent<Animation>().CrossFade ("SP_Run");
						break;
					}
					case SpearmenStates.SP_Shoot:
					{
						gameObject.transform.eulerAngles = new Vector3(gameObject.transform.eulerAngles.x, 90.0f - m_LookAt, gameObject.transform.eulerAngles.z);
						if(!GetComponent<Animation>().IsPlaying("SP_Shoot") && !m_AnimCalled)
						{
							m_AnimCalled = true;
							GetComponent<Animation>().CrossFade ("SP_Shoot");
						}
						else if(GetComponent<Animation>()["SP_Shoot"].time >= GetComponent<Animation>()["SP_Shoot"].length - .01f)
						{
							m_Behaviours.Shoot();
							m_Behaviours.TimesAttacked++;
							m_AnimCalled = false;
						}
						break;
					}
					// Any state without a case here resets to idle.
					default:
					{
						m_Behaviours.CurrentState = SpearmenStates.SP_Idle;
						break;
					}
					
				}
				
			}
			m_LifeTime += Time.deltaTime;
		}
	}
	
	public bool isDead()
	{
		if(m_Behaviours.Health <= 0.0f)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	/// <summary>
	/// Nothing clamps Health, so a negative amount raises it.
	/// </summary>
	public void ReduceHealth(float amountToReduceBy)
	{
		m_Behaviours.Health -= amountToReduceBy;
	}
	
	public void SpawnWeapon()
	{
		SpawnArrow();	
	}
	
	/// <summary>
	/// Creates a spear only when none is held, then parents it to the SpearNode bone with zero
	/// local offset and rotation.
	/// </summary>
	void SpawnArrow()
	{
		if(m_CurrentArrow == null)
		{
			m_CurrentArrow = Instantiate(m_ArrowObject, gameObject.transform.position, Quaternion.identity) as GameObject;
			// Each Find goes one level down the rig; if a bone name is missing, the next Find runs
			// on null and throws.
			Transform axeBone = gameObject.transform.Find("Root")
									.Find("Chr_Root_J")
									.Find("Spine_01_J")
									.Find("Spine_02_J")
									.Find("Spine_03_J")
									.Find("R_Clavicle_J")
									.Find("R_Shoulder_J")
									.Find("R_Elbow_J")
									.Find("R_Wrist_J")
									.Find("R_Middle_01_J")
									.Find("SpearNode");

			m_CurrentArrow.transform.parent = axeBone;
			m_CurrentArrow.transform.localPosition = Vector3.zero;
			m_CurrentArrow.transform.localRotation = Quaternion.identity;	
			m_CurrentArrow.tag = "AIWeapon";
		}
	}
	
	public void Shoot()
	{
		ShootArrow();
	}
	
	void ShootArrow()
	{
		// Creates a spear first if none is held, so a shot right after a throw still has one.
		if(m_CurrentArrow == null)
		{
			SpawnArrow();
		}
		m_CurrentArrow.GetComponent<HL_Projectile>().LaunchProjectileToward(m_PlayerObject.transform.Find("Root_J").gameObject);
		// After Destroy, m_CurrentArrow compares equal to null, so the next SpawnArrow or
		// ShootArrow creates a new spear.
		Destroy(m_CurrentArrow);
		m_Behaviours.TimesAttacked++;
	}
	
	public void KillUnit()
	{
		DestroySelf();
	}
	
	void DestroySelf()
	{
		// Frees the traversal point the unit is on so another unit can use it, then removes this
		// unit 2 seconds later.
		m_Traversal.getCurrentTraversalPoint().GetComponent<TraversalTrigger>().IsAvailable = true;
		Destroy(this.gameObject, 2.0f);
	}


    /// <summary>
    /// Swaps the AxeMan mesh to the armored material, marks the unit armored so Update stops hiding
    /// the helmet and records kills under the armored type, then shows the helmet.
    /// </summary>
    public void SetArmorForUnit()
    {
        this.transform.Find("AxeMan").GetComponent<SkinnedMeshRenderer>().material = m_ArmoredMaterial;
        m_IsArmored = true;
        gameObject.GetComponentInChildren<Helmets>().gameObject.SetActive(true);
    }
}
