/*
 * Handles arrow hits on an archer's head trigger, with two outcomes chosen by whether any Helmets
 * component exists under the transform root. Bare-headed, a "Weapon" hit is lethal: it forces
 * health far below zero, plays the headshot sound, asks AIHealth for SetUltimate and records a
 * headshot bonus. It also pays the economy reward once and destroys this head part and
 * m_OtherCollider. Helmeted, the same hit only launches the helmet and deals no damage.
 */
using UnityEngine;

public class ArcherHeadCollider : MonoBehaviour {
	
	ArcherBehaviours m_Behaviours;
	Archer m_Root;
	public ParticleEmitter m_BloodSplatter;
	public AudioClip m_HeadshotAudio;
	/// <summary>
	/// Set by the lethal headshot and read by OnGUI.
	/// </summary>
	bool m_Hit;
    public CapsuleCollider m_OtherCollider;
	
	void OnTriggerEnter(Collider collision)
	{
		if(gameObject.transform.root.GetComponentInChildren<Helmets>() == null)
		{
			m_Behaviours = gameObject.transform.root.gameObject.GetComponent<Archer>().m_Behaviours;
			m_Root = gameObject.transform.root.gameObject.GetComponent<Archer>(); 
			if(collision.gameObject.tag == "Weapon")
			{
				// 1e+12 outweighs any health below that amount, so one headshot drives Health to
				// zero or below.
				m_Behaviours.Damage += 1e+12f;
				m_Behaviours.Health -= 1e+12f;	
				InGameAudioManager.Get().PlayAudioOnGameObject(m_Root.gameObject, m_HeadshotAudio, false);
				// SetUltimate is called here because this object is destroyed below; OnGUI also reads
				// this flag to call it for as long as AIHealth still exists.
				m_Hit = true;
				if (gameObject.transform.root.gameObject.GetComponent<AIHealth>() != null)
				{
					gameObject.transform.root.gameObject.GetComponent<AIHealth>().SetUltimate();
				}
				GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddBonus(BonusType.eBT_Headshot);
				Instantiate(m_BloodSplatter, collision.gameObject.transform.position, Quaternion.identity);
				if (collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.RegularArrow) {
					GameObject.FindGameObjectWithTag ("HUD").GetComponent<StatTracker> ().AddArrowHit ();
				}

				// This uses the same once-only guard as the body hit. The reward (75 unarmored,
				// 100 armored) and the kill stats by arrow type are recorded only while no economy
				// visual exists yet.
				if (m_Root.EconomyVisualObject == null) {

					int economyReward = 0;
					if (!m_Root.IsArmored) {
						economyReward = 75;
					} else {
						economyReward = 100;
					}
					m_Root.EconomyVisualObject = Instantiate(Resources.Load("EconomyVisual"), transform.position, Quaternion.identity) as GameObject;
					m_Root.EconomyVisualObject.GetComponent<EconomyVisual>().text = economyReward.ToString ();

				if (collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.ExplosiveArrow) {				
					GameObject.FindGameObjectWithTag ("HUD").GetComponent<StatTracker> ().AddKillWithExplosive ();				
				} else if (collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.SplitArrow) {				
					GameObject.FindGameObjectWithTag ("HUD").GetComponent<StatTracker> ().AddKillWithSplit ();				
				} else if (collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.RapidArrow) {				
					GameObject.FindGameObjectWithTag ("HUD").GetComponent<StatTracker> ().AddKillWithRapid ();				
				}
				
				}

				// Unlike the body collider, destruction here does not wait for a health check,
				// because the damage above is already lethal.
				Destroy(gameObject);
				Destroy(m_OtherCollider);

				if (collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.RegularArrow || collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.RapidArrow) {
					Destroy (collision.gameObject.GetComponent<BoxCollider> ());					
				}
			}
		}
		else
		{
			m_Root = gameObject.transform.root.gameObject.GetComponent<Archer>(); 
			if(collision.gameObject.tag == "Weapon")
			{
				// With a helmet present the arrow only knocks it off: this hit gives no damage,
				// bonus or reward, and only regular and rapid arrows lose their collider.
				gameObject.transform.root.GetComponentInChildren<Helmets>().LaunchHelmet();

				if (collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.RegularArrow || collision.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.RapidArrow) {
					Destroy (collision.gameObject.GetComponent<BoxCollider> ());					
				}
			}
		}
	}
	
	/// <summary>
	/// After a headshot, SetUltimate is repeated on every GUI event for as long as this component
	/// and the root's AIHealth both exist.
	/// </summary>
	private void OnGUI()
	{
		if(m_Hit)
		{
			if(gameObject.transform.root.gameObject.GetComponent<AIHealth>() != null)
			{
				gameObject.transform.root.gameObject.GetComponent<AIHealth>().SetUltimate();
			}
		}
	}
}
