/*
 * Applies arrow hits on an archer's body trigger to the Archer on the transform root, whose
 * m_Behaviours holds the health and damage totals. Each "Weapon" hit subtracts damage, spawns
 * blood and updates the HUD StatTracker. When health reaches zero it spawns one economy reward
 * popup, records the kill by arrow type, and destroys this body part together with
 * m_OtherCollider.
 */
using UnityEngine;

public class ArcherBodyCollider : MonoBehaviour {
	
	ArcherBehaviours m_Behaviours;
	Archer m_Root;
	public ParticleEmitter m_BloodSplatter;
	public AudioClip m_DeathAudio;
	public CapsuleCollider m_OtherCollider;


	void OnTriggerEnter(Collider collision)
	{
		// Both lookups run on every trigger entry, before the tag test, so the root must carry an
		// Archer even for hits that are not weapons.
		m_Behaviours = gameObject.transform.root.gameObject.GetComponent<Archer>().m_Behaviours;
		m_Root = gameObject.transform.root.gameObject.GetComponent<Archer>(); 
		if(collision.gameObject.tag == "Weapon")
		{
			Debug.LogWarning(collision.gameObject.name + " Collided with Archer's Body:" + gameObject.name);
			// A normal body hit costs 50, and 500 while KCDNController.IsLastShot is set. For
			// example, an archer at 100 health survives one normal hit (100 to 50) but not a
			// last-shot hit (100 to -400).
			float f_DamageAmount = 50;
			if(KCDNController.IsLastShot) {
				f_DamageAmount = 500;
			}
			m_Behaviours.Damage += f_DamageAmount;
			m_Behaviours.Health -= f_DamageAmount;
			Instantiate(m_BloodSplatter, collision.gameObject.transform.position, Quaternion.identity);

			if (collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.RegularArrow) {
				GameObject.FindGameObjectWithTag ("HUD").GetComponent<StatTracker> ().AddArrowHit ();
			}
				
			if(m_Behaviours.Health <= 0)
			{	
				// EconomyVisualObject doubles as a once-only guard: the first killing hit creates
				// it, so later hits on an already dead archer add no second reward or kill stat.
				// The reward is 50, or 75 when armored.
				if (m_Root.EconomyVisualObject == null) {

					int economyReward=0;
					if (!m_Root.IsArmored) {
						economyReward = 50;
					} else {
						economyReward = 75;
					}
					m_Root.EconomyVisualObject = Instantiate(Resources.Load("EconomyVisual"), transform.position, Quaternion.identity) as GameObject;
					m_Root.EconomyVisualObject.GetComponent<EconomyVisual>().text = economyReward.ToString ();

					InGameAudioManager.Get().PlayAudioOnGameObject(m_Root.gameObject, m_DeathAudio, false);		

				if (collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.ExplosiveArrow) {				
					GameObject.FindGameObjectWithTag ("HUD").GetComponent<StatTracker> ().AddKillWithExplosive ();				
				} else if (collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.SplitArrow) {				
					GameObject.FindGameObjectWithTag ("HUD").GetComponent<StatTracker> ().AddKillWithSplit ();				
				} else if (collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.RapidArrow) {				
					GameObject.FindGameObjectWithTag ("HUD").GetComponent<StatTracker> ().AddKillWithRapid ();				
				}
				
				}
						
				// Destroy is deferred to the end of the frame, so the arrow-collider removal below
				// still runs on this call.
				Destroy(gameObject);
				Destroy(m_OtherCollider);
			}


			// Regular and rapid arrows lose their BoxCollider so they raise no further triggers;
			// explosive and split arrows keep theirs.
			if (collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.RegularArrow || collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.RapidArrow) {
				Destroy (collision.gameObject.GetComponent<BoxCollider> ());				
			}
		}
	}
}
