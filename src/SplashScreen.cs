/*
 * Splash sequence that shows each logo alone for timeperlogo seconds. Once the config file version
 * check is done it loads the intro scene, and until then it shows a loading screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashScreen : MonoBehaviour
{
	public string m_NextLevel;
	public float timeperlogo;

	public GameObject[] logos;

	private int currentIndex;

	private GameObject loadingScreen;

	public Texture Screen1Texture;
	public Texture Screen2TExture;
	public Texture Screen3TExture;

	private Texture CurrentScreenTexture;
	private Rect m_ScreenRect;

	private int ScreenIndex;
	private float ScreenDelay;
	private float ScreenDelayCounter;
	private float ScreenFadeInValue;
	private float ScreenFadeOutValue;
	private bool FadeIn;
	private bool FadeOut;
	private bool Skip;
	bool canGoToNextScene = false;
	bool canEanbleLoadingText = false;

	float timer;

	void Start()
	{
		ScreenIndex 		= 0;
		ScreenDelay 		= 3.0f;
		ScreenDelayCounter	= 0.0f;
		ScreenFadeInValue	= 0.0f;
		ScreenFadeOutValue	= 1.0f;
		FadeIn = true;
		FadeOut 			= false;
		Skip				= false;

		loadingScreen = GlobalHelper.FindChildGameObject(transform,"LoadingScreen",true);

		currentIndex = 0;

		ShowCurrentImage (currentIndex);
	}
	
	// Update is called once per frame
	void Update () 
	{

		if (logos != null) {
			timer += Time.deltaTime;
			
			// For example, with three logos and timeperlogo 2, logo 1 appears near 2 s and logo 2
			// near 4 s. Near 6 s the index passes the end of the array and the scene check runs,
			// then it repeats every 2 s until the check is done.
			if (timer > timeperlogo) {
				timer = 0.0f;
				currentIndex++;
				if (logos.Length > currentIndex) {
					ShowCurrentImage (currentIndex);
				} else {

					if(ConfigFileInfo.Instance.IsFilesVersionCheckDone)
						SceneManager.LoadScene("introAnim");
					else
					{
						if(!loadingScreen.activeInHierarchy)
						{
							loadingScreen.SetActive(true);
                        }
					}
				}

			}
		}
	}
	
	private void ShowCurrentImage(int index)
	{
		if (logos != null) {
			for (int i = 0; i < logos.Length; i++) {
				// Only the logo at the index stays active, and an index past the end hides them
				// all.
				logos [i].SetActive (i == index);
			}
		}
	}
}
