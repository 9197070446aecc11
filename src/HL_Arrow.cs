using UnityEngine;

/// <summary>
/// Arrow driven by a spawned target guider (TG): each frame it turns toward the TG and moves
/// forward, and is destroyed together with the TG once it is within one step of it.
/// </summary>
public class HL_Arrow : MonoBehaviour
{
	#region PRIVATE_MEMBER_VARIABLES

	private Vector3 _tgToAILoc = Vector3.zero;			//  target location of enemy archer

	public Material [] _materials = new Material[4];	//  arrow tip materials
	private int _playerArrowSpeed = 50;					//  arrow speeds
	private int _aiArrowSpeed = 15;
	private float _prevDistToNextArrow = 100.0f;		//  helper
	
	#endregion // PRIVATE_MEMBER_VARIABLES

	#region PUBLIC_MEMBER_VARIABLES
	//  target that the arrow will travel toward
	public Transform TargetGuider;
	private Transform TGSpawned;

	public enum ArrowState	//  arrow state
	{
		Init = 0, 
		FlyFromPlayer = 1,
		FlyFromAI = 2
	};
	
	public enum ArrowType	//  the 4 arrow types
	{
		RegularArrow = 0,
		ExplosiveArrow = 1,
		SplitArrow = 2,
		RapidArrow = 3
	};
	
	public float m_MissRadius = 0.5f;  //  adjusts the arrow radius, increase for a higher 'miss' AI percentage



	#endregion // PUBLIC_MEMBER_VARIABLES


	#region SPECIAL_ARROW_VARIABLES

	public Transform _explosonPFX;				//  the second explosion spawned when exploisive arrow hits terrain
	public Transform _explosiveArrowPFX;		//  particle effect for explosive arrow
	public Transform _rapidArrowPFX;			//  particle effect for rapid (lightning) arrow
	public Transform _splitArrowPFX;			//  particle effect for split arrow
	
	private Transform _explosivePFX;			//  holder for spawned particles
	private Transform _rapidPFX;
	private Transform _splitPFX;
	private bool _pfxAlive; 
	private GameObject _player;
	private ArrowState _arrowCurrState;
	private int _id;
	private int _progressor;
	private ArrowType _currArrowType = ArrowType.RegularArrow;
	private bool _splitArrowsCollision;
	private float _tsTemp;
	private bool _isArrowFromPlayer;
	private int _arrowUnusedCnt;

	#endregion // SPECIAL_ARROW_VARIABLES

	#region MESSAGES_FROM_TGs

	public int GetPlayerArrowSpeed
	{
		get { return _playerArrowSpeed; }
	}

	#endregion // MESSAGES_FROM_TGs

	#region MAIN_LOOP

	void Start() 
	{
		// set the arrow layer so we don't collide with it
		gameObject.layer = 2;

		//  set arrow into the 'Init' state
		_arrowCurrState = ArrowState.Init;
		
		//  spawn the Target Guider from the prefab
		TGSpawned = Instantiate( TargetGuider, transform.position, transform.rotation);
	}

	void Awake()
	{
		//  update the player ref first
		_player = GameObject.FindGameObjectWithTag("Player");
		
		//  turn off the trail renderer
		GetComponent<TrailRenderer>().enabled = false;
	}
	
