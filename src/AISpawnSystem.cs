/*
 * Spawns enemy units wave by wave and sends the player the Level Complete message and Victory
 * state once the waves are cleared or the level's catapults are gone. Update cycles through three
 * states. While m_ShouldBeginSpawn is false, HandleSpawnDelay counts down a delay. Once it is
 * true, SpawnAI creates one unit and usually clears the flag again, so the next unit waits
 * m_SpawnGap. After a wave's last unit, Update waits until every unit of that wave is destroyed
 * and then moves to the next wave. The serialized Waves entries are changed in place, because
 * m_WaveSpawnDelay is overwritten during spawning.
 */
using UnityEngine;
public class AISpawnSystem:MonoBehaviour {
	public GameObject[] m_AIPrefabs;
	public Waves[] m_AIWaves;
	/// <summary>
	/// Number shown in the "Wave N" message. It starts at 1 and rises each time a wave finishes
	/// spawning, also across infinite restarts.
	/// </summary>
	int m_WaveCounter=1;
	GameObject[] m_CurrentWave;
	bool m_ShouldBeginSpawn;
	bool m_IsSpawnComplete;
	int m_CurrentAIWaveIndex;
	int m_CurrentSpawnIndex;
	float m_ElapsedBeforeSpawn;
	public float m_SpawnDelayForEachAI=1.5f;
	float m_SpawnGap;
	public bool m_InfiniteSpawn;
	bool m_displayLevelEndGratification;
	/// <summary>
	/// True only during the final wave when exactly one counted unit is alive.
	/// CheckForLastPlayerAlive recomputes it on every unpaused frame.
	/// </summary>
	bool isLastAIPlayerInCurrentWave=false;
	public bool IsLastAIPlayerInCurrentWave {
		get{return isLastAIPlayerInCurrentWave;}}
	public TutorialUIMgr tutorialUIManager;
	three3dHud hudObj;
	bool tutorialLevelLoaded=false;
	bool tutorialPopupCalled=false;
	public GameObject CatapultRefLvl4;
	public GameObject CatapultRefLvl5;
	public GameObject CatapultRefLvl6;
	/// <summary>
	/// Units spawned so far in the current wave. It resets when a wave is cleared, and the tutorial
	/// popups check it.
	/// </summary>
	int spawnedAICount;
	void Start() {
		isLastAIPlayerInCurrentWave=false;
		m_CurrentAIWaveIndex=0;
		m_CurrentSpawnIndex=0;
		m_IsSpawnComplete=false;
		m_ShouldBeginSpawn=true;
		for(int i=0;i<m_AIPrefabs.Length;i++) {
			if(m_AIPrefabs[i]==null) {
				Debug.LogError("All AI Prefabs not set");
				m_ShouldBeginSpawn=false;
			}
		}
		// Expands the prefab list to eight slots, with slot i and slot i+4 holding the same
		// prefab, so an AI type cast to int in SpawnAI can index 0 to 7. For example, a type value
		// of 6 spawns TempArray[2]. The inspector array needs at least four entries.
		GameObject[] TempArray=m_AIPrefabs;
		m_AIPrefabs=new GameObject[8];
		for(int i=0;i<m_AIPrefabs.Length;i++) {
			if(i<4) {
				m_AIPrefabs[i]=TempArray[i];
			} else {
				m_AIPrefabs[i]=TempArray[i-4];
			}
		}
		// A positive delay on the first wave starts in the waiting state, so HandleSpawnDelay
		// holds back the first unit for that long.
		if(m_AIWaves[0]!=null) {
			if(m_AIWaves[0].m_WaveSpawnDelay>0) {
				m_ShouldBeginSpawn=false;
			}
		} else {
			Debug.LogError("No waves to spawn");
			m_ShouldBeginSpawn=false;
		}
		// Picked once per level. With the default 1.5, every gap between units in a wave is one
		// fixed value between 1.5 and 2.0 seconds.
		m_SpawnGap=Random.Range(m_SpawnDelayForEachAI,m_SpawnDelayForEachAI+0.5f);
		m_CurrentWave=new GameObject[m_AIWaves[m_CurrentAIWaveIndex].m_NumberOfAI.Length];
		hudObj=GameObject.FindGameObjectWithTag("UIHealthCam").GetComponent<three3dHud>();
		if(Application.loadedLevelName=="Tutorial_Level") {
			tutorialLevelLoaded=true;
		} else {
			tutorialLevelLoaded=false;
		}
	}
	bool CheckIfCataPultDestroyedInLevel4() {
		if(Application.loadedLevelName.Contains("PalaceGrounds_Lvl04")&&CatapultRefLvl4.GetComponent<Catapult>().GetCatapultModelTransform()==null) {
			return true;
		}
		return false;
	}
	bool CheckIfCataPultDestroyedInLevel5() {
		if(Application.loadedLevelName.Contains("PalaceGrounds_Lvl05")&&CatapultRefLvl5.GetComponent<Catapult>().GetCatapultModelTransform()==null&&CatapultRefLvl6.GetComponent<Catapult>().GetCatapultModelTransform()==null) {
			return true;
		}
		return false;
	}
	bool ShowWaveGratification=false;
	void Update() {
		if(GameStateManager.GetInstance().IsGamePaused()) {
			return;
		}
		// The catapult checks are skipped for the first three seconds after load. Once a check
		// passes, Level Complete shows once, but the Victory state message is sent on every later
		// frame.
		if(Time.timeSinceLevelLoad>3) {
			if(CheckIfCataPultDestroyedInLevel4()||CheckIfCataPultDestroyedInLevel5()) {
				if(m_displayLevelEndGratification==false) {
					GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerGratification>().GratificationMessage("Level Complete");
					m_displayLevelEndGratification=true;
				}
				GameObject.FindGameObjectWithTag("Player").SendMessage("ChangePlayerState",KCDNController.CharacterState.Victory);
			}
		}
		if(m_ShouldBeginSpawn) {
			if(!m_IsSpawnComplete) {
				SpawnAI();
			} else {
				bool AreWavesComplete=false;
				tutorialPopupCalled=false;
				// AreWavesComplete becomes true if any slot still holds a unit. Destroyed Unity
				// objects compare equal to null, so the wave counts as cleared only when every
				// slot reads null.
				for(int i=0;i<m_CurrentWave.Length;i++) {
					if(m_CurrentWave[i]!=null) {
						AreWavesComplete=true;
					}
				}
				if(!AreWavesComplete) {
					m_CurrentAIWaveIndex++;
					spawnedAICount=0;
					// Past the last wave there are two outcomes. With m_InfiniteSpawn, play
					// restarts at wave 0, whose delay SpawnAI already set to 0, so it begins on
					// the next frame. Otherwise the player gets Level Complete and Victory. Either
					// way the level's unlock key is written to PlayerPrefs.
					if(m_CurrentAIWaveIndex>=m_AIWaves.Length) {
						if(m_InfiniteSpawn) {
							m_CurrentAIWaveIndex=0;
							m_ShouldBeginSpawn=false;
							m_IsSpawnComplete=false;
							m_CurrentWave=new GameObject[m_AIWaves[m_CurrentAIWaveIndex].m_NumberOfAI.Length];
							m_CurrentSpawnIndex=0;
						} else {
							if(m_displayLevelEndGratification==false) {
								GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerGratification>().GratificationMessage("Level Complete");
								m_displayLevelEndGratification=true;
							}
							GameObject.FindGameObjectWithTag("Player").SendMessage("ChangePlayerState",KCDNController.CharacterState.Victory);
						}
						PlayerPrefs.SetInt(Application.loadedLevelName+"_unLock",1);
					} else {
						// Clearing m_ShouldBeginSpawn sends the next frames through
						// HandleSpawnDelay, which waits the new wave's configured m_WaveSpawnDelay
						// before its first unit.
						m_ShouldBeginSpawn=false;
						m_IsSpawnComplete=false;
						m_CurrentWave=new GameObject[m_AIWaves[m_CurrentAIWaveIndex].m_NumberOfAI.Length];
						m_CurrentSpawnIndex=0;
					}
				}
			}
		} else {
			HandleSpawnDelay();
		}
		// Tutorial only. When exactly one unit of the second-to-last or last wave is out, the
		// power-up popup opens once that unit's isEnemyVisible is true, with false for the former
		// wave and true for the latter. The first unit must carry an Archer component. The
		// PlayerPrefs counts are written on every such frame, whether or not the enemy is visible.
		if(tutorialLevelLoaded&&!tutorialPopupCalled) {
			if(m_CurrentAIWaveIndex==m_AIWaves.Length-2&&spawnedAICount==1) {
				if(m_CurrentWave[0].GetComponent<Archer>().isEnemyVisible) {
					tutorialPopupCalled=true;
					tutorialUIManager.ShowTutorialPowerupPopup(false);
				}
				PlayerPrefs.SetInt("catapultCount",1);
			} else if(m_CurrentAIWaveIndex==m_AIWaves.Length-1&&spawnedAICount==1) {
				if(m_CurrentWave[0].GetComponent<Archer>().isEnemyVisible) {
					tutorialPopupCalled=true;
					tutorialUIManager.ShowTutorialPowerupPopup(true);	
				}
				PlayerPrefs.SetInt("reginofFireCount",1);
			}
		}
		CheckForLastPlayerAlive();
	}
	void CancelAction() {
	}
	/// <summary>
	/// Counts only during the final wave, and only once at least half of its units have spawned,
	/// using integer division. For example, with 5 units Length/2 is 2, so counting starts after
	/// two spawns; before that liveCount stays 0 and the flag is false.
	/// </summary>
	void CheckForLastPlayerAlive() {
		int liveCount=0;
		if(m_CurrentAIWaveIndex<m_AIWaves.Length-1) {
			isLastAIPlayerInCurrentWave=false;
			return;
		}
		for(int i=0;i<m_CurrentWave.Length;i++) {
			if(m_CurrentWave[i]!=null&&m_CurrentSpawnIndex>=m_CurrentWave.Length/2) {
				liveCount++;
			}
		}
		Debug.Log("AISpawnSystem::CheckForLastPlayerAlive:: liveCount:"+liveCount);
		if(liveCount==1) {
			isLastAIPlayerInCurrentWave=true;
		} else {
			isLastAIPlayerInCurrentWave=false;
		}
	}
	/// <summary>
	/// Adds unpaused frame time until it reaches the current wave's m_WaveSpawnDelay, then resets
	/// the timer and reopens spawning. The comparison runs before the addition, so a delay of 0
	/// passes on the first call. The index check stops it from reading past the last wave.
	/// </summary>
	void HandleSpawnDelay() {
		if(m_CurrentAIWaveIndex<m_AIWaves.Length) {
			if(m_AIWaves[m_CurrentAIWaveIndex].m_WaveSpawnDelay<=m_ElapsedBeforeSpawn) {
				m_ShouldBeginSpawn=true;
				m_ElapsedBeforeSpawn=0.0f;
			} else {
				m_ElapsedBeforeSpawn+=Time.deltaTime;
			}
		}
	}
	/// <summary>
	/// Each call spawns one unit, the m_CurrentSpawnIndex-th entry of the current wave, at a random
	/// spawn point of that wave.
	/// </summary>
	void SpawnAI() {
		if(m_CurrentAIWaveIndex>=0) {
			Transform CurrentSpawnPoint=m_AIWaves[m_CurrentAIWaveIndex].GetRandomSpawnPoint();
			m_CurrentWave[m_CurrentSpawnIndex]=Instantiate(m_AIPrefabs[(int)m_AIWaves[m_CurrentAIWaveIndex].m_NumberOfAI[m_CurrentSpawnIndex].m_AIType],CurrentSpawnPoint.position,Quaternion.identity) as GameObject;
			// Spawn points whose names contain both "Tower" and "Spawn" get a unit scaled to 1.3
			// and flagged as a tower unit. Armored and plain variants of a kind use the same
			// component class.
			if(CurrentSpawnPoint.gameObject.name.Contains("Tower")&&CurrentSpawnPoint.gameObject.name.Contains("Spawn")) {
				m_CurrentWave[m_CurrentSpawnIndex].transform.localScale=new Vector3(1.3f,1.3f,1.3f);
				switch(m_AIWaves[m_CurrentAIWaveIndex].m_NumberOfAI[m_CurrentSpawnIndex].m_AIType) {
				case AITypes.AIT_Archer:
					m_CurrentWave[m_CurrentSpawnIndex].GetComponent<Archer>().SetTowerUnit=true;
					break;
				case AITypes.AIT_Axemen:
					m_CurrentWave[m_CurrentSpawnIndex].GetComponent<Axemen>().SetTowerUnit=true;
					break;
				case AITypes.AIT_Bombers:
					m_CurrentWave[m_CurrentSpawnIndex].GetComponent<Bomber>().SetTowerUnit=true;
					break;
				case AITypes.AIT_Spearmen:
					m_CurrentWave[m_CurrentSpawnIndex].GetComponent<Spearmen>().SetTowerUnit=true;
					break;
				case AITypes.AIT_ArcherArmored:
					m_CurrentWave[m_CurrentSpawnIndex].GetComponent<Archer>().SetTowerUnit=true;
					break;
				case AITypes.AIT_AxemenArmored:
					m_CurrentWave[m_CurrentSpawnIndex].GetComponent<Axemen>().SetTowerUnit=true;
					break;
				case AITypes.AIT_BombersArmored:
					m_CurrentWave[m_CurrentSpawnIndex].GetComponent<Bomber>().SetTowerUnit=true;
					break;
				case AITypes.AIT_SpearmenArmored:
					m_CurrentWave[m_CurrentSpawnIndex].GetComponent<Spearmen>().SetTowerUnit=true;
					break;
				}
			}
			// Attributes are assigned before armor, so SetArmorForUnit runs on a unit that already
			// holds its UnitProperties.
			SendUnitAttributes(m_CurrentSpawnIndex, m_CurrentWave[m_CurrentSpawnIndex]);
			CategorizeArmoredUnits(m_CurrentSpawnIndex, m_CurrentWave[m_CurrentSpawnIndex]);
			m_CurrentSpawnIndex++;
			// Take a 3-unit wave. Unit 0 shows "Wave N" and sets the gap delay, unit 1 sets the
			// gap again, and unit 2 ends the wave. The wave's own delay is then zeroed, so an
			// infinite-mode replay of it starts without waiting. A 1-unit wave takes this branch
			// at once and never shows the Wave message.
			if(m_CurrentSpawnIndex>=m_CurrentWave.Length) {
				ShowWaveGratification=false;
				m_WaveCounter++;
				m_AIWaves[m_CurrentAIWaveIndex].m_WaveSpawnDelay=0;
				m_IsSpawnComplete=true;
			} else {
				if(!ShowWaveGratification) {
					ShowWaveGratification=true;
					GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerGratification>().GratificationMessage("Wave "+m_WaveCounter.ToString());
				}
				// Reusing the wave's m_WaveSpawnDelay as the gap between units lets
				// HandleSpawnDelay time the next spawn.
				m_AIWaves[m_CurrentAIWaveIndex].m_WaveSpawnDelay=m_SpawnGap;
				m_ShouldBeginSpawn=false;
			}
			spawnedAICount++;
		}
	}
	/// <summary>
	/// Only the four armored types get SetArmorForUnit; plain types pass through unchanged.
	/// </summary>
	void CategorizeArmoredUnits(int AIIndex,GameObject AIObject) {
		switch(m_AIWaves[m_CurrentAIWaveIndex].m_NumberOfAI[AIIndex].m_AIType) {
		case AITypes.AIT_ArcherArmored:
			AIObject.GetComponent<Archer>().SetArmorForUnit();
			break;
		case AITypes.AIT_AxemenArmored:
			AIObject.GetComponent<Axemen>().SetArmorForUnit();
			break;
		case AITypes.AIT_BombersArmored:
			AIObject.GetComponent<Bomber>().SetArmorForUnit();
			break;
		case AITypes.AIT_SpearmenArmored:
			AIObject.GetComponent<Spearmen>().SetArmorForUnit();
			break;
		}
	}
	/// <summary>
	/// Gives the unit the AIUnitProperties entry it was spawned from, using the component class
	/// that matches its type.
	/// </summary>
	void SendUnitAttributes(int AIIndex,GameObject AIObject) {
		switch(m_AIWaves[m_CurrentAIWaveIndex].m_NumberOfAI[AIIndex].m_AIType) {
		case AITypes.AIT_Archer:
			AIObject.GetComponent<Archer>().UnitProperties=m_AIWaves[m_CurrentAIWaveIndex].m_NumberOfAI[AIIndex];
			break;
		case AITypes.AIT_Axemen:
			AIObject.GetComponent<Axemen>().UnitProperties=m_AIWaves[m_CurrentAIWaveIndex].m_NumberOfAI[AIIndex];
			break;
		case AITypes.AIT_Bombers:
			AIObject.GetComponent<Bomber>().UnitProperties=m_AIWaves[m_CurrentAIWaveIndex].m_NumberOfAI[AIIndex];
			break;
		case AITypes.AIT_Spearmen:
			AIObject.GetComponent<Spearmen>().UnitProperties=m_AIWaves[m_CurrentAIWaveIndex].m_NumberOfAI[AIIndex];
			break;
		case AITypes.AIT_ArcherArmored:
			AIObject.GetComponent<Archer>().UnitProperties=m_AIWaves[m_CurrentAIWaveIndex].m_NumberOfAI[AIIndex];
			break;
		case AITypes.AIT_AxemenArmored:
			AIObject.GetComponent<Axemen>().UnitProperties=m_AIWaves[m_CurrentAIWaveIndex].m_NumberOfAI[AIIndex];
			break;
		case AITypes.AIT_BombersArmored:
			AIObject.GetComponent<Bomber>().UnitProperties=m_AIWaves[m_CurrentAIWaveIndex].m_NumberOfAI[AIIndex];
			break;
		case AITypes.AIT_SpearmenArmored:
			AIObject.GetComponent<Spearmen>().UnitProperties=m_AIWaves[m_CurrentAIWaveIndex].m_NumberOfAI[AIIndex];
			break;
		}
	}
}
