/*
 * Holds the bomber's state machine and the counters that decide its next state, from a Bomber
 * component that calls one method per frame. StandUp alternates attacking and hiding: Idle goes to
 * Shoot, Shoot returns to Idle and counts the attack, then Idle goes to Crouch. Crouch waits out
 * its timer and goes to GetUp, and GetUp returns to Idle. Any damage turns Idle into Flinch, or
 * Run into FlinchWhileRun, and the traversal is paused or sent to cover as needed.
 */
using UnityEngine;
using System.Timers;

public class BomberBehaviours : AIBehaviours
{
	public float m_DamageBeforeCoverSwitch ;
	public float m_ArrowsPerTenSeconds ;
	public float m_TimeToSpendInCrouch ;
	public float m_NumAttacksBeforeCrouch ;
	private float m_Health ;
	private float m_MoveSpeed ;
	/// <summary>
	/// This time builds up only while Crouch is being called. It resets when the crouch ends.
	/// </summary>
	private float m_TimeInCrouch ;

	private float m_Damage ;
	private int m_NumAttacks ;

	private BomberStates m_CurrentState ;
	private AITraversal m_Traversal;
	
	public float Health
	{
		get
		{
			return m_Health;
		}
		set
		{
			m_Health = value ;
		}
	}
	
	public float MoveSpeed
	{
		get
		{
			return m_MoveSpeed ;
		}
		set
		{
			m_MoveSpeed = value ;
		}
	}

	public float Damage
	{
		get
		{
			return m_Damage ;
		}
		set
		{
			m_Damage = value ;
		}
	}

	public int TimesAttacked
	{
		get
		{
			return m_NumAttacks ;
		}
		set
		{
			m_NumAttacks = value ;
		}
	}

	public BomberStates CurrentState
	{
		get
		{
			return m_CurrentState ;
		}
		set
		{
			m_CurrentState = value ;
		}
	}

	public AITraversal AITraversalObject
	{
		set
		{
			m_Traversal = value ;
		}
	}
	
	public override void StandUp()
	{
		if(m_Damage > 0)
		{
			m_CurrentState = BomberStates.BM_Flinch;
		}
		else
		{
			// Even one counted attack sends the unit into a crouch, and the counter resets so the
			// next Idle shoots again.
			if(m_NumAttacks >= 1)
			{
				m_NumAttacks = 0;
				m_CurrentState = BomberStates.BM_Crouch;
			}
			else
			{
				m_CurrentState = BomberStates.BM_Shoot;
			}
		}
	}
	
	public override void FlinchWhileRun()
	{
		m_Traversal.resumeCurrentTraversal() ;
		m_CurrentState = BomberStates.BM_Run ;
	}
	public override void Flinch()
	{
		// Damage keeps adding up over flinches until it reaches m_DamageBeforeCoverSwitch. Then it
		// is cleared and the unit runs to a new cover point. Below that value it returns to Idle
		// with the damage still held, and StandUp sends it straight back to Flinch.
		if(m_Damage >= m_DamageBeforeCoverSwitch )
		{
			m_Damage = 0 ;
			m_Traversal.triggerMoveToCover(false);
			m_CurrentState = BomberStates.BM_Run;
		}
		else
		{
			m_CurrentState = BomberStates.BM_Idle ;
		}
	}
	
	public override void Run()
	{
		// Clearing damage here means a hit taken while running causes only one FlinchWhileRun.
		// Because the hit doesn't carry into Flinch's cover-switch total, it never triggers a
		// switch.
		if(m_Damage > 0)
		{
			m_Traversal.pauseCurrentTraversal();
			m_CurrentState = BomberStates.BM_FlinchWhileRun;
			m_Damage = 0;
		}
		else if (m_Traversal.isNavMeshPathComplete())
		{
			m_CurrentState = BomberStates.BM_Idle;
		}
	}
	
	public override void Shoot()
	{
		m_CurrentState = BomberStates.BM_Idle;
	}
	
	public override void GetUp()
	{
		m_CurrentState = BomberStates.BM_Idle;
	}
	
	public override void Crouch()
	{
		// Each call adds this frame's deltaTime until the total passes m_TimeToSpendInCrouch. For
		// example, 2 seconds at 60 frames per second takes about 121 calls. A tower unit's 0 still
		// needs two calls, since the first one only adds time.
		if(m_TimeInCrouch > m_TimeToSpendInCrouch)
		{
			m_CurrentState = BomberStates.BM_GetUp;
			m_TimeInCrouch = 0.0f;
		}
		else
		{
			m_TimeInCrouch +=  Time.deltaTime ;
		}
		
	}
	
	public override void Dead()
	{

	}
	
}
