/*
 * Runs a catapult that is either owned by the player or is an enemy that throws boulders at the
 * player. Awake finds the player and decides ownership from the catapult's offset to the player.
 * It then spawns the first boulder. A player-owned boulder is hidden and parented to this object.
 * An enemy boulder is parented to a stone joint inside an instantiated catapult model. Enemy
 * catapults fire on a timer: Update picks a target near the player, and SetBoulderToFly plays the
 * model's Throw animation, while Catapult_AI.ThrowBoulder forwards to ThrowBoulder here to release
 * the stone. Once a boulder is thrown, Update waits for it to report state 0 again, or spawns a
 * replacement if it has been destroyed.
 */
using UnityEngine;

public class Catapult : MonoBehaviour {

	public Transform _boulder;
	Transform _boulderSpawned;
	bool _boulderThrown;
	bool _isPlayerOwned;
	public Transform _catapultModel;
	Transform _model;
	GameObject _player;
	float _tsFireInterval;

	/// <summary>
	/// Seconds between enemy shots. The timer must exceed this value, so with 5 the shot comes on
	/// the first frame after more than 5 seconds have gathered.
	/// </summary>
	public int _maxFireInterval=5;

	// Use this for initialization
	void Start () {
	
	}
	
	void Awake()
	{
		if(_boulder == null)
		{	
			Debug.LogError("Assign the boulder model");
		}
		
		// The player must be found first, because IsPlayerOwned reads its position and also
		// creates _model, which the enemy branch below needs.
		_player = GameObject.FindWithTag ("Player");
		IsPlayerOwned ();
		
		if(_isPlayerOwned)
		{
			_boulderSpawned = Instantiate(_boulder,transform.position,transform.rotation) as Transform;
			// The player's boulder stays invisible and without particles until SetBoulderToFly
			// shows it and ThrowBoulder plays them.
			_boulderSpawned.GetComponent<MeshRenderer>().enabled =false;
			_boulderSpawned.GetComponent<ParticleSystem>().Stop();
			_boulderSpawned.parent = transform;
			_boulderSpawned.SendMessage("SetPlayerOwned");
		}
		else
		{
			_boulderSpawned = Instantiate(_boulder,_model.Find("Root_J").Find("Catapult_Stone_J").position,_model.Find("Root_J").Find("Catapult_Stone_J").rotation) as Transform;
			_boulderSpawned.parent = _model.Find("Root_J").Find("Catapult_Stone_J");
		}
		_boulderThrown = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(GameStateManager.GetInstance().IsGamePaused())
		{
			return;
		}
		if(_boulderThrown)
		{
			// Unity's implicit bool is false once the boulder object has been destroyed, so a
			// destroyed boulder leads to a respawn. A live boulder back in state 0 only clears the
			// thrown flag.
			if(_boulderSpawned)
			{
				if(_boulderSpawned.GetComponent<Boulder>().GetState() == 0)
				{
					_boulderThrown = false;
				}
			}
			else
			{
				SpawnNewBoulder();
			}
		}
		if(!_isPlayerOwned)
		{
			_tsFireInterval += Time.deltaTime;
			if (_tsFireInterval > _maxFireInterval)
			{
				// The integer overload excludes its maximum, so the x offset is between -5 and 4.
				int randomX = UnityEngine.Random.Range(-5,5);
				int randomZ;

				// Aims 5 units past the player, away from the catapult along z. For example, a
				// catapult at z=20 with the player at z=0 targets z=-5.
				if(transform.position.z > _player.transform.position.z)
				{
					randomZ = -5;
				}
				else
				{
					randomZ = 5;
				}

				SetTargetLoc(new Vector3(_player.transform.position.x+randomX,
					                         _player.transform.position.y,
					                         _player.transform.position.z+randomZ));

				SetBoulderToFly();
				_tsFireInterval = 0;
			}
		}
	}
	
