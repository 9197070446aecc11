/*
 * Drives one axe-throwing enemy. Start copies AIAttributes into a fresh AxerBehaviours, sets the
 * AITraversal bounds from the "AxemenDistance" DistanceTool, and parents an axe to each hand node.
 * Update, skipped while the game is paused, reads the state held in m_Behaviours, plays the
 * matching animation, and calls back into the behaviours object when a flinch or throw clip ends.
 * The head and body collider scripts lower m_Behaviours.Health and set m_EconomyVisual; once
 * Health is zero or below, Update plays the death clip, removes AIHealth and counts the kill.
 */
using UnityEngine;

public class Axemen : MonoBehaviour {

	public	Material m_NonArmoredMaterial;
	public	Material m_ArmoredMaterial;
	public Texture m_HealthBarFrame;
	public Texture m_HealthBarFill;
	public GameObject m_ArrowObject;
	private GameObject m_CurrentAxe_L;
	private GameObject m_CurrentAxe_R;
	/// <summary>
	/// Seconds alive; this is exactly zero only on the first live Update, which starts the run to
	/// cover.
	/// </summary>
	private float m_LifeTime;
	/// <summary>
	/// Heading to the player in degrees, measured from the world +x axis in the x-z plane.
	/// </summary>
	private float m_LookAt;
	public AIAttributes m_Attributes;
	public AxerBehaviours m_Behaviours;
	private AITraversal m_Traversal;
	private AIUnitProperties m_UnitProperties;
	private bool m_IsTowerUnit;
	private GameObject m_PlayerObject;	
	private GameObject m_Axe_L_Node;
	private GameObject m_Axe_R_Node;
	/// <summary>
	/// True while a one-shot clip (hit, run hit or throw) has been started and not yet reported as
	/// finished.
	/// </summary>
	private bool m_AnimCalled;	
	private GameObject m_DistanceObject;
	public AudioClip m_DeathSound;
	/// <summary>
	/// Set only by SetArmorForUnit; it selects the armored rewards in the collider scripts and the
	/// armored kill type here.
	/// </summary>
	bool m_IsArmored = false;
	/// <summary>
	/// Reward popup spawned by the head or body collider; a non-null value means this unit's reward
	/// is already paid.
	/// </summary>
	public GameObject m_EconomyVisual;

	public AIUnitProperties UnitProperties {
		get 
		{
			return m_UnitProperties;
		}
		set {
			m_UnitProperties = value;
		}
	}

	/// <summary>
	/// Read only in Start, so it must be set before Start runs; a tower unit gets zero crouch time.
	/// </summary>
	public bool SetTowerUnit {
		get
		{
			return m_IsTowerUnit;
		}
		set {
			m_IsTowerUnit = value;
		}
	}

	public bool IsArmored {
		get {
			return m_IsArmored;
		}
	}

	// Use this for initialization
	void Start () 
	{	
		m_Behaviours = new AxerBehaviours();
		m_Traversal = gameObject.GetComponent<AITraversal>();
		m_Traversal.MoveSpeed = m_Attributes.m_MoveSpeed;
		m_Behaviours.AITraversalObject = m_Traversal;
		m_Behaviours.CurrentState = AxemenStates.AX_Idle;
		m_Behaviours.Health = m_Attributes.m_MaxHealth;
		m_Behaviours.MoveSpeed = m_Attributes.m_MoveSpeed;
		m_Behaviours.m_DamageBeforeCoverSwitch = m_Attributes.m_DamageBeforeCoverSwitch;
		m_Behaviours.m_ArrowsPerTenSeconds = m_Attributes.m_TimeBetweenArrows;
		m_Behaviours.m_TimeToSpendInCrouch = m_Attributes.m_TimeToSpendInCrouch;
		m_Behaviours.m_NumAttacksBeforeCrouch = m_Attributes.m_NumAttacksBeforeCrouch;
		if(m_IsTowerUnit)
			{m_Behaviours.m_TimeToSpendInCrouch = 0.0f;}
		m_PlayerObject = GameObject.FindGameObjectWithTag("Player");
		// Hand nodes are looked up by a fixed path in the rig hierarchy; if any name in the chain
		// is missing, the next Find call throws a NullReferenceException.
		m_Axe_L_Node = gameObject.transform.Find("AI_AxeMan_Rig").Find("Main_Ctrl").Find("Transform").Find("Cntrls_Grp").Find("L_Thumb_01_Ctrl_Grp").Find("AxeL_Node").gameObject;
		m_Axe_R_Node = gameObject.transform.Find("AI_AxeMan_Rig").Find("Main_Ctrl").Find("Transform").Find("Cntrls_Grp").Find("R_Thumb_01_Ctrl_Grp").Find("AxeR_Node").gameObject;
		m_DistanceObject = GameObject.FindGameObjectWithTag("AxemenDistance");
		m_Traversal.MinVector = m_DistanceObject.GetComponent<DistanceTool>().startPoint;
		m_Traversal.MaxVector = m_DistanceObject.GetComponent<DistanceTool>().endPoint;
		m_LifeTime = 0.0f;
		m_LookAt = 0.0f;
		m_AnimCalled = false;
		SpawnWeaponL();
		SpawnWeaponR();
		// Both spawns above increment TimesAttacked, so it is reset here to start the count at
		// zero.
		m_Behaviours.TimesAttacked = 0;
		


	}
	
