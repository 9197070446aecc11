/*
 * Holds the axe unit's state machine, its health, damage and attack counters. A per-frame driver
 * sets Damage, Health and TimesAttacked, then calls the method that matches CurrentState and reads
 * back the new state. Run, FlinchWhileRun and Flinch pause, resume or redirect the AITraversal, so
 * AITraversalObject must be set before any of them runs. GetUp, Crouch and Dead change nothing.
 */
using UnityEngine;
using System.Timers;

public class AxerBehaviours : AIBehaviours
{
	public float m_DamageBeforeCoverSwitch ;
	public float m_ArrowsPerTenSeconds ;
	public float m_TimeToSpendInCrouch ;
	public float m_NumAttacksBeforeCrouch ;
	
	private float m_Health ;
	private float m_MoveSpeed ;
	private float m_TimeInCrouch ;
	private float m_TimeInAttackIdle ;

	private float m_Damage ;
	private int m_NumAttacks ;

	private AxemenStates m_CurrentState ;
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

	public AxemenStates CurrentState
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
			m_CurrentState = AxemenStates.AX_Flinch;
		}
		else
		{
			// The check is strictly greater than 1, so a count of 0 or 1 still leads to Shoot.
			// From 2 upward the unit waits here, adding this frame's deltaTime each call. Once the
			// wait passes m_ArrowsPerTenSeconds, the count resets to 0 and the next call picks
			// Shoot. For example, with 3, a count of 2 waits just over 3 seconds.
			if(m_NumAttacks > 1)
			{
				if(m_TimeInAttackIdle > m_ArrowsPerTenSeconds)
				{
					m_NumAttacks = 0;
					m_TimeInAttackIdle = 0.0f;
				}
				else 
				{
					// The state stays unchanged while this timer runs, so StandUp keeps being
					// called until the wait ends.
					m_TimeInAttackIdle += Time.deltaTime;
				}
			}
			else
			{
				m_CurrentState = AxemenStates.AX_Shoot;
			}
		}
	}
	
	public override void FlinchWhileRun()
	{
		m_Traversal.resumeCurrentTraversal() ;
		m_CurrentState = AxemenStates.AX_Run ;
	}
	public override void Flinch()
	{
		// Damage is cleared only when it reaches the threshold. Below it, the unit goes back to
		// Idle still holding its damage, and StandUp will send it straight back here. So hits
		// build up until they reach the cover-switch value.
		if(m_Damage >= m_DamageBeforeCoverSwitch )
		{
			m_Damage = 0 ;
			m_Traversal.triggerMoveToCover(false);
			m_CurrentState = AxemenStates.AX_Run;
		}
		else
		{
			m_CurrentState = AxemenStates.AX_Idle ;
		}
	}
	
	public override void Run()
	{
		// Damage is cleared after switching states, so one hit causes exactly one flinch. The
		// paused traversal is resumed by FlinchWhileRun.
		if(m_Damage > 0)
		{
			m_Traversal.pauseCurrentTraversal();
			m_CurrentState = AxemenStates.AX_FlinchWhileRun;
			m_Damage = 0;
		}
		else if (m_Traversal.isNavMeshPathComplete())
		{
			m_CurrentState = AxemenStates.AX_Idle;
		}
	}
	
	public override void Shoot()
	{
		m_CurrentState = AxemenStates.AX_Idle;
	}
	
	public override void GetUp()
	{
	}
	
	public override void Crouch()
	{
	}
	
	public override void Dead()
	{
	}
}
