using UnityEngine;

public class Boulder : MonoBehaviour
{
	public Rigidbody m_Projectile;
	public float m_DefaultPitch = 2.0f;
    public GameObject m_BoudlerDebris;
	Vector3 m_StartingVelocity;
	Vector3 m_PrevPosition;
    bool m_fromPlayer;

	/// <summary>
	/// State 2 means launched. It stays 2 until ResetState, so the launch happens only once.
	/// </summary>
	int _state; // 0: not flying, 1: flying fast, 
    Vector3 _markerPos;
    
	// Trajectory code
	//START
	Vector3 GetTrajectoryPoint(Vector3 startingPosition, Vector3 initialVelocity, float timestep, float lob, Vector3 gravity)
	{
		// Uses the physics step so the step sums match what the rigidbody integrates over fixed
		// updates.
		float t = Time.fixedDeltaTime; // Time between trajectory calculations. This needs to be the used when actually firing the projectile
		Vector3 stepVelocity = initialVelocity * t; // m/s
		
		// Velocity and gravity are in m/s and m/s/s, while t is in seconds, so we square t to get the right units
		Vector3 stepGravity = gravity * t * t; // m/s
		
		// Closed form of summing gravity over n steps: (n*n + n)/2 * g*t*t.
		return startingPosition + (timestep * stepVelocity) + ((timestep*timestep + timestep) * stepGravity / 2.0f);
	}
	
	Vector3 GetTrajectoryVelocity(Vector3 startingPosition, Vector3 targetPosition, float lob, Vector3 gravity)
	{
		float t = Time.fixedDeltaTime; // Time between trajectory calculations. This needs to be the used when actually firing the projectile
		
		// Calculate how many timesteps it's going to take to go our intended distance
		float timeToTarget = Mathf.Ceil(1 / t);
		
		// The result is that many times what we calculated last Update()
		float distanceToGo = lob * timeToTarget;
		
		Vector3 stepGravity = t * t * gravity; // m/s
		Vector3 acceleration = targetPosition;
		Vector3 position = startingPosition;
		// Solves position after n steps = target for the per-step velocity, then divides by t to
		// get m/s. The variable named acceleration holds the target.
		Vector3 velocity = (position + (distanceToGo * distanceToGo + distanceToGo) * stepGravity / 2.0f - acceleration) * -1.0f / distanceToGo;
		velocity /= t;

		return velocity;
	}

	void FireProjectile()
	{
		transform.position = gameObject.transform.position;
		transform.rotation = gameObject.transform.rotation;
        gameObject.AddComponent<LL_Boulder>();
        gameObject.GetComponent<LL_Boulder>().m_FromPlayer = GetPlayerOwned();
        gameObject.GetComponent<LL_Boulder>().m_boulderDebris = m_BoudlerDebris;
		transform.GetComponent<Rigidbody>().useGravity = true;
		// An impulse on a rigidbody with mass m adds velocity/m, so the computed velocity is only
		// reached when the mass is 1.
		transform.GetComponent<Rigidbody>().AddForce(m_StartingVelocity, ForceMode.Impulse);
		transform.GetComponent<Rigidbody>().AddTorque(m_StartingVelocity * 100.0f);
    }

	public void LaunchProjectileToward(GameObject gameObject)
	{
		// Get the starting velocity by calculating the trajectory
		m_StartingVelocity = GetTrajectoryVelocity(transform.gameObject.transform.position, gameObject.transform.position, m_DefaultPitch, Physics.gravity);
		FireProjectile();
	}

	public void LaunchProjectileToward(GameObject gameObject, float trajectoryPitch)
	{
		// Get the starting velocity by calculating the trajectory
		m_StartingVelocity = GetTrajectoryVelocity(transform.gameObject.transform.position, gameObject.transform.position, trajectoryPitch, Physics.gravity);
		FireProjectile();
	}
	
	public void LaunchProjectileToward(Vector3 pos)
	{
		// Get the starting velocity by calculating the trajectory
		m_StartingVelocity = GetTrajectoryVelocity(transform.gameObject.transform.position, pos, m_DefaultPitch, Physics.gravity);
		FireProjectile();
	}
    //END
	void Update ()
	{
		if(GameStateManager.GetInstance().IsGamePaused())
		{
			return;
		}

        // The launch waits for Update so that Fly, reached through SendMessage, only sets the
        // state.
        if (_state == 1)
        {
			LaunchProjectileToward(_markerPos);
			_state = 2;
        }
	}

    void Fly()
    {
        if (_state != 2)
        {
            _state = 1;
        }
    }
    void SetTargetLoc(Vector3 pos)
    {
        _markerPos = pos;
    }

    public int GetState()
    {
        return _state;
    }
    public void ResetState()
    {
        _state = 0;
    }

    private void SetPlayerOwned()
    {
        m_fromPlayer = true;
    }

    public bool GetPlayerOwned()
    {
        return m_fromPlayer;
    }
}
