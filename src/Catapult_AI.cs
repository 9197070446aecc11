/*
 * Tracks the health of an enemy catapult model. It loses health when player arrows or player
 * boulders enter its trigger, and when it receives ReduceHealth. At zero health Update sets
 * isCatapultDestroyed, which Catapult checks to stop firing and respawning. It then slows every
 * animation state to half speed, spawns a coin text effect, records a special event and
 * cross-fades to Dismantle, after which DismantleDestroy removes the object.
 */
using UnityEngine;

public class Catapult_AI : MonoBehaviour {

    public float m_MaxHealth;
    public float m_DamageFromArrows;
    public float m_DamageFromExplosiveArrows;
    public float m_DamageFromPlayerCatapult;
    private float m_Health;
    private GameObject textObj = null;

    public bool isCatapultDestroyed = false;
    
	// Use this for initialization
	void Start ()
    {
        // Health is filled in Start, so hits before the first Start are taken off zero.
        m_Health = m_MaxHealth;
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (GameStateManager.GetInstance().IsGamePaused())
        {
            return;
        }
        if (m_Health <= 0.0f)
        {
            isCatapultDestroyed = true;
            if (!GetComponent<Animation>().IsPlaying("Dismantle"))
            {
                foreach (AnimationState state in GetComponent<Animation>())
                {
                    state.speed = 0.5F;
                }

                // textObj stays set after the first pass, so the reward, the event and the
                // cross-fade happen once even though Update keeps running.
                if (textObj == null)
                {
                    int coins =500 ;
                
                textObj = Instantiate(Resources.Load ("EconomyVisual"), transform.position, Quaternion.identity) as GameObject;
                textObj.GetComponent<EconomyVisual>().text = coins.ToString();
                GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddSpecialEvent(SpecialEventType.eSET_CatapultShot);
                GetComponent<Animation>().CrossFade("Dismantle");
                }
            }
        }
	}
	
	void DismantleDestroy()
	{
		Destroy(gameObject);
	}


	void OnTriggerEnter(Collider hit) 
	{
		if(hit.gameObject.GetComponent<HL_Arrow>() != null && hit.gameObject.tag == "Weapon")
		{
			if(hit.gameObject.GetComponent<HL_Arrow>().GetArrowType() != HL_Arrow.ArrowType.ExplosiveArrow)
			{
				m_Health -= m_DamageFromArrows;
			}
			else if(hit.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.ExplosiveArrow)
			{
				m_Health -= m_DamageFromExplosiveArrows;
			}
		}
		else if(hit.gameObject.GetComponent<LL_Boulder>() != null && hit.gameObject.GetComponent<LL_Boulder>().m_FromPlayer)
		{
			m_Health -= m_DamageFromExplosiveArrows;
		}
	}
	
	public float GetHealth()
	{
		return m_Health;
	}
	
	public float GetHealthInUnitValues()
	{
		// Health as a fraction of the maximum. For example, 30 of 120 gives 0.25.
		return m_Health/m_MaxHealth;
	}

	void ThrowBoulder()
	{
		// The parent is the object holding Catapult, whose ThrowBoulder releases the stone.
		transform.parent.gameObject.SendMessage("ThrowBoulder");
	}

	void ReduceHealth()
	{
		m_Health -= m_DamageFromPlayerCatapult;
	}
}
