/*
 * Shows the level-select state from saved PlayerPrefs. Each frame, Update may set a bonus-level
 * flag and then calls UnlockLevels, which walks the eleven level names by index. Index i pairs
 * with LevelStatDetails[i] and, from index 1 on, with lockObjects[i-1]. For a level whose saved
 * medal rating is 1 to 3, its stats object is shown, its "Medal" child gets MaterialList[rating-1]
 * and its "Time" child gets the saved time as mm:ss.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class levelUnlockControl: MonoBehaviour
{
    /// <summary>
    /// The lock for level i sits at index i-1, since the tutorial at index 0 has none, so at least
    /// ten entries are needed.
    /// </summary>
    public GameObject[] lockObjects;
    /// <summary>
    /// Indexed by medal rating minus one, so ratings 1 to 3 need at least three materials.
    /// </summary>
    public List<Material> MaterialList = new List<Material> ();
    /// <summary>
    /// One stats object per level name, in the same order, so eleven entries are needed.
    /// </summary>
    public List<GameObject> LevelStatDetails = new List<GameObject> ();
    /// <summary>
    /// Each name prefixes the PlayerPrefs keys name+"MedalRating" and name+"Time", and its position
    /// sets the indices used in both lists above.
    /// </summary>
    private string[] ListOfLevelNames = new string[] {"Tutorial_Level",
	"CourtRoom_Lvl01",
	"CourtRoom_Lvl02", 	
	"CourtRoom_Lvl03",
	"CourtRoom_Lvl04",
	"CourtRoom_Lvl05",
	"PalaceGrounds_Lvl01",
	"PalaceGrounds_Lvl02",
	"PalaceGrounds_Lvl03",
	"PalaceGrounds_Lvl04",
	"PalaceGrounds_Lvl05"};

	
	
	
	private void UnlockLevels()
	{
		for (int iLevelRange=0; iLevelRange<ListOfLevelNames.Length;iLevelRange++)
		{
			if(iLevelRange!=0)
			{
				// Only a lock that is still active gets through, and it is switched off at once,
				// so each level's stats are filled in a single time and later frames skip that
				// level.
				if (lockObjects[iLevelRange-1].activeSelf == true)
				{
					
					lockObjects[iLevelRange-1].SetActive(false);
					if (PlayerPrefs.GetInt (ListOfLevelNames[iLevelRange]+"MedalRating") != 0){
						if (PlayerPrefs.GetInt (ListOfLevelNames[iLevelRange]+"MedalRating") < 4 && PlayerPrefs.GetInt (ListOfLevelNames[iLevelRange]+"MedalRating") > 0)//THIS IS SO THAT IF IT ISN'T ACTUALLY AVALIABLE, THE TABLE DOES NOT APPEAR
						{
							LevelStatDetails[iLevelRange].SetActive(true);
							int levelMedalValue = PlayerPrefs.GetInt (ListOfLevelNames[iLevelRange]+"MedalRating");
							// Stays empty when no time is saved, which leaves the Time text blank.
							string levelTime=string.Empty;
							if (PlayerPrefs.HasKey(ListOfLevelNames[iLevelRange]+"Time"))													
							{
								int levelTimeInSeconds= PlayerPrefs.GetInt(ListOfLevelNames[iLevelRange]+"Time");
								int seconds=0;
								int minutes=0;
								// Worked example: 125 seconds gives 125 % 60 = 5 and floor(125 /
								// 60) = 2, shown as "02:05".
								float secondsFloat = levelTimeInSeconds%60f;
								seconds = (int)secondsFloat;
								float minutesFloat = levelTimeInSeconds/60f;
								minutes = Mathf.FloorToInt(minutesFloat);
								string secondString= null;
								if (seconds.ToString().Length<2)
								{
									secondString = seconds.ToString().Insert(0,"0");
								}
								else
								{
									secondString = seconds.ToString();
								}
								string minutesString= null;
								// Pads a single digit with a leading zero; 100 minutes or more
								// show three digits.
								if (minutes.ToString().Length<2)
								{
									minutesString = minutes.ToString().Insert(0,"0");
								}
								else
								{
									minutesString = minutes.ToString();
								}
								levelTime=minutesString+":"+secondString;
							}
	
					
					
						foreach(Transform t in LevelStatDetails[iLevelRange].transform)
						{
							if (t.gameObject.name.Contains("Medal"))
							{
								// A rating of 0 or above 3 never reaches this line, so the index
								// stays within three materials.
								t.GetComponent<Renderer>().material=MaterialList[levelMedalValue-1];
							}
							else if(t.gameObject.name.Contains("Time"))
							{
								t.GetComponent<TextMesh>().text=levelTime;
							}
						}
	  				}
					}
					
				}
			}

			else
			{
				
				
				// The tutorial has no lock to gate it, so this runs every frame and its stats are
				// rewritten each time.
				if (PlayerPrefs.GetInt (ListOfLevelNames[iLevelRange]+"MedalRating") != 0){
					if (PlayerPrefs.GetInt (ListOfLevelNames[iLevelRange]+"MedalRating") < 4 && PlayerPrefs.GetInt (ListOfLevelNames[iLevelRange]+"MedalRating") > 0)//THIS IS SO THAT IF IT ISN'T ACTUALLY AVALIABLE, THE TABLE DOES NOT APPEAR
					{
						LevelStatDetails[iLevelRange].SetActive(true);
						int levelMedalValue = PlayerPrefs.GetInt (ListOfLevelNames[iLevelRange]+"MedalRating");
						string levelTime=string.Empty;
						if (PlayerPrefs.HasKey(ListOfLevelNames[iLevelRange]+"Time"))													
						{
							int levelTimeInSeconds= PlayerPrefs.GetInt(ListOfLevelNames[iLevelRange]+"Time");
							int seconds=0;
							int minutes=0;
							float secondsFloat = levelTimeInSeconds%60f;
							seconds = (int)secondsFloat;
							float minutesFloat = levelTimeInSeconds/60f;
							minutes = Mathf.FloorToInt(minutesFloat);
							string secondString= null;
							if (seconds.ToString().Length<2)
							{
								secondString = seconds.ToString().Insert(0,"0");
							}
							else
							{
								secondString = seconds.ToString();
							}
							string minutesString= null;
							if (minutes.ToString().Length<2)
							{
								minutesString = minutes.ToString().Insert(0,"0");
							}
							else
							{
								minutesString = minutes.ToString();
							}
							levelTime=minutesString+":"+secondString;
						}


					
						foreach(Transform t in LevelStatDetails[iLevelRange].transform)
						{
							if (t.gameObject.name.Contains("Medal"))
							{
								t.GetComponent<Renderer>().material=MaterialList[levelMedalValue-1];
							}
							else if(t.gameObject.name.Contains("Time"))
							{
								t.GetComponent<TextMesh>().text=levelTime;
							}
						}
					}
				}
			}
		}
	}
	
	void Start () 
	{		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Rewrites the flag on every frame while the condition holds; nothing in this class reads
		// it back.
		if (PlayerPrefs.GetInt("PalaceGrounds_Lvl01")==1) // this is to unlock bonus levels
		{
			PlayerPrefs.SetInt("CourtRoom_Lvl05_unLock",1);
		}
		// Runs every frame; after the first pass every lock is inactive, so only the tutorial
		// entry is still rewritten.
		UnlockLevels();
		
		
	}
	
	void OnGUIs()
	{	
	}

}
