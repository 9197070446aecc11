/*
 * Applies arrow hits on an axeman's body trigger to the Axemen component on the transform root.
 * Each "Weapon" hit removes a flat 50 health, spawns blood and counts regular-arrow hits on the
 * HUD. The hit that takes health to zero or below plays the root's death sound, pays one economy
 * reward, and destroys this body part and m_OtherCollider.
 */
using UnityEngine;

public class AxemanBodyCollider : MonoBehaviour {

	AxerBehaviours m_Behaviours;
	Axemen m_Root;
	public ParticleEmitter m_BloodSplatter;
    public CapsuleCollider m_OtherCollider;

	void OnTriggerEnter(Collider collision)
	{
		m_Behaviours = gameObject.transform.root.gameObject.GetComponent<Axemen>().m_Behaviours;
		m_Root = gameObject.transform.root.gameObject.GetComponent<Axemen>(); 
		if(collision.gameObject.tag == "Weapon")
		{
			Debug.Log(collision.gameObject.name + " Collided with Axeman's Body");
			// At a fixed 50 per hit, an axeman at 150 health dies on the third hit (150, 100, 50,
			// 0).
			m_Behaviours.Damage += 50.0f;
			m_Behaviours.Health -= 50.0f;
			Instantiate(m_BloodSplatter, collision.gameObject.transform.position, Quaternion.identity);
			if (collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.RegularArrow) {
				GameObject.FindGameObjectWithTag ("HUD").GetComponent<StatTracker> ().AddArrowHit ();
			}

			if(m_Behaviours.Health <= 0)
			{	
				InGameAudioManager.Get().PlayAudioOnGameObject(m_Root.gameObject, m_Root.m_DeathSound, false);

				// m_EconomyVisual on the Axemen is the once-only guard. The reward (125, or 175
				// when armored) and the kill stat by arrow type are recorded only by the hit that
				// creates it.
				if (m_Root.m_EconomyVisual == null) {

					int economyReward = 0;
					if (!m_Root.IsArmored) {
						economyReward = 125;
					} else {
						economyReward = 175;
					}
					m_Root.m_EconomyVisual = Instantiate(Resources.Load("EconomyVisual"), transform.position, Quaternion.identity) as GameObject;
					m_Root.m_EconomyVisual.GetComponent<EconomyVisual>().text = economyReward.ToString ();

				if (collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.ExplosiveArrow) {				
					GameObject.FindGameObjectWithTag ("HUD").GetComponent<StatTracker> ().AddKillWithExplosive ();				
				} else if (collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.SplitArrow) {				
					GameObject.FindGameObjectWithTag ("HUD").GetComponent<StatTracker> ().AddKillWithSplit ();				
				} else if (collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.RapidArrow) {				
					GameObject.FindGameObjectWithTag ("HUD").GetComponent<StatTracker> ().AddKillWithRapid ();				
				}
					
				}

				
				Destroy(gameObject);
				Destroy(m_OtherCollider);
			}
			// Regular and rapid arrows drop their BoxCollider so the same arrow cannot hit again.
			// The Destroy calls above are deferred, so this line still runs.
			if (collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.RegularArrow || collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.RapidArrow)
				Destroy (collision.gameObject.GetComponent<BoxCollider>());
		}
	}
}