	// Update is called once per frame
	void Update () 
	{
		if (GameStateManager.GetInstance().IsGamePaused())		
			return;	

		// While armored, an active Helmets child is hidden. GetComponentInChildren skips inactive
		// objects by default, so this stops finding the helmet once it is hidden.
		if (m_IsArmored && gameObject.GetComponentInChildren<Helmets>() != null) {
			gameObject.GetComponentInChildren<Helmets>().gameObject.SetActive(false);
		}
		if(isDead())
		{			
			// The kill is counted from 1 s before the end of the death clip. Removing AIHealth
			// makes the null check fail on later frames, so each unit is counted once.
			if(GetComponent<Animation>()["AR_Death"].time >= GetComponent<Animation>()["AR_Death"].length - 1.0f)
			{
				if(gameObject.GetComponent<AIHealth>() != null)
				{							
					Destroy(gameObject.GetComponent<AIHealth>());
					if(!m_IsArmored)
						GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddUnitKill(AITypes.AIT_Axemen);
					else
						GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddUnitKill(AITypes.AIT_AxemenArmored);
				}
			}
			// These three steps run on every dead frame, keeping the unit in the death state.
			m_Behaviours.CurrentState = AxemenStates.AX_Dead;
			m_Behaviours.Dead();			
			GetComponent<Animation>().CrossFade("AR_Death");
		}
		else
		{				
			
			// Health is mirrored into AIHealth on every live frame.
			gameObject.GetComponent<AIHealth>().PlayerMaxHealth = m_Attributes.m_MaxHealth;
			gameObject.GetComponent<AIHealth>().PlayerHealth = m_Behaviours.Health;
			// With the player straight ahead on +z, atan2(1, 0) gives 90, so the yaw set below is
			// 90 - 90 = 0, facing +z. With the player on +x, it gives 0 and a yaw of 90, facing
			// +x.
			m_LookAt = (Mathf.Atan2(m_PlayerObject.transform.position.z - gameObject.transform.position.z, m_PlayerObject.transform.position.x - gameObject.transform.position.x)) * Mathf.Rad2Deg;

			if(m_LifeTime == 0.0f)
			{						
				m_Traversal.triggerMoveToCover(true);
				m_Behaviours.CurrentState = AxemenStates.AX_Run;
			}
			else
			{
				switch(m_Behaviours.CurrentState)
				{
				
				case AxemenStates.AX_Idle:
					gameObject.transform.eulerAngles = new Vector3(gameObject.transform.eulerAngles.x,90.0f - m_LookAt, gameObject.transform.eulerAngles.z);
					m_Behaviours.StandUp();
					GetComponent<Animation>().CrossFade("AX_Idle",0.5f);
					break;
				
				case AxemenStates.AX_FlinchWhileRun:					
					// One-shot pattern: the first frame starts the clip and sets m_AnimCalled.
					// When clip time comes within 0.01 s of its length, the behaviour callback
					// runs and the flag is cleared for the next clip. Flinch and throw work the
					// same way.
					if (!GetComponent<Animation>().IsPlaying("AX_RunGetHit") && m_AnimCalled==false) {						
						m_AnimCalled = true;						
						GetComponent<Animation>().CrossFade ("AX_RunGetHit", 0.5f);						
					}
					else if (GetComponent<Animation>()["AX_RunGetHit"].time >= (GetComponent<Animation>()["AX_RunGetHit"].length - 0.01f)) {						
						m_Behaviours.FlinchWhileRun ();	
						m_AnimCalled = false;
					}
					break;

				case AxemenStates.AX_Flinch:					
					if (!GetComponent<Animation>().IsPlaying("AX_GetHit") && m_AnimCalled==false) {						
						m_AnimCalled = true;						
						GetComponent<Animation>().CrossFade ("AX_GetHit", 0.5f);						
					}
					else if (GetComponent<Animation>()["AX_GetHit"].time >= (GetComponent<Animation>()["AX_GetHit"].length - 0.01f)) {
						m_Behaviours.Flinch ();
						m_AnimCalled = false;
					}
					break;

				case AxemenStates.AX_Run:
					// Run is called every frame in this state, with the run clip crossfaded
					// continuously.
					m_Behaviours.Run();
					GetComponent<Animation>().CrossFade("AX_Run", 0.5f);
					break;
				case AxemenStates.AX_Shoot:
					gameObject.transform.eulerAngles = new Vector3(gameObject.transform.eulerAngles.x,90.0f - m_LookAt, gameObject.transform.eulerAngles.z);
					if(!GetComponent<Animation>().IsPlaying("AX_Throw") && m_AnimCalled==false)
						{
							m_AnimCalled = true;
							GetComponent<Animation>().CrossFade("AX_Throw", 0.5f);
						}
					else if(GetComponent<Animation>()["AX_Throw"].time >= (GetComponent<Animation>()["AX_Throw"].length - 0.01f))
					{
						m_Behaviours.Shoot();
						m_AnimCalled = false;
					}
					break;
				default:
					// Any state without a case here falls back to Idle.
					m_Behaviours.CurrentState = AxemenStates.AX_Idle;
					break;
				}
			}
			m_LifeTime += Time.deltaTime;
		}
	}
	
