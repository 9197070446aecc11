/*
 * Runs the spear unit's state machine in the same way BomberBehaviours does, but with
 * SpearmenStates values. After one attack StandUp crouches. Crouch times out into GetUp, and GetUp
 * and Shoot both go back to Idle. Damage turns Idle into Flinch or Run into FlinchWhileRun. Flinch
 * sends the unit to new cover once the built-up damage reaches m_DamageBeforeCoverSwitch.
 * AITraversalObject must be set before Run, Flinch or FlinchWhileRun are called.
 */
using UnityEngine;
using System.Timers;

public class SpearerBehaviours : AIBehaviours
{
	public float m_DamageBeforeCoverSwitch ;
	public float m_ArrowsPerTenSeconds ;
	public float m_TimeToSpendInCrouch ;
	public float m_NumAttacksBeforeCrouch ;
	private float m_Health ;
	private float m_MoveSpeed ;
	private float m_TimeInCrouch ;

	private float m_Damage ;
	private int m_NumAttacks ;

	private SpearmenStates m_CurrentState ;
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

	public SpearmenStates CurrentState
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
			m_CurrentState = SpearmenStates.SP_Flinch;
		}
		else
		{
			// A single counted attack is enough to reset the counter and crouch, so the unit
			// alternates one throw with one crouch.
			if(m_NumAttacks >= 1)
			{
				m_NumAttacks = 0;
				m_CurrentState = SpearmenStates.SP_Crouch;
			}
			else
			{
				m_CurrentState = SpearmenStates.SP_Shoot;
			}
		}
	}
	
	public override void FlinchWhileRun()
	{
		m_Traversal.resumeCurrentTraversal() ;
		m_CurrentState = SpearmenStates.SP_Run ;
	}
	public override void Flinch()
	{
		// If damage is below the threshold it is kept, so the next StandUp returns here. Hits add
		// up until a cover switch clears them.
		if(m_Damage >= m_DamageBeforeCoverSwitch )
		{
			m_Damage = 0 ;
			m_Traversal.triggerMoveToCover(false);
			m_CurrentState = SpearmenStates.SP_Run;
		}
		else
		{
			m_CurrentState = SpearmenStates.SP_Idle ;
		}
	}
	
	public override void Run()
	{
		if(m_Damage > 0)
		{
			// The paused traversal is resumed by FlinchWhileRun. Damage is cleared, so the hit
			// doesn't count toward a cover switch.
			m_Traversal.pauseCurrentTraversal();
			m_CurrentState = SpearmenStates.SP_FlinchWhileRun;
			m_Damage = 0;
		}
		else if (m_Traversal.isNavMeshPathComplete())
		{
			m_CurrentState = SpearmenStates.SP_Idle;
		}
	}
	
	public override void Shoot()
	{
		m_CurrentState = SpearmenStates.SP_Idle;
	}
	
	public override void GetUp()
	{
		m_CurrentState = SpearmenStates.SP_Idle;
	}
	
	public override void Crouch()
	{
		// The strict greater-than means a crouch lasts at least one frame longer than
		// m_TimeToSpendInCrouch. Even 0 needs two calls.
		if(m_TimeInCrouch > m_TimeToSpendInCrouch)
		{
			m_CurrentState = SpearmenStates.SP_GetUp;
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
