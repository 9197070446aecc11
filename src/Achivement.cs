/*
 * Shows a one-time achievement popup and pays a coin bonus the first time each achievement is
 * unlocked, storing unlocked state and the coin total in PlayerPrefs. Start copies the
 * inspector-assigned prefab, icons and titles into static fields so the static unlock method can
 * be called from anywhere. Until Start has run, the titles are null and unlock does nothing.
 * unlock turns the enum value into one index that selects the title, the icon and the coin bonus.
 */
using UnityEngine;

public class Achivement : MonoBehaviour {
	
	public GameObject inGameAchivement;
	private  static GameObject staticAchivment;
	public Texture[] icons;
	public static Texture[] scriptIcons;
	private static string[] achiveStrings;
	/// <summary>
	/// Enum order is the index into strings, icons and the bonus switch, so all three must stay in
	/// the same order.
	/// </summary>
	public enum achivements{Firstblood,DronaTutelage,Bloodlust,Betweentheeyes,Rampage,Bombsaway,Oneforall,Highstrung
		,Indomitable,Reignofterror,Hellfire,Theenemyofmyenemy,Disposable,Fallofthetitan,Allthekingsmen,Enemyatthegates,Gearedup,WrathofRana};
	
	private string[] strings = {"First blood","Drona's Tutelage","Bloodlust","Between the eyes"
		,"Rampage","Bombs away","One for all","Highstrung","Indomitable","Reign of terror",
				"Hellfire","The enemy of my enemy","Disposable","Fall of the titan","All the kings men"
			,"Enemy at the gates","Geared up!","Wrath of Rana"};
	

	

	void Start () {
		staticAchivment = inGameAchivement;
		scriptIcons = icons;
		achiveStrings = strings;

	}

	public static void unlock(achivements eStates)
	{
		callAchivement((int)eStates);
	}
	static void callAchivement(int i)
	{
		// The title doubles as the PlayerPrefs key, and a stored 1 means already unlocked, so
		// repeat calls for the same achievement skip everything below.
		if(achiveStrings!=null&&PlayerPrefs.GetInt(achiveStrings[i])!=1)
		{
        
			externalIntergrations.destoryBanner();
			GameObject gObj=(GameObject)Instantiate(staticAchivment);
			inGameAchivementBlock blockScript=gObj.GetComponent<inGameAchivementBlock>();
			blockScript.titleText.text=achiveStrings[i];
			blockScript.iconRender.material.mainTexture=scriptIcons[i];
			PlayerPrefs.SetInt(achiveStrings[i],1);
			PlayerPrefs.SetInt ("visitAchievement", PlayerPrefs.GetInt("visitAchievement") + 1);
			// The popup fades to transparent over the same 4 seconds after which it is destroyed.
			Destroy(gObj,4f);
			iTween.FadeTo(gObj,0f,4f);
			// Example: with 1000 stored coins, unlocking Bloodlust (index 2) stores 4000.
			int currentAmt = PlayerPrefs.GetInt("TotalCoins");
			
			switch(i)
			{
			case 0: //First blood
				currentAmt += 200;
				break;
			case 1: //Drona's Tutelage
				currentAmt += 200;
				break;
			case 2: //Bloodlust
				currentAmt += 3000;
				break;
			case 3: //Bewteen the eyes
				currentAmt += 1500;
				break;
			case 4: //Rampage
				currentAmt += 2000;
				break;
			case 5: //Bombs Away
				currentAmt += 1800;
				break;
			case 6: //One for all
				currentAmt += 1500;
				break;
			case 7: //Highstrung
				currentAmt += 1200;
				break;
			case 8: //Indomitable
				currentAmt += 2000;
				break;
			case 9: //Reign of terror
				currentAmt += 2800;
				break;
			case 10: //Hellfire
				currentAmt += 5000;
				break;
			case 11: //Enemy of my enemy
				currentAmt += 2000;
				break;
			case 12: //Disposable
				currentAmt += 1500;
				break;
			case 13: //Fall of the Titans
				currentAmt += 700;
				break;
			case 14: //All the Kings men
				currentAmt += 5000;
				break;			
			case 15: //Enemy at the gates
				currentAmt += 5000;
				break;
			case 16: //Geared up
				currentAmt += 5000;
				break;
			case 17: //Wrath of Rana
				currentAmt += 2000;
				break;
			}
			
			PlayerPrefs.SetInt("TotalCoins", currentAmt);
			
		}
	}


	void Updates () {
	}
}
