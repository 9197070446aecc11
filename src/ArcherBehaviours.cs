/*
 * Decides the archer's state transitions from damage, attack count and timers. The Archer
 * component calls the method for the current state each frame or at a clip's end, then reads
 * CurrentState back. Every assignment to CurrentState records the old value in M_PrevState. Moves
 * to new cover go through the AITraversal passed as AITraversalObject, which must be set before
 * Crouch, Run or FlinchWhileRun runs.
 */
using UnityEngine;
using UnityEngine.AI;

public class ArcherBehaviours : AIBehaviours 
{
	public float m_DamageBeforeCoverSwitch;
	public float m_ArrowsPerTenSeconds;
	public float m_TimeToSpendInCrouch;
	public float m_NumAttacksBeforeCrouch;
	
	//Main Stats
	float m_Health;
	float m_MoveSpeed;
	float m_TimeInCrouch = 0.0f;
	float m_TimeSinceAttack = 0.0f;
	float m_Damage;
	
	int m_NumAttacks = 0;
	
	ArcherStates m_PrevState;
	ArcherStates m_CurrentState;
	
	AITraversal m_Traversal;
	
	public float Health{
		get{ return m_Health;}
		set{ m_Health = value;}
	}
	public float MoveSpeed{
		get{ return m_MoveSpeed;}
		set{ m_MoveSpeed = value;}
	}
	public float Damage{
		get{ return m_Damage;}
		set{ m_Damage = value;}
	}
	public int TimesAttacked{
		get{ return m_NumAttacks;}
		set{ m_NumAttacks = value;}
	}
	
	public ArcherStates M_PrevState{
		get{ return m_PrevState;}
	}
	
	public ArcherStates CurrentState{
		get{ return m_CurrentState;}
		set{ m_PrevState = m_CurrentState; m_CurrentState = value;}
	}
	
	public AITraversal AITraversalObject{
		set{ m_Traversal = value; }
	}
	
	/// <summary>
	/// Checks damage first, then the attack count, then the shot timer. The timer only grows on
	/// frames with no transition, and a shot resets it: with a threshold of 2, a shot comes once
	/// the timer passes 2 seconds.
	/// </summary>
	public override void StandUp()
	{
		if( m_Damage > 0.0f )
		{
			CurrentState = ArcherStates.AS_Flinch;
		}
		else if( m_NumAttacks >= m_NumAttacksBeforeCrouch )
		{
			CurrentState = ArcherStates.AS_Crouch;
			m_NumAttacks = 0;
			m_TimeSinceAttack = 0.0f;
		}
		else if( m_TimeSinceAttack > m_ArrowsPerTenSeconds )
		{
			//Shoot
			CurrentState = ArcherStates.AS_Shoot;
			m_TimeSinceAttack = 0.0f;
		}
		else
		{
			m_TimeSinceAttack += Time.deltaTime;
		}
	}
	
	public override void Crouch()
	{
		m_TimeInCrouch += Time.deltaTime;
		if( m_TimeInCrouch >= m_TimeToSpendInCrouch )
		{
			//Get Out
			m_TimeInCrouch = 0.0f;
			
			// Reaching the damage threshold clears damage and sends the archer to a new point;
			// otherwise it gets up in place.
			if( m_Damage >= m_DamageBeforeCoverSwitch )
			{
				m_Damage = 0.0f;
				m_Traversal.triggerMoveToCover();
				CurrentState = ArcherStates.AS_Run;
			}
			else
			{
				CurrentState = ArcherStates.AS_GetUp;
			}
		}
	}
	
	public override void Run()
	{
		if( m_Traversal.isNavMeshPathComplete() )
		{
			// Random.Range with ints excludes 10, so 6 to 9 (40%) go idle and 0 to 5 (60%) crouch.
			// Full-body cover always crouches.
			int randVal = Random.Range( 0, 10 );
			if( m_Traversal.getCurrentTraversalPoint().GetComponent< TraversalTrigger >().m_IsFullbody )
			{
				CurrentState = ArcherStates.AS_Crouch;
			}
			else if( randVal > 5 )
			{
				CurrentState = ArcherStates.AS_Idle;
			}
			else
			{
				CurrentState = ArcherStates.AS_Crouch;
			}
		}
		else
		{
			// Damage taken mid-run pauses the agent and is cleared; FlinchWhileRun later resumes
			// the agent.
			if( m_Damage > 0.0f )
			{
				m_Traversal.pauseCurrentTraversal();
				CurrentState = ArcherStates.AS_FlinchWhileRun;
				m_Damage = 0.0f;
			}
		}
	}
	
	public override void Shoot()
	{
		CurrentState = ArcherStates.AS_Idle;
	}
	public override void GetUp()
	{
		CurrentState = ArcherStates.AS_Idle;
	}
	public override void FlinchWhileRun()
	{
		m_Traversal.resumeCurrentTraversal();
		CurrentState = ArcherStates.AS_Run;
	}
	public override void Flinch()
	{
		if( m_Damage >= m_DamageBeforeCoverSwitch )
		{
			//Getting in cover if alrready not there
			CurrentState = ArcherStates.AS_Crouch;
		}
		else
		{
			//Resume current action prolly idle
			CurrentState = ArcherStates.AS_Idle;
		}
	}

	public override void Dead (){}
}
