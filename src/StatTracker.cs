/*
 * Tracks kill counts per enemy type, bonus counters and special-weapon usage for the player. The
 * counters are read from PlayerPrefs in OnEnable and written back and saved in OnDisable. Gameplay
 * code calls the Add methods, which bump a counter, add coins to the ScorecardScreen on the same
 * GameObject and trigger achievement or leaderboard checks. Update works out the EnemyOfMyEnemy
 * count by comparing bomber kills and bombs shot with the previous frame. Accuracy is computed on
 * request from the arrows fired and hit.
 */
using UnityEngine;
using Privador;

public class StatTracker : MonoBehaviour 
{
	/// <summary>
	/// Not stored under its own key: OnEnable rebuilds it as the sum of the eight per-type
	/// counters, and AddUnitKill adds one per call.
	/// </summary>
	private int m_TotalKills;
	private int m_ArcherKills;
	private int m_ArmoredArcherKills;
	private int m_SpearmenKills;
	private int m_ArmoredSpearmenKills;
	private int m_BomberKills;
	private int m_ArmoredBomberKills;
	private int m_AxemenKills;
	private int m_ArmoredAxemenKills;

	private int m_HeadshotBonus;
	private int m_DoubleKillBonus;
	private int m_TripleKillBonus;
	private int m_MultiKillBonus;

	/// <summary>
	/// Set to false in Start and never loaded or saved, so it covers only the current lifetime of
	/// this component.
	/// </summary>
	private bool m_IsHealthPotionsUsed;

	private int m_NumLevelsPassed;
	private int m_NumCoinsInCurrentSession;

	/// <summary>
	/// Not loaded or saved, so it starts at zero; Update compares it with m_PreviousBombsShot.
	/// </summary>
	private int m_NumberBombsShot;
	private int m_NumberCatapultsShot;
	private int m_NumberCatapultsUsed;
	private int m_RainOfArrowsUsed;

	private int m_NumberKilledWithRapidArrow;
	private int m_NumberKilledWithSplitArrow;
	private int m_NumberKilledWithExplosiveArrow;

	/// <summary>
	/// These hold the previous frame's values so Update can see what changed during the current
	/// frame.
	/// </summary>
	private int m_PreviousBombsShot;
	private int m_PreviousBombersKilled;
	private int m_EnemyOfMyEnemy;

	private int m_NumArrowsFired;
	private int m_NumArrowsHit;
	/// <summary>
	/// Cached hit ratio from 0 to 1, updated only when GetAccuracy runs with at least one arrow
	/// fired.
	/// </summary>
	private float m_Accuracy;

	private string m_String;

	public Font m_Font;
	public int m_FontSize;

	private GameObject m_Player;

	public int TotalKills {get {return m_TotalKills;}}

	public int GetArcherKillCount()
	{
		return m_ArcherKills;
	}

	public int GetArmoredArcherKillCount()
	{
		return m_ArmoredArcherKills;
	}

	public int GetSpearmenKillCount()
	{
		return m_SpearmenKills;
	}

	public int GetArmoredSpearmenKillCount()
	{
		return m_ArmoredSpearmenKills;
	}

	public int GetBomberKillCount()
	{
		return m_BomberKills;
	}

	public int GetArmoredBomberKillCount()
	{
		return m_ArmoredBomberKills;
	}

	public int GetAxemenKillCount()
	{
		return m_AxemenKills;
	}

	public int GetArmoredAxemenKillCount()
	{
		return m_ArmoredAxemenKills;
	}

	public int GetHeadshotsCount()
	{
		return m_HeadshotBonus;
	}

	// Use this for initialization
	void Start () 
	{
		// Unity calls Start after OnEnable, so the loaded counters are already in place here.
		// AddBonus relies on this object having a PlayerGratification component.
		m_Player = GameObject.FindGameObjectWithTag("Player");
		m_IsHealthPotionsUsed = false;
	}

