/*
 * Turns a weapon hit on a spearman's head into an instant kill, unless the collider sits on a
 * Helmets object. It drains the root Spearmen's health, calls SetUltimate on the root's AIHealth,
 * plays the headshot sound, spawns blood, and reports a headshot bonus, regular-arrow hits and the
 * killing arrow type to the HUD StatTracker. The m_EconomyVisual check it shares with the body
 * collider keeps one score visual per unit.
 */
using UnityEngine;

public class SpearmanHeadCollider : MonoBehaviour 
{
	SpearerBehaviours m_Behaviours;
	Spearmen m_Root;
	
	private bool m_Hit; //If the unit was hit by a headshot
    public ParticleEmitter m_BloodSplatter;
	public CapsuleCollider m_OtherCollider;
    public AudioClip m_HeadshotAudio;

	void OnTriggerEnter(Collider collision) 
	{
		// A collider on a helmet object does nothing on contact.
		if(gameObject.GetComponent<Helmets>() == null) //If the collider isn't on the unit's helmet
		{
			m_Behaviours = gameObject.transform.root.gameObject.GetComponent<Spearmen>().m_Behaviours;
			m_Root = gameObject.transform.root.gameObject.GetComponent<Spearmen>();
			if(collision.gameObject.tag == "Weapon")
			{
				Debug.Log(collision.gameObject.name + " Collided with Spearman's Head");
				// Subtracting this amount takes Health to zero or below for any health smaller
				// than it, which makes the check below treat the hit as a kill.
				m_Behaviours.Damage += 100000000000.0f;
				m_Behaviours.Health -= 100000000000.0f;

				m_Hit = true;
				if (gameObject.transform.root.gameObject.GetComponent<AIHealth>() != null)
				{
					gameObject.transform.root.gameObject.GetComponent<AIHealth>().SetUltimate();
				}

                InGameAudioManager.Get().PlayAudioOnGameObject(m_Root.gameObject, m_HeadshotAudio, false);

                Instantiate(m_BloodSplatter, collision.gameObject.transform.position, Quaternion.identity);

				GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddBonus(BonusType.eBT_Headshot);

				if(collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.RegularArrow)
				{
					GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddArrowHit();
				}
				// No death sound is played here; the headshot clip is the only audio from this
				// collider.
				if(m_Behaviours.Health <= 0.0f && m_Root.m_EconomyVisual == null)
				{
					int ItemScore = 0;
					if (!m_Root.IsArmored)
					{
						ItemScore = 100;
					}
					else
					{
						ItemScore = 100;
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

				// Unlike the body collider, this object and its paired collider are removed on
				// every weapon hit, not only lethal ones, so a head takes one hit.
				Destroy(gameObject);
				Destroy(m_OtherCollider);
				if(collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.RegularArrow
				|| collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.RapidArrow)
				{
					Destroy(collision.gameObject.GetComponent<BoxCollider>());
				}
			}
		}
	}

    /// <summary>
    /// After a hit, SetUltimate is called again on each GUI pass for as long as this object exists.
    /// </summary>
    void OnGUI()
    {
        if (m_Hit && gameObject.transform.root.gameObject.GetComponent<AIHealth>() != null)
        {
            gameObject.transform.root.gameObject.GetComponent<AIHealth>().SetUltimate();
        }
	}
}