	public bool isDead()
	{
		// Exactly zero health counts as dead.
		if(m_Behaviours.Health <= 0)
		{
			return true;
		}
		return false;
	}
	
	public void ReduceHealth(float amountToReduceBy)
	{
		m_Behaviours.Health -= amountToReduceBy;
	}
	
	public void SpawnWeaponL()
	{		
		SpawnAxeL();			
	}

	private void SpawnAxeL()
	{
		// The axe is created at the unit's position, then snapped to the hand node's origin once
		// it is parented.
		m_CurrentAxe_L = Instantiate(m_ArrowObject, transform.position, Quaternion.identity) as GameObject;
		//Enables the axe to translate from locator to axeman
		m_Axe_L_Node.transform.localPosition = new Vector3(5.115994f,7.066289f,5.806054f);
		m_Axe_L_Node.transform.localRotation = Quaternion.Euler(350.0945f,336.9462f,297.6884f);

		m_CurrentAxe_L.transform.parent = m_Axe_L_Node.transform;
		m_CurrentAxe_L.transform.localPosition = Vector3.zero;
		m_CurrentAxe_L.transform.localRotation = Quaternion.identity;		
		// "AIWeapon" differs from the "Weapon" tag that the head and body colliders test, so these
		// axes trigger none of that damage code.
		m_CurrentAxe_L.tag = "AIWeapon";
		// Each spawn counts as one attack in TimesAttacked.
		m_Behaviours.TimesAttacked++;
	}

	public void SpawnWeaponR()
	{
		SpawnAxeR ();
	}
	
	private void SpawnAxeR()
	{		
		m_CurrentAxe_R = Instantiate(m_ArrowObject, transform.position, Quaternion.identity) as GameObject;		
		//Enables the axe to translate from locator to axeman

		m_Axe_R_Node.transform.localPosition = new Vector3(7.768373f,-6.091944f,-13.94185f) ;
		m_Axe_R_Node.transform.localRotation = Quaternion.Euler(313.0492f,103.0759f,209.2392f);

		m_CurrentAxe_R.transform.parent = m_Axe_R_Node.transform;
		m_CurrentAxe_R.transform.localPosition = Vector3.zero;
		m_CurrentAxe_R.transform.localRotation = Quaternion.identity;		
		m_CurrentAxe_R.tag = "AIWeapon";		
		m_Behaviours.TimesAttacked++;
	}
	public void ShootL()
	{
		ShootAxeL();
	}

	private void ShootAxeL()
	{								
		// DetachChildren releases everything parented to the node into world space, then the axe
		// spins and is told to fly. This relies on a spawn having parented a fresh axe, because
		// m_CurrentAxe_L keeps referring to the last one thrown.
		m_Axe_L_Node.transform.DetachChildren();	
		m_CurrentAxe_L.GetComponent<Animation> ().Play ("Axe_Rotate");
		m_CurrentAxe_L.SendMessage ("SetState", HL_Arrow.ArrowState.FlyFromAI);		
	}
	public void ShootR()
	{
		ShootAxeR ();
	}
	
	private void ShootAxeR()
	{		
		// Right-hand counterpart of ShootAxeL, with the same spawn-first requirement.
		m_Axe_R_Node.transform.DetachChildren();	
		m_CurrentAxe_R.GetComponent<Animation> ().Play ("Axe_Rotate");
		m_CurrentAxe_R.SendMessage ("SetState", HL_Arrow.ArrowState.FlyFromAI);		
	}
	public void KillUnit()
	{
		DestroySelf ();
	}
	private void DestroySelf()
	{
		// Frees the traversal point this unit occupied so another unit can claim it, then removes
		// the unit after 2 s.
		m_Traversal.getCurrentTraversalPoint().GetComponent<TraversalTrigger>().IsAvailable=true;
		Destroy(gameObject,2.0f);
	}

	public void SetArmorForUnit ()
	{
		// Swaps the mesh to the armored material on the "AxeMan" child and shows its helmet.
		// Update hides that helmet again on its next unpaused frame while armored.
		transform.Find("AxeMan").GetComponent<SkinnedMeshRenderer>().material = m_ArmoredMaterial;
		m_IsArmored = true;
		gameObject.GetComponentInChildren<Helmets>().gameObject.SetActive(true);
	}
}
