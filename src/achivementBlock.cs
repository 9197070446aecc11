/*
 * Fills an achievement panel from one comma-separated string, removes its lock when the saved
 * status is 1, and shows a bottom banner four seconds after start.
 */
using UnityEngine;

public class achivementBlock : MonoBehaviour {
    public GameObject lockedObject;

    public TextMesh heading;
    public TextMesh subtext;
    public TextMesh coins;
    public Renderer iconRenderer;
    public Texture icon;
    public string combinedString;

	// Use this for initialization
	void Start () {
        Invoke("showBanner",4.0f);
	}

    void showBanner(){
        externalIntergrations.bannerAtBottom();
    }
    public void initAchivementBlock()
    {

        // Expects at least three comma parts, such as "First Win,Beat a level,50", or the indexing
        // below throws; a missing PlayerPrefs key reads as 0 and keeps the lock.
        string[] mystring = combinedString.Split(',');

        heading.text = mystring[0];
        subtext.text = mystring[1];
        coins.text = mystring[2];
        
        iconRenderer.material.mainTexture = icon;

        int currentStatus = PlayerPrefs.GetInt(gameObject.name);
        if (currentStatus == 1)
        {
            Destroy(lockedObject);
        }
            


    }


}
