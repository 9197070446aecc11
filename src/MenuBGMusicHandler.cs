/*
 * Plays the attached AudioSource while the "music" preference is 1 and stops it otherwise,
 * checking every frame so a changed setting takes effect at once. On the two palace grounds levels
 * it also shows a one-time "Destroy Catapults" message once the player has a cover point, or
 * spawns the catapult tutorial once before that.
 */
using UnityEngine;

public class MenuBGMusicHandler : MonoBehaviour 
{
	private GameObject KochaaDIyaaaanCharacter;
    private bool displayCatapultGratification = true;
    private bool isTutorialMessageShown = false;


	void Start () 
	{
		KochaaDIyaaaanCharacter = GameObject.FindGameObjectWithTag("Player");

        // Music defaults to on the first time, so the GetInt check in Update finds 1.
        if (!PlayerPrefs.HasKey("music"))
            PlayerPrefs.SetInt("music", 1);
	}

	void Update () 
	{
        if (Application.loadedLevelName == "PalaceGrounds_Lvl04" || Application.loadedLevelName == "PalaceGrounds_Lvl05")
        {
            if(displayCatapultGratification)
            {
                if (KochaaDIyaaaanCharacter.GetComponent<KCDNController>().GetCurrCoverPt() != null)
                {
                    KochaaDIyaaaanCharacter.GetComponent<PlayerGratification>().GratificationMessage("Destroy Catapults", 80, 25);
                    displayCatapultGratification = false;
                }
                else if (!isTutorialMessageShown)
                {
                    Instantiate(Resources.Load("CatapultTutorial"), this.transform.position, Quaternion.identity);
                    isTutorialMessageShown = true;
                }
            }
        }

        if (PlayerPrefs.GetInt("music") == 1)
        {
            if (!GetComponent<AudioSource>().isPlaying)
            {
                GetComponent<AudioSource>().PlayDelayed(0.1f);
            }
        }
        else
        {
            GetComponent<AudioSource>().Stop();
        }

	}
}
