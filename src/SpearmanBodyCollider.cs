/*
 * Handles a weapon entering a spearman's body trigger: it takes 50 health from the root Spearmen's
 * behaviours, spawns blood at the weapon and reports to the StatTracker on the HUD-tagged object.
 * A lethal hit plays the death sound, spawns one economy visual showing 75 and credits the killing
 * arrow type, then destroys this object and its paired collider.
 */
using UnityEngine;


public class SpearmanBodyCollider : MonoBehaviour 
{
	SpearerBehaviours m_Behaviours;
	Spearmen m_Root;
    public ParticleEmitter m_BloodSplatter;
	
	public CapsuleCollider m_OtherCollider;
	
	void OnTriggerEnter(Collider collision) {
		// Both are read from the hierarchy root on every trigger, so the root object has to carry
		// a Spearmen component.
		m_Behaviours = gameObject.transform.root.gameObject.GetComponent<Spearmen>().m_Behaviours;
		m_Root = gameObject.transform.root.gameObject.GetComponent<Spearmen>();
		// The spearman's own spear is tagged AIWeapon, so it never matches this check.
		if(collision.gameObject.tag == "Weapon")
		{
			Debug.Log(collision.gameObject.name + " Collided with Spearman's Body");
			m_Behaviours.Damage += 50.0f;
			m_Behaviours.Health -= 50.0f;

            Instantiate(m_BloodSplatter, collision.gameObject.transform.position, Quaternion.identity);
			
			
			// The weapon is expected to carry an HL_Arrow; only regular arrows add to the hit
			// count.
			if(collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.RegularArrow)
			{
				GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddArrowHit();
			}
			

			if(m_Behaviours.Health <= 0.0f)
			{
				InGameAudioManager.Get().PlayAudioOnGameObject(m_Root.gameObject, m_Root.m_DeathSound, false);

				// The first lethal hit sets m_EconomyVisual, so later lethal hits from either
				// collider skip the score visual and kill credit.
				if (m_Root.m_EconomyVisual == null)
				{
					int ItemScore = 0;
					if (!m_Root.IsArmored)
					{
						ItemScore = 75;
					}
					else
					{
						ItemScore = 75;
					}
						
					m_Root.m_EconomyVisual = Instantiate(Resources.Load("EconomyVisual"), this.transform.position, Quaternion.identity) as GameObject;
					
					m_Root.m_EconomyVisual.GetComponent<EconomyVisual>().text = ItemScore.ToString();
					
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
				
				Destroy(gameObject);
				Destroy(m_OtherCollider);
			}
			
			// Removing the BoxCollider stops a regular or rapid arrow from triggering again; other
			// arrow types keep theirs.
			if(collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.RegularArrow
			|| collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.RapidArrow)
			{
				Destroy(collision.gameObject.GetComponent<BoxCollider>());
			}
		}
	}
}
