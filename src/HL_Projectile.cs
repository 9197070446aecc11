/*
 * Launches a rigidbody clone under gravity so it reaches a target after a chosen flight time. Each
 * LaunchProjectileToward overload computes a starting velocity into m_StartingVelocity, then
 * FireProjectile clones the prefab and applies it.
 */
using UnityEngine;

public class HL_Projectile : MonoBehaviour 
{

	public Rigidbody m_Projectile;

	public float m_DefaultPitch = 2.0f;
	private Vector3 m_StartingVelocity;

	private Vector3 m_PrevPosition;

	private Vector3 GetTrajectoryPoint(Vector3 startingPosition, Vector3 initialVelocity, float timestep, float lob, Vector3 gravity)
	{
		float physicsFrameTime = Time.fixedDeltaTime;
		Vector3 stepVelocity = initialVelocity * physicsFrameTime;
		Vector3 stepGravity = gravity * physicsFrameTime * physicsFrameTime;
		// Position after timestep physics frames when velocity is updated before position each
		// step, so gravity counts (n²+n)/2 steps rather than n²/2.
		return startingPosition + timestep * stepVelocity + (timestep * timestep + timestep) * stepGravity / 2.0f;
	}

	private Vector3 GetTrajectoryVelocity(Vector3 startingPosition, Vector3 targetPosition, float lob, Vector3 gravity)
	{
		float physicsFrameTime = Time.fixedDeltaTime;
		// lob is the flight time in seconds: with fixedDeltaTime 0.02, lobInFrames is 50, and lob
		// 2 gives maxFrame 100.
		float lobInFrames = Mathf.Ceil(1.0f / physicsFrameTime);
		float maxFrame = lob*lobInFrames;
		Vector3 stepGravity = physicsFrameTime * physicsFrameTime * gravity;
		Vector3 displacement = targetPosition;
		Vector3 startpos = startingPosition;
		// Inverts the GetTrajectoryPoint sum to find the per-frame step that lands on the target
		// at maxFrame.
		Vector3 velocity = (startpos + ((maxFrame*maxFrame + maxFrame)*stepGravity)/2.0f - displacement)*-1.0f / maxFrame;
		velocity = velocity / physicsFrameTime;
		return velocity;
	}
	
	public ParticleSystem m_BombExplosion;
	


	private void FireProjectile()
	{
		Rigidbody projectile_clone = (Rigidbody) Instantiate(m_Projectile);
		projectile_clone.transform.position = gameObject.transform.position;
		projectile_clone.transform.rotation = gameObject.transform.rotation;
		projectile_clone.gameObject.AddComponent<LL_Projectile>();
		projectile_clone.gameObject.GetComponent<LL_Projectile>().m_BombParticle = m_BombExplosion;
		projectile_clone.useGravity = true;
		// VelocityChange applies this speed regardless of the clone's mass.
		projectile_clone.AddForce(m_StartingVelocity, ForceMode.VelocityChange);
		projectile_clone.gameObject.GetComponent<TrailRenderer>().enabled = true;
	}

	public void LaunchProjectileToward(GameObject gameObject)
	{
		// Aims at a random point within one unit of the target.
		m_StartingVelocity = GetTrajectoryVelocity(this.gameObject.transform.position, gameObject.transform.position + UnityEngine.Random.insideUnitSphere, m_DefaultPitch, Physics.gravity);
		FireProjectile();
	}

	public void LaunchProjectileToward(GameObject gameObject, float trajectoryPitch)
	{
		m_StartingVelocity = GetTrajectoryVelocity(this.gameObject.transform.position, gameObject.transform.position, trajectoryPitch, Physics.gravity);
		FireProjectile();
	}
}