	void Update()
	{
		//  do nothing if paused
		if(GameStateManager.GetInstance().IsGamePaused())
			return;

		//  clean up arrows that were never launched and have no parent
		if(_arrowCurrState == ArrowState.Init && transform.parent == null)
		{
			// Counts frames spent unlaunched and unparented; after more than 3 such frames the
			// arrow, its particles and its TG are destroyed.
			_arrowUnusedCnt++;
			if(_arrowUnusedCnt > 3)
			{
				KillParticles();
				Destroy(gameObject);
				Destroy(TGSpawned.gameObject);
			}
		}
		
		// Split child arrows are created with id 0 and progressor 1 through SetProgressor, so they
		// skip aiming and fly straight at the enemy position stored there.
		if( _currArrowType == ArrowType.SplitArrow && _id == 0 && _progressor == 1 )
		{
			TGSpawned.position = _tgToAILoc;
			_arrowCurrState = ArrowState.FlyFromPlayer;
		}
		
		switch(_arrowCurrState)
		{
			//  Arrow launched from player state
		case ArrowState.FlyFromPlayer:		
			// Progressor 0 aims once and then increments, so every later frame only moves the
			// arrow toward the fixed TG position.
			switch(_progressor)
			{
				//  pick TG position based on current input type
				case 0:
				{
					_isArrowFromPlayer = true;
					//HACK for SupportRainOfArrows mode.
					if(_player.GetComponent<KCDNController>().GetState() == KCDNController.CharacterState.SupportRainofArrows)
					{
						// In rain-of-arrows mode the TG goes 30 units straight above the arrow, so
						// the shot flies upward instead of toward the aim point.
						TGSpawned.position = new Vector3(transform.position.x,transform.position.y+30,transform.position.z);
					}
					else
					{

						bool isTapInput = _player.GetComponent<KCDNCameraController>().AimOnTap;
						Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f,0.5f,0));
						RaycastHit hit;
						
						// Raycast mask ignores layer 8 only; it becomes every bit except bit 8.
						int mask = (1 << 8);
						mask = ~mask;
						
						//if it's tap to aim and a there's a touched point, use it
						if (isTapInput && !_player.GetComponent<KCDNCameraController>().targetPosition
					    .Equals (Vector3.zero))
						{
							TGSpawned.position = _player.GetComponent<KCDNCameraController>().targetPosition;
						}
						//else if controls are right then ray cast
						else if (!isTapInput && Physics.Raycast (ray,out hit, 50, mask))
						{
							TGSpawned.position = hit.point;
						}
						else
						{
							// if no control hit, then default the arrow pitch
							Vector3 localAngles = _player.GetComponent<KCDNCameraController>().CameraTransform.eulerAngles;
							// Roll is dropped so the fallback point lies 30 units along the
							// camera's pitch and yaw only.
							Quaternion pitch = Quaternion.Euler(localAngles.x,localAngles.y,0);
							Vector3 localPos = _player.GetComponent<KCDNCameraController>().CameraTransform.position;
							localPos += pitch * Vector3.forward * 30;
							TGSpawned.position = localPos;
						}
						if(_currArrowType == ArrowType.SplitArrow)
						{
							// Splitting happens once at aim time, spawning one extra arrow per
							// enemy flagged as under split shot.
							SplitArrows();
						}

					}
					
					GetComponent<TrailRenderer>().enabled = true;

					if(_currArrowType == ArrowType.SplitArrow)
					{
						GetComponent<TrailRenderer>().time = .9f;
						GetComponent<TrailRenderer>().endWidth = .1f;
					}

					if(_currArrowType == ArrowType.ExplosiveArrow || _currArrowType == ArrowType.RapidArrow)
					{
						GetComponent<TrailRenderer>().time = .6f;
						GetComponent<TrailRenderer>().endWidth = .08f;
					}
					// Moving to progressor 1 makes this aiming block run only once per arrow.
					++_progressor;
					break;
				}
				
				case 1:
					int arrowSpeed;
					// Rain-of-arrows shots move at 15 instead of the player speed of 50.
					if(_player.GetComponent<KCDNController>().GetState() == KCDNController.CharacterState.SupportRainofArrows)
						arrowSpeed = 15;
					else
						arrowSpeed = _playerArrowSpeed;

					//  arrow moves towards target
					MoveArrow(arrowSpeed); 
					break;  
			}
			break;
			
