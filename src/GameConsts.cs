/*
 * Groups shared enums and the key strings used with PlayerPrefs, so code that reads a preference
 * and code that writes it can share one spelling.
 */
using UnityEngine;

public class GameConsts 
{
	
	public class Enums
	{
		public enum ButtonSounds
		{
			_buttonClick
		}
		
		/// <summary>
		/// The members take implicit values starting at 0 for Login, so reordering them changes
		/// their integer values.
		/// </summary>
		public enum RewardType
		{
			Login,
			Sharing,
			Invite,
			ArcherKillCount,
			ArmoredArcherKillCount,
			SpearmenKillCount,
			BomberKillCount,
			AxemenKillCount,
			ArmoredAxemenKillCount,
			HeadShots,
		}
	}
	
	public class PlayerPrefStrings
	{
		public const string shootingMechanismType = "ShootingType";
		public const string isAppRunningForFirstTime = "IsThisRunForTheFirstTime";
		public const string totalCoins = "TotalCoins";
		public const string sound = "sound";
		public const string music = "music";
		public const string courtRoom_Lvl05_unlock = "CourtRoom_Lvl05_unLock";
		public const string healthPresentUpgrade = "healthPresentUpgrade";
		public const string bowPresentUpgrade = "bowPresentUpgrade";
        
	}
}
