/*
 * Drives a thrown catapult boulder. On each unpaused frame it faces away from its velocity and
 * probes ahead with a raycast, ending on a hit or when it drops below y = -2. DestroyBoulder
 * spawns debris and schedules the scene look to be restored. It then either hits enemies and
 * catapults near a player-owned boulder or damages a nearby player, and it shakes the player's
 * camera by distance. An explosive arrow striking an enemy boulder gives a gold visual and a
 * special event.
 */
using UnityEngine;

public class LL_Boulder : MonoBehaviour 
{
	Vector3 m_PrevPosition;
	public bool m_FromPlayer;
	
	GameObject textObj;
	
	public GameObject m_boulderDebris;
	
	void Update () 
	{
		if(GameStateManager.GetInstance().IsGamePaused())
			return;
		
		transform.rotation = Quaternion.LookRotation(-GetComponent<Rigidbody>().velocity,transform.up);
		
		Debug.DrawLine(transform.position, transform.position + GetComponent<Rigidbody>().velocity * 0.15f, Color.red);
		
		RaycastHit hit;
		// The probe length is the distance covered in 0.15 seconds at the current speed; 20 units
		// per second gives 3 units, the same as the red debug line.
		if(Physics.Raycast(transform.position, GetComponent<Rigidbody>().velocity, out hit, GetComponent<Rigidbody>().velocity.magnitude * 0.15f))
		{
			DestroyBoulder();
		}
		
		if(transform.position.y < -2.0f)
		{
			DestroyBoulder();
		}
	}

	/// <summary>
	/// Keeps DestroyBoulder from running twice, since the raycast, the height check and the trigger
	/// can all call it while the object waits out its 2 second delayed Destroy.
	/// </summary>
	bool isDestroyCalled = false;
	
	void DestroyBoulder()
	{
        if (isDestroyCalled)
        {
            return;
        }
        isDestroyCalled = true;
		 
		GameObject targetObj = GameObject.Find("uiContainer/CatapultText");
		if(targetObj != null)
		{
			targetObj.SetActive(false);
		}
		
		GameObject particleObj = (GameObject)Instantiate(m_boulderDebris, transform.position, Quaternion.identity);
		Destroy(particleObj, 2.0f);
		
		Invoke("SetNormalEnvi", 2);

		// Ownership is read before ResetState so the branch below uses the value held before the
		// reset.
		bool fromPlayer =transform.GetComponent<Boulder>().GetPlayerOwned();
		gameObject.GetComponent<Boulder>().ResetState();
		Destroy(gameObject, 2.0f);
		
		GameObject player = GameObject.FindWithTag("Player");
		
		if(fromPlayer)
		{
			player.SendMessage("ChangePlayerState", KCDNController.CharacterState.Aim);
			KillCloseEnemies();
		}
		else
			DamagePlayer(player);
		
		ShakeCamera(player);
	}
	
	void SetNormalEnvi()
	{
        isDestroyCalled = false;
        ChangeEnvironmentToGrey.Instance.ChangeSceneLook(false);
	}
	
	void KillCloseEnemies()
	{
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("AIUnit");
		
		int deadCount=0;
		
		// This is compared against sqrMagnitude, so 60 is a radius of about 7.7 units, and each
		// enemy inside it is sent 10000 damage.
		float distanceThreshold = 60.0f;
		Vector3 boulderPos = transform.position;
		
		foreach(GameObject enemy in enemies)
		{
			Vector3 diff = enemy.transform.position - boulderPos;
		
			float currentDistance = diff.sqrMagnitude;
			
			if(currentDistance < distanceThreshold)
			{
				enemy.SendMessage("ReduceHealth", 10000);
				
				deadCount++;
			}
		}
		
		// A count of 4 or more gives MultiKill, 3 gives TripleKill, 2 gives DoubleKill, and 0 or 1
		// gives no bonus.
		if(deadCount>3)
			GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddBonus(BonusType.eBT_MultiKill);
		else if(deadCount>2)
			GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddBonus(BonusType.eBT_TripleKill);
		else if(deadCount>1)
			GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddBonus(BonusType.eBT_DoubleKill);
		
		
		GameObject[] catapults = GameObject.FindGameObjectsWithTag("EnemyCatapult");
		
		// Squared to match sqrMagnitude, which gives a 20 unit radius.
		float catapultDistanceThreshold = 20.0f * 20.0f;
		
		if(catapults.GetLength(0) > 0)
		{
			foreach(GameObject catapult in catapults)
			{
				Vector3 diff = catapult.transform.position - boulderPos;
		
			    float currentDistance = diff.sqrMagnitude;
				
				if(currentDistance < catapultDistanceThreshold)
				{
					catapult.SendMessage("ReduceHealth");
				}
			}
		}
	}
	
	void DamagePlayer(GameObject player)
	{
		// Squared distance, so the player is hit within about 6.3 units.
		float distanceThreshold = 40.0f;
		Vector3 boulderPos = transform.position;
		
		Vector3 diff = player.transform.position - boulderPos;
		
		float currentDistance = diff.sqrMagnitude;
			
		if(currentDistance < distanceThreshold)
		{
			player.GetComponent<KCDNController>().ApplyDamage(DamageType.eDT_CatapultDamage, transform.position);
		}
	}
	
	void ShakeCamera(GameObject player)
	{
		float shakeThreshold = 10.0f * 10.0f;
		Vector3 boulderPos = transform.position;
		
		Vector3 diff = player.transform.position - boulderPos;
		
		float currentDistance = diff.sqrMagnitude;
		
		// Strongest rumble within 10 units, medium up to about 17.3 units (300 squared), weakest
		// beyond that.
		if(currentDistance <= shakeThreshold)
			player.GetComponent<KCDNCameraController>().CameraRumble(0.05f,0.001f);
		else if(currentDistance > 10.0f * 10.0f && currentDistance <= 300.0f)
			player.GetComponent<KCDNCameraController>().CameraRumble(0.04f,0.001f);
		else
			player.GetComponent<KCDNCameraController>().CameraRumble(0.03f,0.001f);
		
	}
	
	void OnTriggerEnter(Collider collider)
	{
		// Only explosive arrows destroy an enemy boulder, and other weapon hits on it do nothing;
		// any other collider ends a player-owned boulder through DestroyBoulder.
		if(collider.gameObject.tag == "Weapon" && !m_FromPlayer)
		{
			if(collider.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.ExplosiveArrow)
			{
				// textObj limits the 500 gold visual to one per boulder.
				if(textObj == null)
				{	
					int goldAmount = 500;
					textObj =  Instantiate(Resources.Load("EconomyVisual"), transform.position,Quaternion.identity) as GameObject;
					textObj.GetComponent<EconomyVisual>().text = ""+goldAmount;
				}
				
				GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddSpecialEvent(SpecialEventType.eSET_CatapultShot);
				
				Destroy(gameObject);
			

			GameObject particleObj = (GameObject)Instantiate(m_boulderDebris, transform.position, Quaternion.identity);
			Destroy(particleObj, 4.0f);
			}
		}
		else
		{
			bool playerBoulder =transform.GetComponent<Boulder>().GetPlayerOwned();
			if(playerBoulder)
			{
				DestroyBoulder();
			}
		}
	} 
}