			//  Arrow launched from AI state
		case ArrowState.FlyFromAI:			
			switch(_progressor)
			{
				case 0:
				{
					//  AI aims at player, but miss radius introduced
					TGSpawned.position = _player.transform.position + new Vector3(0, 1.0f, 0) + UnityEngine.Random.insideUnitSphere * m_MissRadius;
					
					GetComponent<TrailRenderer>().enabled = true;
					++_progressor;
					break;
				}
				
				case 1:
					//  arrow moves towards the player
					MoveArrow(_aiArrowSpeed); 
					break;  
			}
			break;
		}
		
		//  process particles if they are active
		if((null != _explosivePFX))
		{
			// The arrow child hierarchy must contain Arrow_J/mh_Frntnode; particles are pinned to
			// that tip node each frame.
			_explosivePFX.position = transform.Find("Arrow_J").Find("mh_Frntnode").position;
		}
		if((null != _rapidPFX))	
		{
			_rapidPFX.position = transform.Find("Arrow_J").Find("mh_Frntnode").position;
		}
		if((null != _splitPFX))	
		{
			_splitPFX.position = transform.Find("Arrow_J").Find("mh_Frntnode").position;
		}
		
		//  match the particles to the arrow
		if(_explosivePFX != null)
		{
			_explosivePFX.rotation = transform.rotation;
		}
		
		//  match the particles to the arrow
		if(_rapidPFX != null)
		{
			_rapidPFX.rotation = transform.rotation;
			// Rapid and split effects are flipped 180 degrees about Y relative to the arrow; the
			// explosive effect is not.
			_rapidPFX.Rotate(new Vector3(0, 180, 0));
		}
		
		//  match the particles to the arrow
		if(_splitPFX != null)
		{
			_splitPFX.rotation = transform.rotation;
			_splitPFX.Rotate(new Vector3(0, 180, 0));
		}
	}
	#endregion // MAIN_LOOP
	
	#region BEHAVIOR
	private void MoveArrow(int arrowSpeed)
	{
		//  check for collision with target guider
		float distToNextArrow = Vector3.Distance(transform.position, TGSpawned.position);
		
		//  temporary hack since we are not using a controller right now.
		float boostSpeed = 25.0f * Time.deltaTime;
		if (boostSpeed < 0.8f)
		{
			boostSpeed = 0.8f;
		}

		//  if the dist to the target is less than the speed, then move it the distance that
		//  is left so that it stops right at the target instead of possibly overshooting it.
		if (distToNextArrow > boostSpeed)
		{
			//  look at the target and move toward it
			transform.LookAt(TGSpawned.position);
			if(_currArrowType == ArrowType.SplitArrow)
			{
				// Split arrows travel at half speed; with integer division, 50 becomes 25.
				arrowSpeed /= 2;
			}
			transform.Translate(0.0f, 0.0f, arrowSpeed * Time.deltaTime);
		}
		else
		{
			// Explosive and split arrows kill every AIUnit within 5 units on arrival; other types
			// just disappear at the TG.
			if(_currArrowType == ArrowType.ExplosiveArrow || _currArrowType == ArrowType.SplitArrow)
			{
				KillCloseEnemies();

				if(_currArrowType == ArrowType.ExplosiveArrow)
				{
					GameObject explosivePSemitter = null;
					explosivePSemitter = Instantiate(_explosonPFX.gameObject,transform.position,transform.rotation) as GameObject;

					// The explosion sound plays only when the sound preference is 1, which it
					// defaults to when unset.
					if(PlayerPrefs.GetInt("sound", 1) == 1 && explosivePSemitter!=null)
					{
						explosivePSemitter.GetComponent<AudioSource>().clip = m_ExplosiveSound;
						explosivePSemitter.GetComponent<AudioSource>().Play();
						explosivePSemitter.GetComponent<AudioSource>().loop = false;
					}

				}

				//  kill the particles
				KillParticles();
				
				//  kill the arrow
				Destroy(gameObject);
				Destroy(TGSpawned.gameObject);
			}
			else
			{
				//  kill the particles
				KillParticles();
				
				//  kill the arrows if they hit the target guider
				Destroy(gameObject);
				Destroy(TGSpawned.gameObject);

				//HACK for SupportRainOfArrows mode.
				if(_isArrowFromPlayer && _player.GetComponent<KCDNController>().GetState() == KCDNController.CharacterState.SupportRainofArrows)
				{
					// Only a player arrow in rain-of-arrows mode reports completion to the player
					// object.
					_player.SendMessage("ROAAnimComplete");
				}
			}
		}
	}
	
	//  a regular or rapid arrow from the player is spent on the first thing it hits: a unit's part
	//  destroys the arrow's collider only at the end of the frame, when its other part has counted it too
	void OnTriggerEnter(Collider hit)
	{
		if(_isArrowFromPlayer && (_currArrowType == ArrowType.RegularArrow || _currArrowType == ArrowType.RapidArrow))
		{
			GetComponent<BoxCollider>().enabled = false;
		}
	}
	
	private void SetState(ArrowState state)	
	{
		_arrowCurrState = state;
	}
	
	/// <summary>
	/// Sent the progressor value together with the TG location, so a split arrow starting at 1
	/// already has its target.
	/// </summary>
	private void SetProgressor(int val, Vector3 pos)
	{
		_progressor = val;
		_tgToAILoc = pos;
	}
	
	private void SetID(int id)
	{
		_id = id;
	}
	#endregion // BEHAVIOR
	
	#region SPECIAL_ARROW_BEHAVIOR
	public void SetArrowType(ArrowType type)  //  function to get these arrows multimode
	{
		// The type can only change before launch; calls after the arrow starts flying are ignored.
		if(_arrowCurrState == ArrowState.Init)
		{
			_currArrowType = type;
			int cnt = 0;
			
			//  determine how many arrows of the specific type is still available
			switch(_currArrowType)
			{
				case ArrowType.RegularArrow:
					//  regular arrows have infinite supply
					cnt = 10000;
					break;
				case ArrowType.ExplosiveArrow:
					cnt = PlayerPrefs.GetInt("explosiveTipCount");
					break;
				case ArrowType.SplitArrow:
					cnt = PlayerPrefs.GetInt("splitShotCount");
					break;
				case ArrowType.RapidArrow:
					cnt = PlayerPrefs.GetInt("rapidFireCount");
					break;
			}
			
			//  set the pfx based on whether an arrow of the specific type is available
			if(cnt > 0)
			{
				SetPFX();
			}
		}
	}
	
	public ArrowType GetArrowType()
	{
		return _currArrowType;
	}
	
	/// <summary>
	/// Keeps at most one effect type playing: the chosen effect is spawned or resumed, and the
	/// others are stopped but kept.
	/// </summary>
	private void SetPFX()
	{
		switch(_currArrowType)
		{
			//  step 1: kill pfx of the other types if they are currently active
			//  step 2: spawn the desired pfx of its type
			case ArrowType.RegularArrow:
				if((null != _explosivePFX))
				{
					_explosivePFX.gameObject.GetComponent<ParticleSystem>().Stop();
				}
				if((null != _rapidPFX))
				{
					_rapidPFX.gameObject.GetComponent<ParticleSystem>().Stop();
				}
				if((null != _splitPFX))
				{
					_splitPFX.gameObject.GetComponent<ParticleSystem>().Stop();
				}
				break;
				
			case ArrowType.ExplosiveArrow:
				if(_explosivePFX == null)
				{
					_explosivePFX = Instantiate(_explosiveArrowPFX, transform.position, _explosiveArrowPFX.rotation);
				}
				else
				{
					_explosivePFX.gameObject.GetComponent<ParticleSystem>().Play();
				}
				if((null != _rapidPFX))
				{
					_rapidPFX.gameObject.GetComponent<ParticleSystem>().Stop();
				}
				if((null != _splitPFX))
				{
					_splitPFX.gameObject.GetComponent<ParticleSystem>().Stop();
				}
				break;
			case ArrowType.RapidArrow:
				if(_rapidPFX == null)
				{
					_rapidPFX = Instantiate(_rapidArrowPFX, transform.position, _rapidArrowPFX.rotation);
				}
				else
				{
					_rapidPFX.gameObject.GetComponent<ParticleSystem>().Play();
				}
				if((null != _explosivePFX))
				{
					_explosivePFX.gameObject.GetComponent<ParticleSystem>().Stop();
				}
				if((null != _splitPFX))
				{
					_splitPFX.gameObject.GetComponent<ParticleSystem>().Stop();
				}
				break;
			case ArrowType.SplitArrow:
				if(_splitPFX == null)
				{
					_splitPFX = Instantiate(_splitArrowPFX, transform.position, _splitArrowPFX.rotation);
				}
				else
				{
					_splitPFX.gameObject.GetComponent<ParticleSystem>().Play();
				}

				if((null != _rapidPFX))
				{
					_rapidPFX.gameObject.GetComponent<ParticleSystem>().Stop();
				}
				if((null != _explosivePFX))
				{
					_explosivePFX.gameObject.GetComponent<ParticleSystem>().Stop();
				}
				break;
		}
	}
	
	/// <summary>
	/// Kills are counted only for the multi-kill bonus, which only explosive arrows award here.
	/// </summary>
	private void KillCloseEnemies()
	{
		//  get all the AI that are currently in the scene
		GameObject[] allAIUnits = GameObject.FindGameObjectsWithTag("AIUnit");
		
		//  radius from arrow that is acceptable to call the second explosion
		var killRadius = 5.0f;
		
		//  get the arrow position in world space
		var currArrowPos = transform.position;
		
		int numKills = 0;
		
		//  loop all the enemy AI
		foreach (var obj in allAIUnits) 
		{
			//  get the ai archer's position in world space
			var currEnemyPos = obj.transform.position;
			
			//  get the dist from the arrow to the ai archer
			var dir = currEnemyPos - currArrowPos;
			var distFromToEnemy = Vector3.Distance(obj.transform.position, currArrowPos);
			if (distFromToEnemy < killRadius)
			{
				//  Kill enemy the kill enemy - outcome guaranteed
				obj.SendMessage("ReduceHealth", 10000);
				numKills++;
			}
		}
		
		if(_currArrowType == ArrowType.ExplosiveArrow)
		{
			MoreThanOneKillGrats(numKills);
		}
	}


	GameObject textObj = null;

	void MoreThanOneKillGrats(int killedAICnt)
	{
		// Only one bonus popup per arrow; once textObj exists, later calls award nothing.
		if(textObj == null)
		{
			// Thresholds: 2 kills give the double bonus (100), 3 the triple (150), 4 or more the
			// multi bonus (200); 0 or 1 gives nothing.
			if(killedAICnt > 3)
			{
				textObj = Instantiate(Resources.Load("EconomyVisual"), transform.position, Quaternion.identity) as GameObject;
				textObj.GetComponent<EconomyVisual>().text = "200";
				GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddBonus(BonusType.eBT_MultiKill);
			}
			else if(killedAICnt > 2)
			{
				textObj = Instantiate(Resources.Load("EconomyVisual"), transform.position, Quaternion.identity) as GameObject;
				textObj.GetComponent<EconomyVisual>().text = "150";
				GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddBonus(BonusType.eBT_TripleKill);
			}
			else if(killedAICnt > 1)
			{
				textObj = Instantiate(Resources.Load("EconomyVisual"), transform.position, Quaternion.identity) as GameObject;
				textObj.GetComponent<EconomyVisual>().text = "100";
				GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddBonus(BonusType.eBT_DoubleKill);
			}
		}
	}

	public void SetTGPos(Vector3 pos)
	{
		TGSpawned.position = pos;
	}
	
	public Transform GetTG()
	{
		return TGSpawned;
	}
	
	/// <summary>
	/// Particles are stopped and cleared before being destroyed so no emitted particles linger
	/// after the arrow is gone.
	/// </summary>
	private void KillParticles()
	{
		if((null != _explosivePFX))
		{
			_explosivePFX.gameObject.GetComponent<ParticleSystem>().Stop();

			_explosivePFX.gameObject.GetComponent<ParticleSystem>().Clear();

			Destroy(_explosivePFX.gameObject);
		}
		if((null != _rapidPFX))
		{
			_rapidPFX.gameObject.GetComponent<ParticleSystem>().Stop();

			_rapidPFX.gameObject.GetComponent<ParticleSystem>().Clear();

			Destroy(_rapidPFX.gameObject);
		}
		if((null != _splitPFX))
		{
			_splitPFX.gameObject.GetComponent<ParticleSystem>().Stop();
		
			_splitPFX.gameObject.GetComponent<ParticleSystem>().Clear();

			Destroy(_splitPFX.gameObject);
		}
	}

	private void SplitArrows()
	{
		GameObject[] allAIUnits = GameObject.FindGameObjectsWithTag("AIUnit");
		
		//  loop all the enemy AI
		int numKills = 0;
		foreach (var obj in allAIUnits) 
		{
			if(obj.GetComponent<AIHealth>()!=null)
			{
				if(obj.GetComponent<AIHealth>().GetUnderSplitShot()==true)
				{
					//  spawn Arrow from the prefab 
					Transform spawnedArrow = (Transform) Instantiate(_player.GetComponent<KCDNController>().GetArrowPrefab(),
				                     transform.position, transform.rotation);
					
					//  spawned arrow will have TG attached as well
					spawnedArrow.SendMessage("SetArrowType", ArrowType.SplitArrow);
					// The child arrow targets the enemy's Root/Chr_Root_J node, which must exist
					// in the enemy hierarchy.
					spawnedArrow.GetComponent<HL_Arrow>().SetProgressor(1, obj.transform.Find("Root").Find("Chr_Root_J").position);

					spawnedArrow.GetComponent<TrailRenderer>().enabled = true;

					spawnedArrow.GetComponent<TrailRenderer>().time = .9f;
					spawnedArrow.GetComponent<TrailRenderer>().endWidth = .1f;

					numKills++;
				}
			}
		}

		// Counts split children spawned, not confirmed kills, so the bonus is paid at launch.
		MoreThanOneKillGrats(numKills);
	}

	#endregion // SPECIAL_ARROW_BEHAVIOR


	public AudioClip m_ExplosiveSound;
}
