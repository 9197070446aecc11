/*
 * Captures the rendered screen to PNG files when the K key is pressed or TakeHiResShot is called.
 * The request only sets a flag, and the capture happens in the camera's post-render coroutine
 * after the frame has finished. Each request writes three files to a timestamped path, one for
 * each configured width and height pair, and then clears the flag.
 */
using UnityEngine;
using System.Collections;

public class HiResScreenShots : MonoBehaviour
{
    public int resWidth = 2550;
    public int resHeight = 3300;
    public int resWidth1 = 2550;
    public int resHeight1 = 3300;
    public int resWidth2 = 2550;
    public int resHeight2 = 3300;

    private bool takeHiResShot = false;

    // Use this for initialization
    void Start()
    {
        // Keeps this component alive across scene loads so captures can still be requested after
        // the scene changes.
        DontDestroyOnLoad(this);   
    }

    public static string ScreenShotName(int width, int height)
    {
		// The timestamp is only precise to the second, so two captures in the same second with the
		// same size get the same name.
		return string.Format("{0}/screenshots/screen_{1}x{2}_{3}.png", 
                             "D:", 
                             width, height, 
                             System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));
    }

    public void TakeHiResShot()
    {
        takeHiResShot = true;
    }

    void Update()
    {
        if (Input.GetKeyDown("k"))
        {
            takeHiResShot = true;
        }
    }

    IEnumerator OnPostRender()
    {
        // Waiting for the end of the frame means ReadPixels copies a completely rendered frame.
        yield return new WaitForEndOfFrame();

        if (takeHiResShot)
        {
            Texture2D screenShot = new Texture2D(resWidth, resHeight, TextureFormat.RGB24, false);
            screenShot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);

            byte[] bytes = screenShot.EncodeToPNG();
            string filename = ScreenShotName(resWidth, resHeight);
            // Only the first write creates the directory, because all three names share the same
            // folder.
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(filename));
            System.IO.File.WriteAllBytes(filename, bytes);


            //second screenshot 
            screenShot = new Texture2D(resWidth1, resHeight1, TextureFormat.RGB24, false);
            screenShot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);

            bytes = screenShot.EncodeToPNG();

            filename = ScreenShotName(resWidth1, resHeight1);
            System.IO.File.WriteAllBytes(filename, bytes);

            //third screenshot 
            screenShot = new Texture2D(resWidth2, resHeight2, TextureFormat.RGB24, false);
            screenShot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);

            bytes = screenShot.EncodeToPNG();

            filename = ScreenShotName(resWidth2, resHeight2);
            System.IO.File.WriteAllBytes(filename, bytes);

            Debug.Log(string.Format("Took screenshot to: {0}", filename));
            // Clearing the flag limits each request to one set of three files.
            takeHiResShot = false;
        }
    }
}
