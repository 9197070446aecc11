/*
 * Handles weapon hits on the bomber's head as a kill on any hit. It deals damage far larger than
 * any normal health, gives the headshot bonus and plays headshot audio. It spawns the reward popup
 * and kill statistics the same way the body collider does. It then always destroys itself and the
 * paired collider, whether or not the health check passed. OnGUI keeps repeating the AIHealth call
 * after the hit.
 */
using UnityEngine;

public class BomberHeadCollider : MonoBehaviour
{
	private BomberBehaviours m_Behaviours;
	private Bomber m_Root ;
	bool m_Hit = false;

	public ParticleEmitter m_BloodSplatter ;
	public AudioClip m_HeadshotAudio;
	public CapsuleCollider m_OtherCollider ;


	void OnTriggerEnter(Collider collision)
	{
		m_Behaviours = transform.root.gameObject.GetComponent<Bomber>().m_Behaviours ; 
		m_Root = transform.root.gameObject.GetComponent<Bomber>() ;
		if(collision.gameObject.tag == "Weapon")
		{
			Debug.Log(collision.gameObject.name +" Collided with Bomber's Head");

			// 10^12 added to damage and taken from health puts health below zero for any health
			// under that amount, so the death branch below runs.
			m_Behaviours.Damage += 1000000000000.0f ;
			m_Behaviours.Health -= 1000000000000.0f ;
			// SetUltimate is called here because this object is destroyed below; OnGUI also reads
			// this flag to call it for as long as AIHealth still exists.
			m_Hit = true ;
			if(transform.root.gameObject.GetComponent<AIHealth>() != null)
			{
				transform.root.gameObject.GetComponent<AIHealth>().SetUltimate();
			}
			InGameAudioManager.Get().PlayAudioOnGameObject(m_Root.gameObject, m_HeadshotAudio);
			Instantiate(m_BloodSplatter,collision.gameObject.transform.position,Quaternion.identity) ;
			// The headshot bonus is given on every weapon hit to the head, before the death check.
			GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddBonus(BonusType.eBT_Headshot);

			if(collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.RegularArrow)
			{
				GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddArrowHit();
			}

			if(m_Behaviours.Health <= 0)
			{
				// This shares the null check with the body collider, so a unit hit in both places
				// still spawns only one popup, here worth 125.
				if (m_Root.m_EconomyVisual == null) {
					int loseAmount = 0;

					if(!m_Root.IsArmored)
					{
						loseAmount = 125;
					}
					else
					{
						loseAmount = 125;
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
			}
			
			// Unlike the body collider, this runs on every head hit, not only on death.
			Destroy(gameObject) ;
			Destroy(m_OtherCollider) ;

			if(collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.RegularArrow ||
			   collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.RapidArrow)
			{
				Destroy(collision.gameObject.GetComponent<BoxCollider>()) ;
			}
		}
	}

	void OnGUI()
	{
		if(m_Hit == true &&transform.root.gameObject.GetComponent<AIHealth>() != null)
		{
			transform.root.gameObject.GetComponent<AIHealth>().SetUltimate();
		}

	}
}
