/*
 * Downloads a level asset bundle and shows its progress bar, surviving scene loads as a single
 * instance. Start finds the bar's text, base and root objects, hides them, drops duplicates,
 * parents the view under levelMap1 and begins the DownloadLevel coroutine. Update stretches the
 * bar from the download's progress. When the download finishes without error, Update hides the
 * bar, shows the level 2 buttons and stores a PlayerPrefs flag. Pause, resume and quit handlers
 * clear the cache or unload the bundle depending on the static isStarted and m_IsDone flags.
 */
using UnityEngine;
using System.Collections;

public class DownloadAssetBundles : MonoBehaviour {

	private string URL = string.Empty;

	GameObject downloadBar;
	GameObject downloadText;
	GameObject mainObject;
	GameObject downloadBase;
	GameObject level2Buttons;
	
	WWW stream;

	/// <summary>
	/// These flags are static, so they are shared by all instances and outlive a destroyed
	/// duplicate.
	/// </summary>
	public static bool m_IsDone;
	public static bool isStarted;

	Vector3 downloadBarInitSize;
	Vector3 downloadBarInitPos;

	private static DownloadAssetBundles instance;

	AssetBundle bundle;
	WWW internetCheck;

	/// <summary>
	/// Used both as the cache version for LoadFromCacheOrDownload and as the suffix of the
	/// PlayerPrefs key, giving IsDownloadedVersion10.
	/// </summary>
	int versionCode =10;
	public bool justOnce ;

	public static DownloadAssetBundles Get()
	{
		return instance;
	}

	public void Start () 
	{
		downloadBar = this.gameObject;
		downloadText = this.gameObject.transform.parent.Find ("downloading").gameObject;
		mainObject = this.gameObject.transform.root.gameObject;
		downloadBase = mainObject.transform.Find ("base").gameObject;
		downloadBarInitSize = downloadBar.transform.localScale;
		downloadBarInitPos = downloadBar.transform.localPosition;

		DisableView ();
		
		DontDestroyOnLoad (transform.parent);
		
		// The duplicate check comes after DontDestroyOnLoad and DisableView, so even a duplicate
		// hides its view before it is destroyed.
		var obj = FindObjectsOfType (GetType ());
		if (obj.Length > 1) {
			Destroy (this.gameObject);
			return;
		}
		instance = this;
		m_IsDone = false;
		isStarted = false;
		if( level2Buttons == null)
			level2Buttons =  ReturnInstanceOfGameobject.Get();

		mainObject.transform.parent = GameObject.Find ("levelMap1").transform;
		mainObject.transform.localPosition = Vector3.zero;
		justOnce = false;
		StartDownload ();
	}

	public void StartDownload()
	{
		EnableView ();
		StartCoroutine ("DownloadLevel");
		isStarted =  true;
	}

	IEnumerator DownloadLevel() 
	{
		// URL is only taken from the config once the version check is done. Otherwise it stays
		// empty.
		if(BundleVersionChecker.Instance.IsVersionCheckDone && ConfigFileInfo.Instance.assestBundleLink != null)
		{
			URL = ConfigFileInfo.Instance.assestBundleLink[0].ToString();
		}
		
		// A stored 0 means no completed download is recorded. In that state an empty URL shows the
		// connection message instead of downloading.
		if (PlayerPrefs.GetInt("IsDownloadedVersion" + versionCode, 0)==0) 
		{
			if(string.IsNullOrEmpty(URL))
			{
				this.gameObject.GetComponent<Renderer>().enabled = true;
				downloadText.GetComponent<Renderer>().enabled = true;
				downloadText.GetComponent<TextMesh>().text = "Connection to the internet could not be established to download this level.\n Please verify your internet connection";
				downloadBase.GetComponent<Renderer>().enabled = false;
				Caching.CleanCache();
			}
			else
			{
				downloadText.GetComponent<TextMesh>().text = "Downloading Level...Please keep the screen on during Download";
				stream = WWW.LoadFromCacheOrDownload(URL,versionCode);
				yield return stream;
				if(stream.error != null)
				{	
					Debug.LogError("ASSET BUNDLE ERROR"+stream.error);
				}
				
				if(stream.assetBundle != null)
				{
					bundle = stream.assetBundle;
				}
				
			}
		}
		else
		{
			downloadText.GetComponent<TextMesh>().text = "Downloading Level...Please keep the screen on during Download";
			stream = WWW.LoadFromCacheOrDownload(URL,versionCode);
			yield return stream;
			if(stream.error != null)
			{	
				Debug.LogError("ASSET BUNDLE ERROR"+stream.error);
			}
			
			if(stream.assetBundle != null)
			{
				bundle = stream.assetBundle;


				Debug.Log("ScenePaths : "+bundle.GetAllScenePaths()[0]);

			}
		}
	}


