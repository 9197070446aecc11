/*
 * Moves a projectile that removes itself after m_MaxLife seconds of unpaused time, on a short
 * raycast hit ahead of it, or when below y = -2. A projectile whose object name contains Bomb also
 * damages a nearby player when it ends this way. When a weapon shoots it, it gives a gold visual,
 * a special event and an explosion.
 */
using UnityEngine;

public class LL_Projectile : MonoBehaviour 
{
	Vector3 m_PrevPosition;
	
	float m_Life;
	public float m_MaxLife = 10.0f;
	
	public ParticleSystem m_BombParticle;
	
	GameObject textObj;
	
	// Update is called once per frame
	void Update () 
	{
		if(GameStateManager.GetInstance().IsGamePaused())
			return;
			
		if(m_Life <= m_MaxLife)
		{
			m_Life += Time.deltaTime;
		}
		else
		{
			Destroy(gameObject);
		}
		
		transform.rotation = Quaternion.LookRotation(-GetComponent<Rigidbody>().velocity,transform.up);
	
		RaycastHit hit;
		if(Physics.Raycast(transform.position, GetComponent<Rigidbody>().velocity, out hit, 0.1f))
		{
		  // Destroy takes effect at the end of the frame, so DamagePlayer below still reads this
		  // object's position.
		  Destroy(gameObject);
		  if(gameObject.name.Contains("Bomb"))
				DamagePlayer(GameObject.FindWithTag("Player"));
		}
		
		if(transform.position.y < -2.0f)
		{
			Destroy(gameObject);
			if(gameObject.name.Contains("Bomb"))
				DamagePlayer(GameObject.FindWithTag("Player"));
		}		
	}
	
	void DamagePlayer(GameObject player)
	{
		// This is compared against sqrMagnitude, so the blast reaches about 3.2 units.
		float distanceThreshold = 10.0f;
		Vector3 bombPos = transform.position;
		
		Vector3 diff = player.transform.position - bombPos;
		
		float currentDistance = diff.sqrMagnitude;
			
		if(currentDistance < distanceThreshold)
		{
			player.GetComponent<KCDNController>().ApplyDamage(DamageType.eDT_BombDamage, transform.position);
		}
	}
	
	void OnTriggerEnter(Collider hit) 
	{
		
		if(hit.gameObject.tag == "Weapon")
		{
			if(gameObject.name.Contains("Bomb"))
			{
				if(textObj == null)
				{	
					int goldAmount = 100;
					textObj =  Instantiate(Resources.Load("EconomyVisual"), transform.position,Quaternion.identity) as GameObject;
					textObj.GetComponent<EconomyVisual>().text = ""+goldAmount;
				}
				
				GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddSpecialEvent(SpecialEventType.eSET_BombShot);
				
				Instantiate(m_BombParticle, gameObject.transform.position, Quaternion.identity);
			}
			
			// Any weapon hit removes the projectile; only bombs give the reward first.
			Destroy(gameObject);
		}
	}  
}
