/*
 * Runs the loading screen. The Start coroutine outlives the scene change, animates a "loading"
 * label and random tips on timers, then loads the scene named by the static levelToLoadName, which
 * must be set beforehand. Update watches the load operation and destroys the screen once progress
 * reaches 1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class loadingControl: MonoBehaviour
{
    private string levelname;
    /// <summary>
    /// Static so another scene can set it before this one starts; it is read once in Start.
    /// </summary>
    public static string levelToLoadName;
    public TextMesh tipsMesh;
    public TextMesh loadingText;
    private AsyncOperation async;
    /// <summary>
    /// Cycles 1 to 3, but starts at 0, so the first tick changes nothing.
    /// </summary>
    private int count;
    private string[] Tips = new string[12]{" Take cover to avoid getting \n hit by arrows, spears and axes.",
	" Taking cover won't protect \n you from bombs and catapult.",	
	" Dive from cover to cover to \n explore new angles to take out enemies from.",
	" Zoom-in to place more accurate shots.",
	" Use explosive arrows to \n take down siege weapons faster.",
	" Use Split Shot to take \n out multiple enemies at once.",
	" Use Rapid Fire ability to launch a \n barrage of attacks at heavily armoured enemies.",
	" Find yourself outnumbered? Call in support \n abilities to take out entire squads of enemy troops.",
	" Tit for tat. Use your catapult \n support to take out enemy siege weapons.",
	" Purchase weapons and abilities \n in the pause menu any time in the game.",
	" Upgrade armours and bow types in \n the armoury to sustain yourself in battle.",
	" Win extra coins by sharing \n your score with friends on Facebook."
};
	
    //Changes the word "loading" to add sucessive three dots
	private void changeLoadingText()
	{
		if (count==1)
		{
			loadingText.text="loading.";
		}
		if (count==2)
		{
			loadingText.text="loading..";
		}
		if (count==3)
		{
			loadingText.text="loading...";
			// Reset here and then incremented below, so the next tick shows one dot again.
			count=0;
		}
		count+=1;
	}
	
    //Random tips appearence
	private void changeTips()
	{
		// The integer Range excludes its maximum, so any of the twelve tips can come up.
		tipsMesh.text=Tips[UnityEngine.Random.Range(0, Tips.Length)];
	}
	
    //Loads Level
	IEnumerator Start () 
	{
		// Keeps this object and its repeating timers alive after the new scene loads, until Update
		// removes it.
		DontDestroyOnLoad(gameObject);
		
		InvokeRepeating("changeLoadingText", 0f, 0.3f);
        InvokeRepeating("changeTips", 0f, 4f);
		yield return new WaitForSeconds (0.1f);
		
		levelname = levelToLoadName;
		
		// Names under four characters are taken as a build index, e.g. "3" loads scene 3, so such
		// names must be digits.
		if (levelname.Length<4)
		{
			int levelNumber = int.Parse(levelname);
			async = Application.LoadLevelAsync(levelNumber);
		}
		else
		{
			async = Application.LoadLevelAsync(levelname);
		}
        yield return async;
        Debug.Log("Loading complete");		
	}
		
	
    //If loading is done, loading screen gets destroyed from the scene
    void Update()
    {
        // Stays null until Start's 0.1-second wait ends and the load begins.
        if (async != null)
        {
            if (async.progress == 1)
            {
                Destroy(gameObject);
            }
        }         
    }
	
}