	void OnEnable()
	{
		// GetInt returns 0 for a missing key, so on a first run every counter starts at zero. The
		// keys must match the ones written in OnDisable.
		m_ArcherKills = PlayerPrefs.GetInt ("ArchersKilled");
		m_ArmoredArcherKills = PlayerPrefs.GetInt ("ArmoredArchersKilled");
		m_SpearmenKills = PlayerPrefs.GetInt ("SpearmenKilled");
		m_ArmoredSpearmenKills = PlayerPrefs.GetInt ("ArmoredSpearmenKilled");
		m_BomberKills = PlayerPrefs.GetInt ("BomberKilled");
		m_ArmoredBomberKills = PlayerPrefs.GetInt ("ArmoredBomberKilled");
		m_AxemenKills = PlayerPrefs.GetInt ("AxemenKilled");
		m_ArmoredAxemenKills = PlayerPrefs.GetInt ("ArmoredAxemenKilled");

		m_TotalKills = m_ArcherKills + m_ArmoredArcherKills +
			m_SpearmenKills + m_ArmoredSpearmenKills + m_BomberKills +
				m_ArmoredBomberKills + m_AxemenKills + m_ArmoredAxemenKills;

		m_HeadshotBonus = PlayerPrefs.GetInt("Hedshots");
		m_NumberKilledWithExplosiveArrow = PlayerPrefs.GetInt("NumberKilledWithExplode");
		m_NumberKilledWithRapidArrow = PlayerPrefs.GetInt("NumberKilledWithRapid");
		m_NumberKilledWithSplitArrow = PlayerPrefs.GetInt("NumberKilledWithSplit");
		m_NumberCatapultsShot = PlayerPrefs.GetInt("Catapults Shot");
		m_DoubleKillBonus = PlayerPrefs.GetInt("DoubleKillsCount");
		m_TripleKillBonus = PlayerPrefs.GetInt("TripleKillsCount");
		m_MultiKillBonus = PlayerPrefs.GetInt("MultiKillsCount");
		// The fired count is set to zero here rather than loaded, although OnDisable saves it. The
		// hit count is left unchanged.
		m_NumArrowsFired = 0;
		m_NumberCatapultsUsed = PlayerPrefs.GetInt("NumCatapultsUsed");
		m_EnemyOfMyEnemy = PlayerPrefs.GetInt("EnemyOfMyEnemy");
		m_RainOfArrowsUsed = PlayerPrefs.GetInt("RainOfArrowsUsed");
	}

	void OnDisable()
	{
		PlayerPrefs.SetInt("ArchersKilled", m_ArcherKills);
		PlayerPrefs.SetInt("ArmoredArchersKilled", m_ArmoredArcherKills);
		PlayerPrefs.SetInt("SpearmenKilled", m_SpearmenKills);
		PlayerPrefs.SetInt("ArmoredSpearmenKilled", m_ArmoredSpearmenKills);
		PlayerPrefs.SetInt("BomberKilled", m_BomberKills);
		PlayerPrefs.SetInt("ArmoredBomberKilled", m_ArmoredBomberKills);
		PlayerPrefs.SetInt("AxemenKilled", m_AxemenKills);
		PlayerPrefs.SetInt("ArmoredAxemenKilled", m_ArmoredAxemenKills);

		PlayerPrefs.SetInt("Hedshots", m_HeadshotBonus);
		PlayerPrefs.SetInt("NumberKilledWithExplode", m_NumberKilledWithExplosiveArrow);
		PlayerPrefs.SetInt("NumberKilledWithRapid", m_NumberKilledWithRapidArrow);
		PlayerPrefs.SetInt("NumberKilledWithSplit", m_NumberKilledWithSplitArrow);
		PlayerPrefs.SetInt("Catapults Shot",  m_NumberCatapultsShot);
		PlayerPrefs.SetInt("DoubleKillsCount", m_DoubleKillBonus);
		PlayerPrefs.SetInt("TripleKillsCount", m_TripleKillBonus);
		PlayerPrefs.SetInt("MultiKillsCount", m_MultiKillBonus);
		PlayerPrefs.SetInt("NumArrowsFired", m_NumArrowsFired);
		PlayerPrefs.SetInt("NumCatapultsUsed", m_NumberCatapultsUsed);
		PlayerPrefs.SetInt("EnemyOfMyEnemy", m_EnemyOfMyEnemy);
		PlayerPrefs.SetInt("RainOfArrowsUsed", m_RainOfArrowsUsed);

		// Writes the stored values to disk so they survive a restart.
		PlayerPrefs.Save();
	}

	// Update is called once per frame
	void Update () 
	{
		//Keeping track of Enemy of my Enemy
		if (m_PreviousBombersKilled < m_BomberKills) //Bombers were killed
		{
			// Adds at most one per frame, and only when bomber kills and bombs shot both rose in
			// the same frame. For example, if bomber kills go from 3 to 5 and bombs shot from 7 to
			// 8, the count rises by one. Armored bomber kills are not compared.
			if (m_PreviousBombsShot < m_NumberBombsShot) //Bombers were shot down by the bombs
			{
				m_EnemyOfMyEnemy++;
			}
		}
		// Snapshots are taken every frame, so a rise is counted only in the frame where it
		// happens.
		m_PreviousBombsShot = m_NumberBombsShot;
		m_PreviousBombersKilled = m_BomberKills;
	}

	public void CheckLeaderboard_Headshots()
	{
		PrivadorGPGS.Instance.PostToLeaderBoards ("Headshots", "YOUR_LEADERBOARD_ID_HEADSHOTS", m_HeadshotBonus);
	}

