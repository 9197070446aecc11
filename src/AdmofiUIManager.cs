/*
 * Draws two columns of test buttons with Unity's immediate-mode GUI: banner buttons at the
 * top-left and interstitial buttons at the top-right. The layout is recomputed on every OnGUI call
 * from the current screen size.
 */
using UnityEngine;

//Add this file to some game object, like its camera, etc.
public class AdmofiUIManager : MonoBehaviour
{
    private string _bannerAdUnitId = "YOUR_BANNER_AD_UNIT_ID";
    private string _interstitialAdUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";

    void OnGUI()
    {
        float y = 5.0f;
        float x = 5.0f;
        // Screens with either side at least 800 pixels get double-size buttons, 320x80 instead of
        // 160x40, so an 800x480 landscape screen gets the large size.
        var buttonWidth = (Screen.width >= 800 || Screen.height >= 800) ? 320 : 160;
        var buttonHeight = (Screen.width >= 800 || Screen.height >= 800) ? 80 : 40;
        var spacer = buttonHeight + 10;

        //Banner part
        if (GUI.Button(new Rect(x, y, buttonWidth, buttonHeight), "Show Ad Banner" ))
        {
        }

		// Writing y += spacer inside the Rect moves each following button down by its height plus
		// 10 pixels, e.g. 50 for small buttons.
		if ( GUI.Button( new Rect( x, y += spacer, buttonWidth, buttonHeight ), "Destroy Banner" ) )
		{
		}

        //Interstitial part
        x = Screen.width - buttonWidth - 5.0f;
        // Resetting y starts the right column at the top again, level with the first banner
        // button.
        y = 5.0f;   //need for landscape
        if (GUI.Button(new Rect(x, y, buttonWidth, buttonHeight ), "Request Interstitial" ))
        {
        }

         if ( GUI.Button( new Rect( x, y += spacer, buttonWidth, buttonHeight ), "Show Interstitial" ) )
            {
            }

        if ( GUI.Button( new Rect( x, y += spacer, buttonWidth, buttonHeight ), "Hide Banner" ) )
        {
        }
    }
}