	void EnableLevel2Btn()
	{
		mainMenuNew.Instance.level2.SetActive(true);
	}

	public void DisableView()
	{
		this.gameObject.GetComponent<Renderer>().enabled = false;
		downloadText.GetComponent<Renderer>().enabled = false;
		downloadBase.GetComponent<Renderer>().enabled = false;
	}
	public void EnableView()
	{
		this.gameObject.GetComponent<Renderer>().enabled = true;
		downloadText.GetComponent<Renderer>().enabled = true;
		downloadBase.GetComponent<Renderer>().enabled = true;
	}
	public void CancelDownload()
	{
		StopCoroutine ("DownloadLevel");
		stream = null;
		Caching.CleanCache ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (!justOnce) 
		{
			if(!Application.loadedLevelName.Contains("MainMenu"))
			{
				DisableView();
				justOnce = true;
			}
			else
			{
				mainObject.transform.parent = GameObject.Find ("levelMap1").transform;
				mainObject.transform.localPosition = Vector3.zero;
				justOnce = true;
			}
		}

		{
			if(stream!=null)
			{
				if(stream.isDone==false)
				{
					// The bar scales on x by progress and shifts left by half the lost width,
					// which keeps its left edge fixed. For example, a width of 4 at x 0 with
					// progress 0.5 gives a width of 2 at x -1.
					downloadBar.transform.localScale = new Vector3(downloadBarInitSize.x * stream.progress, downloadBarInitSize.y * 1, downloadBarInitSize.z * 1);
					downloadBar.transform.localPosition = new Vector3(downloadBarInitPos.x - (downloadBarInitSize.x - downloadBar.transform.localScale.x)/2, downloadBarInitPos.y, downloadBarInitPos.z );
				}
				else if(!m_IsDone && stream.error == null)
				{
					DisableView();
					if(level2Buttons != null)
					{
						Debug.Log("####################-------------> CHECK!#!#!#!#!##");
						level2Buttons.SetActive(true);
					}
					PlayerPrefs.SetInt("IsDownloadedVersion" + versionCode, 1);
					
					m_IsDone = true;
					// Done, no longer under way: reopening the map no longer shows the download view.
					isStarted = false;
				}
			}
		}
	}

	void OnLevelWasLoaded(int level)
	{
		// Clearing justOnce makes the next Update re-check the scene, either hiding the view or
		// re-parenting it to levelMap1 in the main menu.
		justOnce = false;
	}

	void OnApplicationPause(bool isPaused)
	{
		if(isPaused)
		{
			//NOT COMPLETED and STARTED
			if(isStarted && !m_IsDone)
			{
				Caching.CleanCache();
			}
		}
		else
		{
			//STARTED and NOT COMPLETED
			if(isStarted && !m_IsDone)
			{
				Caching.CleanCache();
				
				// With no URL yet, resuming runs the version check again before the level 2 button
				// is shown.
				if(string.IsNullOrEmpty(URL))
				{
					//checking for Version first time
					BundleVersionChecker.Instance.PerformVersionCheck(true);
				}
				
				EnableLevel2Btn();
				DisableView();
			}
			else if(!isStarted && (PlayerPrefs.GetInt("IsDownloadedVersion" + versionCode,0) == 0))
			{
				Caching.CleanCache();
				
				if(string.IsNullOrEmpty(URL))
				{
					//checking for Version first time
					BundleVersionChecker.Instance.PerformVersionCheck(true);
				}
				
				EnableLevel2Btn();
				DisableView();
			}
		}
	}

	void OnApplicationQuit()
	{
		if (!m_IsDone && isStarted) 
		{
			Caching.CleanCache();
		}
		else if(m_IsDone && bundle != null)
		{
			// Passing true also unloads every object loaded from the bundle.
			bundle.Unload(true);
		}
	}
}