	public void CheckAchievement_Kills ()
	{
		// "First Blood" unlock 
		if (TotalKills == 1) 
		{
			// Callers increment the total before this check, so a value of 1 means the first kill
			// across all saved sessions.
			PrivadorGPGS.Instance.UnlockAchievement("FirstBlood", "YOUR_ACHIEVEMENT_ID_FIRST_BLOOD");
		}

		// "Blood Lust" estadistica hasta 500 kills
		if (TotalKills <= 500) 
		{
			// Adds one step per kill until the total passes 500. The same pattern caps the other
			// incremental achievements at 100, 10, 10, 50, 5 and 10.
			PrivadorGPGS.Instance.IncrementAchievement("BloodLust", "YOUR_ACHIEVEMENT_ID_BLOOD_LUST", 1);
		}

	}


	public void CheckAchievement_HeadShots ()
	{
		//  "Between the eyes" estadistica hasta 100 hedshoot
		if (m_HeadshotBonus <= 100) 
		{
			PrivadorGPGS.Instance.IncrementAchievement("BetweenTheEyes", "YOUR_ACHIEVEMENT_ID_BETWEEN_THE_EYES", 1);
		}
		
	}

	public void CheckAchievement_KillsExplosiveArrow ()
	{
		Debug.LogError("CheckAchievement_KillsExplosiveArrow");

		// "Bombs away" estadistica hasta 10 flechas bomba
		if (m_NumberKilledWithExplosiveArrow <= 10) 
		{
			PrivadorGPGS.Instance.IncrementAchievement("BombsAway", "YOUR_ACHIEVEMENT_ID_BOMBS_AWAY", 1);
		}
	}

	public void CheckAchievement_KillsRapidFire ()
	{
		// "Highstrung" estadistica hasta 10 flechas rapidas
		if (m_NumberKilledWithRapidArrow <= 10) 
		{
			PrivadorGPGS.Instance.IncrementAchievement("Highstrung", "YOUR_ACHIEVEMENT_ID_HIGHSTRUNG", 1);
		}
	}

	public void CheckAchievement_KillsSplitArrow ()
	{
		// "One for all" estadistica hasta 50
		if (m_NumberKilledWithSplitArrow <= 50) 
		{
			PrivadorGPGS.Instance.IncrementAchievement("OneForAll", "YOUR_ACHIEVEMENT_ID_ONE_FOR_ALL", 1);
		}
	}

	public void CheckAchievement_CatapultShot ()
	{
		// "Fall of Titan" Uncllockear
		if (m_NumberCatapultsShot == 1) 
		{
			// Unlocks only on the first catapult shot, because the counter is incremented just
			// before this check.
			PrivadorGPGS.Instance.UnlockAchievement("FallOfTheTitan", "YOUR_ACHIEVEMENT_ID_FALL_OF_THE_TITAN");
		}
	}

	public void CheckAchievement_ReignOfTerror ()
	{
		// "Reign of Terror" estadist hasta 5
		if (m_RainOfArrowsUsed <= 5) 
		{
			PrivadorGPGS.Instance.IncrementAchievement("ReignOfTerror", "YOUR_ACHIEVEMENT_ID_REIGN_OF_TERROR", 1);
		}
	}

	public void CheckAchievement_Hellfire ()
	{
		// "Hellfire" estadistica hasta 10 caton
		if (m_NumberCatapultsUsed <= 10) 
		{
			PrivadorGPGS.Instance.IncrementAchievement("Hellfire", "YOUR_ACHIEVEMENT_ID_HELLFIRE", 1);
		}
	}

	public void UsedHealthPotion()
	{
		m_IsHealthPotionsUsed = true;
	}
	public bool IsUsedHealthPotion()
	{
		return m_IsHealthPotionsUsed;
	}

	public void AddCatapultUsed()
	{
		m_NumberCatapultsUsed++;
		CheckAchievement_Hellfire();
	}

	public void AddRainOfArrowsUsed()
	{
		m_RainOfArrowsUsed++;
		CheckAchievement_ReignOfTerror();
	}

