/*
 * Handles weapon hits on the bomber's body. Each hit takes 50 health from the Bomber's shared
 * BomberBehaviours and adds 50 damage, which its state machine acts on next frame. On the killing
 * hit it plays the death sound, spawns the reward popup once, records the kill by arrow type, and
 * removes this collider and the paired one. Regular and rapid arrows lose their BoxCollider after
 * any hit.
 */
using UnityEngine;

public class BomberBodyCollider : MonoBehaviour
{

	private BomberBehaviours m_Behaviours;
	private Bomber m_Root ;

	public ParticleEmitter m_BloodSplatter ;
	public CapsuleCollider m_OtherCollider ;

	void OnTriggerEnter(Collider collision)
	{
		// These are fetched on each trigger because Bomber only creates its behaviours in Start.
		m_Behaviours = transform.root.gameObject.GetComponent<Bomber>().m_Behaviours ; 
		m_Root = transform.root.gameObject.GetComponent<Bomber>() ;
		if(collision.gameObject.tag == "Weapon")
		{
			// A fixed 50 per hit. For example, with 150 health the unit dies on the third hit, and
			// a cover-switch threshold of 100 is reached after two hits.
			m_Behaviours.Damage += 50.0f ;
			m_Behaviours.Health -= 50.0f ;
			Instantiate(m_BloodSplatter,collision.gameObject.transform.position,Quaternion.identity) ;				

			if(collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.RegularArrow)
			{
				GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddArrowHit();
			}

			if(m_Behaviours.Health <= 0)
			{
				// play dying audio
				InGameAudioManager.Get().PlayAudioOnGameObject( m_Root.gameObject, m_Root.m_DeathSound );

				// The popup is made only if none exists yet. So if the head collider has already
				// made one, killing through the body doesn't spawn a second.
				if (m_Root.m_EconomyVisual == null) {
					int loseAmount = 0;

					if(!m_Root.IsArmored)
					{
						loseAmount = 100;
					}
					else
					{
						loseAmount = 100;
					}

					m_Root.m_EconomyVisual = Instantiate(Resources.Load ("EconomyVisual"), transform.position, Quaternion.identity) as GameObject;	
					m_Root.m_EconomyVisual.GetComponent<EconomyVisual>().text = loseAmount.ToString();

					if(collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.ExplosiveArrow)
					{
						GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddKillWithExplosive();
					}
					else if(collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.SplitArrow)
					{
						GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddKillWithSplit();
					}
					else if(collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.RapidArrow)
					{
						GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddKillWithRapid();
					}
				}

				// Both of the bomber's colliders are removed on death, so no more hits are
				// recorded.
				Destroy(gameObject) ;
				Destroy(m_OtherCollider) ;
			}

			if(collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.RegularArrow ||
			   collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.RapidArrow)
			{
				// Removing the box collider from regular and rapid arrows stops that collider from
				// raising more trigger events.
				Destroy(collision.gameObject.GetComponent<BoxCollider>()) ;
			}
		}
	}
}