	void SetBoulderToFly()
	{
		// A destroyed enemy catapult never starts another throw.
		if (!_isPlayerOwned && _model!=null && _model.GetComponent<Catapult_AI>().isCatapultDestroyed)
		{
			return ;
		}

		if (_boulderSpawned != null && _boulderSpawned.GetComponent<Boulder>().GetState() == 0 )// ready to fly
		{
			if(!_isPlayerOwned)
			{
				if(!_model.GetComponent<Animation>().IsPlaying("Throw"))
				{
					_model.GetComponent<Animation>().Play("Throw");
				}
			}
			else
			{
				_boulderSpawned.GetComponent<MeshRenderer>().enabled =true;
				ThrowBoulder();
			}
		}
	}
	
	void ThrowBoulder()
	{
		_boulderSpawned.GetComponent<Rigidbody>().isKinematic = false;
		_boulderSpawned.GetComponent<Rigidbody>().useGravity =true;
		_boulderSpawned.GetComponent<ParticleSystem>().Play();

		if(!_isPlayerOwned)
		{
			// Detaching lets the boulder move on its own instead of following the joint or the
			// catapult. Every child is detached, not only the boulder.
			_model.Find("Root_J").Find("Catapult_Stone_J").DetachChildren();
		}
		else
		{
			transform.DetachChildren();
		}

		_boulderSpawned.SendMessage("Fly");
		_boulderThrown = true;
	}
	
	void SetTargetLoc(Vector3 loc)
	{
		
		if(_boulderSpawned != null)
		{
			_boulderSpawned.SendMessage("SetTargetLoc",loc);
		}
		else
		{
			// With no boulder to aim, a new one is spawned and given this shot's target.
			SpawnNewBoulder();
			if(_boulderSpawned != null) _boulderSpawned.SendMessage("SetTargetLoc",loc);
		}
	}
	
	void SpawnNewBoulder()
	{
		if(_isPlayerOwned)
		{
			// The catapult moves to the player plus 5 up and 5 back along z. That is the same
			// offset IsPlayerOwned tests, with 0 on x.
			transform.position = new Vector3(_player.transform.position.x,_player.transform.position.y+5,_player.transform.position.z-5);
			_boulderSpawned = Instantiate(_boulder,new Vector3(0,0,0),transform.rotation) as Transform;
			_boulderSpawned.parent = transform;
			_boulderSpawned.localPosition = new Vector3(0,0,0);
			_boulderSpawned.GetComponent<MeshRenderer>().enabled = false;
			_boulderSpawned.GetComponent<ParticleSystem>().Stop();

			_boulderSpawned.SendMessage("SetPlayerOwned");
		}
		else
		{
			// With no model, or a destroyed one, nothing spawns. _boulderSpawned stays null, so
			// Update tries again every frame while the thrown flag is set.
			if(_model!=null && !_model.GetComponent<Catapult_AI>().isCatapultDestroyed)
			{
				_boulderSpawned = Instantiate(_boulder,_model.Find("Root_J").Find("Catapult_Stone_J").position,_model.Find("Root_J").Find("Catapult_Stone_J").rotation) as Transform;
				_boulderSpawned.parent = _model.Find("Root_J").Find("Catapult_Stone_J");
			}
		}
	}
	
	public Transform GetBoulder()
	{
		return _boulderSpawned;
	}
	
	public Transform GetCatapultModelTransform()
	{
		return _model;
	}
	
	void IsPlayerOwned()
	{
		float rx = Mathf.Abs (_player.transform.position.x - gameObject.transform.position.x);
		float ry = Mathf.Abs (_player.transform.position.y - gameObject.transform.position.y);
		float rz = Mathf.Abs (_player.transform.position.z - gameObject.transform.position.z);
		
		// The offsets are absolute and compared with Mathf.Approximately. For example, a player at
		// (2,0,10) and a catapult at (2,5,5) give 0, 5 and 5, so the catapult is player-owned.
		if (Mathf.Approximately (0, rx) && Mathf.Approximately (5, ry) && Mathf.Approximately (5, rz)) {
			_isPlayerOwned = true;
		} else {

			if(_catapultModel == null)
			{
				Debug.Log("Catapult model not found.");
			}

			_model = Instantiate(_catapultModel,transform.position,transform.rotation) as Transform;
			_model.parent = transform;
			_model.localPosition = new Vector3(0,0,0);
			//make catapult face player.
			_model.localRotation = new Quaternion(0,180,0,0);
		}
	}
}