	public void AddUnitKill(AITypes AIType)
	{
		// Coin rewards rise with the enemy type: 50 for an archer up to 175 for an armored axeman.
		int killBonus = 0;
		switch(AIType)
		{
			case AITypes.AIT_Archer:
				m_ArcherKills++;
				killBonus = 50;
				break;
			case AITypes.AIT_ArcherArmored:
				m_ArmoredArcherKills++;
				killBonus = 75;
				break;
			case AITypes.AIT_Spearmen:
				m_SpearmenKills++;
				killBonus = 75;
				break;
			case AITypes.AIT_SpearmenArmored:
				m_ArmoredSpearmenKills++;
				killBonus = 75;
				break;
			case AITypes.AIT_Bombers:
				m_BomberKills++;
				killBonus = 100;
				break;
			case AITypes.AIT_BombersArmored:
				m_ArmoredBomberKills++;
				killBonus = 100;
				break;
			case AITypes.AIT_Axemen:
				m_AxemenKills++;
				killBonus = 125;
				break;
			case AITypes.AIT_AxemenArmored:
				m_ArmoredAxemenKills++;
				killBonus = 175;
				break;
		}
		// Incremented even when the type matches no case; that kill then earns 0 coins.
		m_TotalKills++;

		CheckAchievement_Kills ();

		// Coins go straight to the ScorecardScreen on this GameObject, so that component must be
		// present.
		gameObject.GetComponent<ScorecardScreen>().m_coinsEarned += killBonus;
	}

	public void AddBonus(BonusType bonusType)
	{
		int bonus = 0;
		switch (bonusType)
		{
			case BonusType.eBT_Headshot:
				m_HeadshotBonus++;
				gameObject.GetComponent<ScorecardScreen>().AddScoreCardData(ScoreCardValues.eSCV_Headshots, 1);
				bonus = 25;
				m_Player.GetComponent<PlayerGratification>().GratificationMessage("Headshot!");

				//checkAchievement
				CheckAchievement_HeadShots();
				// Posts the running headshot total, including saved sessions, every time a
				// headshot is scored.
				CheckLeaderboard_Headshots();

				break;
			case BonusType.eBT_DoubleKill:
				m_DoubleKillBonus++;
				// Double, triple and multi kills all add to the same multi-kill scorecard entry
				// but pay 100, 150 and 200 coins.
				gameObject.GetComponent<ScorecardScreen>().AddScoreCardData(ScoreCardValues.eSCV_MultiKills, 1);
				bonus = 100;
				m_Player.GetComponent<PlayerGratification>().GratificationMessage("Double Kill!!");
			break;
			case BonusType.eBT_TripleKill:
				m_TripleKillBonus++;
				gameObject.GetComponent<ScorecardScreen>().AddScoreCardData(ScoreCardValues.eSCV_MultiKills, 1);
				bonus = 150;
				m_Player.GetComponent<PlayerGratification>().GratificationMessage("Triple Kill!!!");
			break;
			case BonusType.eBT_MultiKill:
				m_MultiKillBonus++;
				gameObject.GetComponent<ScorecardScreen>().AddScoreCardData(ScoreCardValues.eSCV_MultiKills, 1);
				bonus = 200;
				m_Player.GetComponent<PlayerGratification>().GratificationMessage("Multi Kill!!!!");
			break;
		}
		gameObject.GetComponent<ScorecardScreen>().m_coinsEarned += bonus;
	}

	public void AddSpecialEvent(SpecialEventType specialEventType)
	{
		int specialBonus = 0;
		switch (specialEventType)
		{
			case SpecialEventType.eSET_BombShot:
				// This counter drives the EnemyOfMyEnemy check in Update.
				m_NumberBombsShot++;
				specialBonus = 100;
				break;
			case SpecialEventType.eSET_CatapultShot:
				m_NumberCatapultsShot++;	
				specialBonus = 500;

				//check achievement
				CheckAchievement_CatapultShot();
			break;
		}
		gameObject.GetComponent<ScorecardScreen>().m_coinsEarned += specialBonus;
	}

	public void AddKillWithRapid()
	{
		m_NumberKilledWithRapidArrow++;

		//check achievement
		CheckAchievement_KillsRapidFire();
	}

	public void AddKillWithSplit()
	{
		m_NumberKilledWithSplitArrow++;

		//check achievement
		CheckAchievement_KillsSplitArrow();
	}

	public void AddKillWithExplosive()
	{
		m_NumberKilledWithExplosiveArrow++;

		//check achievement
		CheckAchievement_KillsExplosiveArrow();
	}

	public void AddArrowFired()
	{
		m_NumArrowsFired++;
	}

	public void AddArrowHit()
	{
		m_NumArrowsHit++;
	}

	public float GetAccuracy()
	{
		// Returns 0 when no arrows were fired, which avoids dividing by zero. For example, 3 hits
		// from 4 arrows gives 0.75, then 75. The clamp keeps the result at 100 if hits outnumber
		// arrows fired, which can happen because only the fired count is reset in OnEnable.
		if (m_NumArrowsFired > 0)
		{
			m_Accuracy = (float)m_NumArrowsHit/(float)m_NumArrowsFired;
			float newAccuracy = m_Accuracy*(float)100;
			newAccuracy = Mathf.Clamp(newAccuracy, 0, 100);
			return newAccuracy;
		}
		return 0;
	}
}
