using UnityEngine;

public class customApplication : MonoBehaviour {


    //os there is no proper application
    public static string gotoLevel;
    
	// Use this for initialization
	void Start () {
        // Restores normal time in case a previous scene left the game paused or slowed.
        Time.timeScale = 1f;

	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public static void LoadLevel(string levelName)
    {
        // The target name goes to the loading scene through a static field; the loading scene then
        // loads it.
        loadingControl.levelToLoadName = levelName;
        Application.LoadLevel("loading");
    }

    public static void LoadLevel(int levelIdInteger)
    {
        // The integer id is stored as a string in gotoLevel, not in
        // loadingControl.levelToLoadName.
        gotoLevel = string.Empty + levelIdInteger;
        Application.LoadLevel("loading");

    }
}
