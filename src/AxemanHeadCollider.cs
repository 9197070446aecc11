/*
 * Makes any "Weapon" hit on an axeman's head trigger lethal. It forces the root Axemen's health
 * far below zero, plays the headshot sound and records a headshot bonus. While no economy visual
 * exists yet, it also pays the reward and records the kill by arrow type. It then calls
 * SetUltimate on the root's AIHealth, destroys this head part and m_OtherCollider, and sets m_Hit
 * so OnGUI keeps repeating SetUltimate; no helmet check is made.
 */
using UnityEngine;

public class AxemanHeadCollider : MonoBehaviour {
	
	AxerBehaviours m_Behaviours;
	Axemen m_Root;
	public ParticleEmitter m_BloodSplatter;
	public AudioClip m_HeadshotAudio;
	bool m_Hit;
    public CapsuleCollider m_OtherCollider;

	void OnTriggerEnter(Collider collision)
	{
		m_Behaviours = gameObject.transform.root.gameObject.GetComponent<Axemen>().m_Behaviours;
		m_Root = gameObject.transform.root.gameObject.GetComponent<Axemen>(); 
		if(collision.gameObject.tag == "Weapon")
		{
			Debug.Log(collision.gameObject.name + " Collided with Axeman's Head");
			// 1e+12 makes the health check below pass for any health under that amount.
			m_Behaviours.Damage += 1e+12f;
			m_Behaviours.Health -= 1e+12f;
			m_Hit = true;
			InGameAudioManager.Get().PlayAudioOnGameObject(m_Root.gameObject, m_HeadshotAudio, false);
			Instantiate(m_BloodSplatter, collision.gameObject.transform.position, Quaternion.identity);
			GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddBonus(BonusType.eBT_Headshot);
			if (collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.RegularArrow) {
				GameObject.FindGameObjectWithTag ("HUD").GetComponent<StatTracker> ().AddArrowHit ();
			}

		if(m_Behaviours.Health <= 0)
		{	
			// Rewards are 150 unarmored and 200 armored. The visual created here is the same field
			// the body collider tests, so it blocks a second reward from either collider.
			if (m_Root.m_EconomyVisual == null) {

				int economyReward = 0;
				if (!m_Root.IsArmored) {
					economyReward = 150;
				} else {
					economyReward = 200;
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
		}
			AIHealth aiHealth = gameObject.transform.root.gameObject.GetComponent<AIHealth>();
			if (aiHealth != null)
			{
				aiHealth.SetUltimate();
			}
			Destroy(gameObject);
			Destroy(m_OtherCollider);

			if (collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.RegularArrow || collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.RapidArrow) {
				Destroy (collision.gameObject.GetComponent<BoxCollider>());				
			}
	}
	}	

    /// <summary>
    /// Runs on every GUI event once m_Hit is set, re-calling SetUltimate while this component and
    /// the root AIHealth still exist.
    /// </summary>
    private void OnGUI()
    {
        if (m_Hit)
        {
            if (gameObject.transform.root.gameObject.GetComponent<AIHealth>() != null)
            {
                gameObject.transform.root.gameObject.GetComponent<AIHealth>().SetUltimate();
            }
        }
    }
}
