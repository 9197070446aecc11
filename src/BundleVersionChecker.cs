/*
 * Fetches a JSON version-control document when the component wakes, picks the block for the
 * running platform, and writes what it finds into the ConfigFileInfo singleton, which other code
 * can later query for update and coming-soon popups. GetVersionNo drives the flow: it waits up to
 * ten seconds for the download, then passes the parsed fields to VersionCompare, to optional image
 * coroutines and to AssignFileVersionData. Update polls each frame until every FileVersionControl
 * entry reports its check as complete, then sets ConfigFileInfo.IsFilesVersionCheckDone.
 * ConfigFileInfo is created lazily on first access and is the shared state that ties these steps
 * together.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Attached to a scene object; Instance stays null until this component's Awake has run.
/// </summary>
public class BundleVersionChecker : MonoBehaviour
{
    #region ENUM
    /// <summary>
    /// Chosen by VersionCompare: FORCEUPDATE when the app is below the server's forced minimum,
    /// UPDATEINFO when it is only below the current server version.
    /// </summary>
    public enum UpdateType
    {
        FORCEUPDATE,
        UPDATEINFO
    }
    #endregion

    #region PRIVATE_VARIABLES
    /// <summary>
    /// Fetched by GetVersionNo; the JSON must contain a "build" object with "android" or "ios"
    /// children, and may contain a "filesVersion" object.
    /// </summary>
    private string VERSION_CONTROL_LINK    = "https://games.example/ArcherTheWarrior/versionControl.json";

    private string VERSION_CONTROL_IMAGE   = "https://games.example/ArcherTheWarrior/versionControl_Image.png";

    private string CurrentVersion          = string.Empty;

    /// <summary>
    /// Static, so parsed values persist across instances; they stay null while the server omits the
    /// keys, and VersionCompare then does nothing.
    /// </summary>
    private static float? _serverCurrentVersion = null;
    private static float? _serverForceUpdateVersion = null;

    /// <summary>
    /// Kept as the default text unless the server sends updateMessage.
    /// </summary>
    private string _serverUpdateMessage    = "NEW VERSION IS AVAILABLE";

    private bool _loadImageFromServer      = false;
    private Sprite popUpBg_sprite;
    private bool _loadComingSoonImageFromServer = false;





    private GameObject versionCheckerPopup;
    private GameObject skipBtn;

    /// <summary>
    /// One entry per server-versioned data file; Awake fills it, AssignFileVersionData updates it
    /// and Update polls it.
    /// </summary>
    private FileVersionControl[] fileNames_VersionControl;
    #endregion

    #region PRIVATE_VARIABLES
    private static BundleVersionChecker instance    = null;
    #endregion

    #region PROPERTIES
    public static BundleVersionChecker Instance{
        get{
            return instance;
        }
    }
    #endregion

    public string GetAssetBundleLink
    {
        get {return assestBundleLink;}
    }

    public bool IsVersionCheckDone{get;set;}

    #region PRIVATE_METHODS
    void Awake ()
	{
        instance = this;

        // VersionCompare later parses this as a float, so a value like "1.2" works while "1.2.3"
        // makes Convert.ToSingle throw a FormatException.
        CurrentVersion  = Application.version;

        fileNames_VersionControl   = new FileVersionControl[1]
        {
            new FileVersionControl("RewardsData",FileName.RewardsData),
        };

        // Only logs errors; the check still starts if either string is empty.
        Check_StringsAreEmpty("VERSION_CONTROL_LINK", "CurrentVersion");

        //check version control
        PerformVersionCheck(false);
	}

    public void PerformVersionCheck(bool isForced = false)
    {
		// Started by string name, so GetVersionNo runs on this component and can be stopped with
		// StopCoroutine("GetVersionNo").
		StartCoroutine("GetVersionNo");
    }

	string assestBundleLink = string.Empty;
    /// <summary>
    /// Polls every frame until all entries are complete. The loop breaks at the first pending
    /// entry, so b_temp ends true only if every entry passed; with entries [done, pending] it ends
    /// false and polling resumes next frame. Once the flag is set, here or by GetVersionNo on
    /// failure, the early return skips the loop.
    /// </summary>
    void Update()
    {
        if (ConfigFileInfo.Instance.IsFilesVersionCheckDone)
        {
            return;
        }
        var b_temp = false;
        for (int count = 0; count < fileNames_VersionControl.Length; ++count)
        {
            if (fileNames_VersionControl[count].isVersionCheckCompleted == false)
            {
                b_temp = false;
                break;
            }
            else
            {
                b_temp = true;
            }
        }
        if (b_temp == true)
        {
            ConfigFileInfo.Instance.IsFilesVersionCheckDone = b_temp;
        }
    }

	IEnumerator GetVersionNo ()
	{
		// The loop below yields one frame at a time while the download runs, so the main thread is
		// not blocked.
		var www = new WWW (VERSION_CONTROL_LINK);

        //Start timer; if it takes more than 10s. The resplonse is considered timeout
        var elapsedTime = 0.0f;
        while(www.isDone == false)
        {
            // Sums Time.deltaTime, so the limit follows game time; at 60 fps about 600 frames pass
            // before 10 s.
            elapsedTime += Time.deltaTime;
            if (elapsedTime>10.0f)
            {
                Debug.Log("BundleVersionChecker : Version Check Timeout!");
                // Both done flags are set so waiting code can move on even though nothing was
                // fetched.
                IsVersionCheckDone = true;
                ConfigFileInfo.Instance.IsFilesVersionCheckDone = true;
                break;
            }

            yield return null;
        }

		// www.error == null, if fetch data successfully
		if (!www.isDone || !String.IsNullOrEmpty(www.error)) 
		{
			// Reached on timeout, where isDone is still false, or on a download error;
			// AssignFileVersionData is not called on this path.
			Debug.Log ("BundleVersionChecker : Fail to retrive Version Info!\n" + www.error);
			IsVersionCheckDone = true;
			ConfigFileInfo.Instance.IsFilesVersionCheckDone = true;
			yield break;
		}

		// If retrive text successfully, use www.text or www.bytes
		string response = www.text;
        // MiniJSON yields Dictionary<string, object> for objects and List<object> for arrays;
        // "build" is read with the indexer, so a response without it throws KeyNotFoundException
        // and the coroutine ends.
        Dictionary<string, object> deserializedJASONString  = MiniJSON.Json.Deserialize(response) as Dictionary<string, object>;
        Dictionary<string, object> buildVersionInfo         = deserializedJASONString["build"] as Dictionary<string, object>;
		// Starts empty so that on a platform not listed below every ContainsKey check is false: no
		// update check and no coming-soon check run, and only file versions are assigned.
		Dictionary<string, object> platformSpecificVersionInfo = new Dictionary<string, object>();
		Dictionary<string, object> filesVersionInfo = new Dictionary<string, object>();
		if (deserializedJASONString.ContainsKey ("filesVersion")) {
			filesVersionInfo                                = deserializedJASONString["filesVersion"] as Dictionary<string, object>;
		}

		switch(Application.platform)
		{
		case RuntimePlatform.Android:
			platformSpecificVersionInfo     = buildVersionInfo["android"] as Dictionary<string, object>;
			break;

		case RuntimePlatform.IPhonePlayer:
			platformSpecificVersionInfo     = buildVersionInfo["ios"] as Dictionary<string, object>;
			break;

		// Editors borrow the mobile blocks: the Windows editor reads android data, the macOS
		// editor reads ios data.
		case RuntimePlatform.WindowsEditor:
			platformSpecificVersionInfo     = buildVersionInfo["android"] as Dictionary<string, object>;
			break;

		case RuntimePlatform.OSXEditor:
			platformSpecificVersionInfo     = buildVersionInfo["ios"] as Dictionary<string, object>;
			break;
		}

		//assest bundle link
		if(platformSpecificVersionInfo.ContainsKey("assestBundle"))
		{
			// Stored as the raw list parsed from the JSON array.
			ConfigFileInfo.Instance.assestBundleLink = platformSpecificVersionInfo["assestBundle"] as List<object>;
		}
        bool checkUpdate                    = false;
        if (platformSpecificVersionInfo.ContainsKey("updateCheck"))
        {
            // Flags arrive as numbers: 1 becomes true and 0 false, any other nonzero Int16 is also
            // true, and a value outside Int16 range throws OverflowException.
            checkUpdate                     = Convert.ToBoolean(Convert.ToInt16(platformSpecificVersionInfo["updateCheck"]));
        }

        bool checkComingSoon                = false;
        if (platformSpecificVersionInfo.ContainsKey("comingSoonCheck"))
        {
            checkComingSoon                 = Convert.ToBoolean(Convert.ToInt16(platformSpecificVersionInfo["comingSoonCheck"]));
        }

        Debug.Log("BundleVersionChecker : Update Check is: " + checkUpdate);


        // Each field inside is optional; a missing version key leaves the matching static at its
        // previous value, null on first run.
        if (checkUpdate == true)
        {
            if (platformSpecificVersionInfo.ContainsKey("curVersion"))
            {
                _serverCurrentVersion       = Convert.ToSingle(platformSpecificVersionInfo["curVersion"]);
            }


            if (platformSpecificVersionInfo.ContainsKey("forceUpdateVersion"))
            {
                _serverForceUpdateVersion   = Convert.ToSingle(platformSpecificVersionInfo["forceUpdateVersion"]);
            }

            if (platformSpecificVersionInfo.ContainsKey("updateMessage"))
            {
                _serverUpdateMessage        = Convert.ToString(platformSpecificVersionInfo["updateMessage"]);

                ConfigFileInfo.Instance.versionUpdateMessage    = _serverUpdateMessage;
            }

            if (platformSpecificVersionInfo.ContainsKey("loadImage"))
            {
                _loadImageFromServer        = Convert.ToBoolean(Convert.ToInt16(platformSpecificVersionInfo["loadImage"]));
            }

            if (platformSpecificVersionInfo.ContainsKey("storeLink"))
            {
                // Written to ANDROID_STORE_LINK on every platform, iOS included.
                ConfigFileInfo.Instance.ANDROID_STORE_LINK = Convert.ToString(platformSpecificVersionInfo["storeLink"]);
            }

            // Runs after all fields above are read, because it uses _loadImageFromServer and the
            // two server versions.
            VersionCompare();
        }
        else
        {
            Debug.Log("BundleVersionChecker : Version check is off on server");
            IsVersionCheckDone = true;
        }


        // Handled independently of the update check, so one response can flag both popups.
        if (checkComingSoon == true)
        {
            if (platformSpecificVersionInfo.ContainsKey("comingSoonVersionNumber"))
            {
                // Convert.ToInt16 limits the value to 32767; larger numbers throw.
                int versionNum = Convert.ToInt16(platformSpecificVersionInfo["comingSoonVersionNumber"]);
                ConfigFileInfo.Instance.comingSoonVersionNum = versionNum;
            }

            if (platformSpecificVersionInfo.ContainsKey("comingSoonMessage"))
            {
                string m_comingSoonMessage        = Convert.ToString(platformSpecificVersionInfo["comingSoonMessage"]);
                ConfigFileInfo.Instance.comingSoonMessage     = m_comingSoonMessage;
            }

            if (platformSpecificVersionInfo.ContainsKey("loadComingSoonImage"))
            {
                _loadComingSoonImageFromServer  = Convert.ToBoolean(Convert.ToInt16(platformSpecificVersionInfo["loadComingSoonImage"]));
            }

            string comingSoonImageURL = string.Empty;
            if (platformSpecificVersionInfo.ContainsKey("comingSoonImageURL"))
            {
                comingSoonImageURL          = Convert.ToString(platformSpecificVersionInfo["comingSoonImageURL"]);
            }

            if (_loadComingSoonImageFromServer)
            {
                if (!String.IsNullOrEmpty(comingSoonImageURL))
                {
                    // The image loads in the background while SetComingSoonInfo below runs at
                    // once, so the popup flag can be set before the texture arrives.
                    var wwwComingSoonTexture = GetComingSoonInfoBG(comingSoonImageURL);
                    StartCoroutine(wwwComingSoonTexture);
                }
                else
                {
                    Debug.LogError("BundleVersionChecker : ComingSoon check URL is empty on server");
                }
            }
            ConfigFileInfo.Instance.SetComingSoonInfo(checkComingSoon);
        }
        else
        {
            Debug.Log("BundleVersionChecker : ComingSoon check is off on server");
        }

        // Runs on every successful download whatever the two flags say; if filesVersion was
        // missing, the empty dictionary makes each entry log an error.
        AssignFileVersionData(filesVersionInfo);
	}

	/// <summary>
	/// Needs both server versions; if either is null nothing is flagged and IsVersionCheckDone is
	/// left unchanged. With forced 1.5 and current 2.0: app 1.2 gives FORCEUPDATE, app 1.6 gives
	/// UPDATEINFO, app 2.0 logs latest. The forced check comes first, so FORCEUPDATE wins when both
	/// apply. As floats, "1.10" equals 1.1 and sorts below 1.2.
	/// </summary>
	private void VersionCompare()
	{
		if(_serverForceUpdateVersion != null && _serverCurrentVersion != null)
		{
            float myCurVersionFloat = Convert.ToSingle(CurrentVersion);

            if (_serverForceUpdateVersion != null && myCurVersionFloat < (float)_serverForceUpdateVersion)
			{
                var type = UpdateType.FORCEUPDATE;
				// With an image, GetVersionInfoBG sets the popup flag after its download; without
				// one the flag is set here.
				if (_loadImageFromServer)
				{
                    var wwwVersionBGTexture = GetVersionInfoBG(type);
                    StartCoroutine(wwwVersionBGTexture);
				}
				else
				{
                    ConfigFileInfo.Instance.SetUpdateInfo(true, type);
				}

                Check_StringsAreEmpty("ANDROID_STORE_LINK", "IOS_STORE_LINK");
            }
            else if (_serverCurrentVersion != null && myCurVersionFloat < (float)_serverCurrentVersion)
            {
                var type = UpdateType.UPDATEINFO;
				if (_loadImageFromServer)
				{
                    var wwwVersionBGTexture = GetVersionInfoBG(type);
                    StartCoroutine(wwwVersionBGTexture);
                }
                else
                {
                    ConfigFileInfo.Instance.SetUpdateInfo(true, type);
                }

                Check_StringsAreEmpty("ANDROID_STORE_LINK", "IOS_STORE_LINK");
            }
            else
			{
                Debug.Log("BundleVersionChecker : This is the Latest version");
				IsVersionCheckDone = true;
			}
		}
	}

    /// <summary>
    /// Matches entries by jsonTag; a matching node must have both "version" (an integer) and "url"
    /// keys, since both are read with the indexer. CheckVersion runs only after serverVersion and
    /// url are assigned.
    /// </summary>
    private void AssignFileVersionData(Dictionary<string, object> jsonNode)
    {
        for (int count = 0; count < fileNames_VersionControl.Length; ++count)
        {
            if (jsonNode.ContainsKey(fileNames_VersionControl[count].jsonTag)){
                Dictionary<string, object> tempNode = jsonNode[fileNames_VersionControl[count].jsonTag] as Dictionary<string, object>;
                fileNames_VersionControl[count].serverVersion = Convert.ToInt32(tempNode["version"]);
                fileNames_VersionControl[count].url = tempNode["url"].ToString();
                fileNames_VersionControl[count].CheckVersion();
            }
            else
            {
                Debug.LogError("FILEVERSIONCONTROL : File version info not found");
            }
        }
    }

	/// <summary>
	/// Always ends with SetUpdateInfo, so the popup is flagged even when the image times out or
	/// fails; only the texture and sprite depend on success.
	/// </summary>
	IEnumerator GetVersionInfoBG (UpdateType type)
	{
        //Start timer; if it takes more than 10s. The resplonse is considered timeout
        var elapsedTime = 0.0f;
		var www_Texture = new WWW (VERSION_CONTROL_IMAGE);
		// Same ten-second timeout scheme as GetVersionNo, but a timeout here only logs and falls
		// through.
		while(www_Texture.isDone == false)
		{
			elapsedTime += Time.deltaTime;
			if (elapsedTime>10.0f)
			{
				Debug.Log("BundleVersionChecker : VersionInfoBG  Timeout!");
				break;
			}

			yield return null;
		}
		
		// www.error == null, if fetch data successfully
		if (!www_Texture.isDone || !String.IsNullOrEmpty(www_Texture.error)) 
		{
			Debug.Log ("BundleVersionChecker : Fail to retrive VersionInfoBG !\n" + www_Texture.error);
		}

        if (www_Texture.isDone)
		{
			// If retrive text successfully, use www.text or www.bytes
			string response = www_Texture.text;
			var tex = www_Texture.texture;

            if (tex != null)
            {
                var rec = new Rect(0, 0, tex.width, tex.height);
                // Pivot (0,0) puts the sprite origin at its bottom-left corner, and the rect
                // covers the whole texture.
                popUpBg_sprite = Sprite.Create(tex, rec, new Vector2(0, 0));
                ConfigFileInfo.Instance.versionInfotexture = tex;
            }
        }

        ConfigFileInfo.Instance.SetUpdateInfo(true, type);
	}

    /// <summary>
    /// Stores the texture only; GetVersionNo sets the coming-soon flag without waiting for this
    /// coroutine.
    /// </summary>
    IEnumerator GetComingSoonInfoBG (string imageURL)
    {
        //Start timer; if it takes more than 10s. The resplonse is considered timeout
        var elapsedTime = 0.0f;
        var www_Texture = new WWW(imageURL);
        while (www_Texture.isDone == false)
        {
            elapsedTime += Time.deltaTime;
            if (elapsedTime > 10.0f)
            {
                Debug.Log("ComingSoonInfoBG  Timeout!");
                break;
            }

            yield return null;
        }

        // www.error == null, if fetch data successfully
        if (!www_Texture.isDone || !String.IsNullOrEmpty(www_Texture.error))
        {
            Debug.Log("Fail to retrive ComingSoonInfoBG !\n" + www_Texture.error);
        }

        if (www_Texture.isDone)
        {
            // If retrive text successfully, use www.text or www.bytes
            string response = www_Texture.text;
            var tex = www_Texture.texture;

            if (tex != null)
            {
                ConfigFileInfo.Instance.comingSoonInfotexture = tex;
            }
        }
    }

    /// <summary>
    /// Maps each given name to a field check and logs when that field is empty; it never throws or
    /// stops the flow. IOS_STORE_LINK is accepted but not checked, and unrecognised names are
    /// ignored.
    /// </summary>
    void Check_StringsAreEmpty(params string[] parameters)
    {
        foreach(string parameter in parameters)
        {
            switch (parameter)
            {
                case "CurrentVersion":
                    if (String.IsNullOrEmpty(CurrentVersion))
                    {
                        Debug.LogError("BundleVersionChecker : Current Version is not set !!!!");
                    }
                    break;

                case "VERSION_CONTROL_LINK":
                    if (String.IsNullOrEmpty(VERSION_CONTROL_LINK))
                    {
                        Debug.LogError("BundleVersionChecker : VersionControlLink is not set !!!!");
                    }
                    break;

                case "ANDROID_STORE_LINK":
					if (String.IsNullOrEmpty(ConfigFileInfo.Instance.ANDROID_STORE_LINK))
                    {
                        Debug.LogError("BundleVersionChecker : ANDROID_STORE_LINK is not set !!!!");
                    }
                    break;

                case "IOS_STORE_LINK":
                    break;
            }
        }
    }

    /// <summary>
    /// Lets code outside a MonoBehaviour run coroutines on this component, so they stop when its
    /// GameObject is destroyed or deactivated.
    /// </summary>
    public void StartChildCoroutine(IEnumerator coroutine)
    {
        StartCoroutine(coroutine);
    }
    #endregion
}

#region CONFIG FILE INFO CLASS
/// <summary>
/// Holds the information for the Server config file.
/// </summary>
public class ConfigFileInfo
{
    #region PROPERTIES
    public string versionUpdateMessage                                      = null;
    public Texture2D versionInfotexture                                     = null;
    /// <summary>
    /// The private popup state is written through SetUpdateInfo and SetComingSoonInfo and read back
    /// through GetUpdateInfo and ComingSoonPopupRequired.
    /// </summary>
    private bool canShowUpdatePopup                                         = false;
    private BundleVersionChecker.UpdateType updateType;


    public string comingSoonMessage                                         = null;
    public Texture2D comingSoonInfotexture                                  = null;
    /// <summary>
    /// -1 means no coming-soon version was received; the stored last-shown version defaults to 0,
    /// so -1 never triggers the popup.
    /// </summary>
    public int comingSoonVersionNum                                         = -1;
    private bool canShowComingSoonPopup                                     = false;

    public List<object> assestBundleLink                                    = null;

    public string ANDROID_STORE_LINK                                        = string.Empty;
    public string IOS_STORE_LINK                                            = string.Empty;
    public bool IsFilesVersionCheckDone{get;set;}
    #endregion

    #region STATIC VARIABLES
    public enum PlayerPerfrences
    { comingSoonLastShowenVersion };

    private static ConfigFileInfo _instance = null;
    /// <summary>
    /// Created on first access from either class, and as a plain object it is not tied to any
    /// scene.
    /// </summary>
    public static ConfigFileInfo Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ConfigFileInfo();
                _instance.IsFilesVersionCheckDone = false;
                _instance.comingSoonVersionNum = -1;
            }
            return _instance;
        }
    }
    #endregion

    #region PUBLIC METHODS
    public void SetUpdateInfo(bool showPopup, BundleVersionChecker.UpdateType updateType)
    {
        canShowUpdatePopup = showPopup;
        this.updateType = updateType;
    }

    /// <summary>
    /// Out parameters mirror SetUpdateInfo; before any call, showPopup is false and the type is
    /// FORCEUPDATE, the enum's default value.
    /// </summary>
    public void GetUpdateInfo(out bool showPopup, out BundleVersionChecker.UpdateType typeOfUpdate)
    {
        showPopup = canShowUpdatePopup;
        typeOfUpdate = updateType;
    }

    public void SetComingSoonInfo(bool showPopup)
    {
        canShowComingSoonPopup = showPopup;
    }

    /// <summary>
    /// Needs the flag and a server number newer than the last shown one saved in PlayerPrefs, which
    /// defaults to 0. With stored 2 and server 3 it returns true; with stored 3 and server 3 it
    /// returns false.
    /// </summary>
    public bool ComingSoonPopupRequired()
    {
        bool isPopupRequired = false;
        if (canShowComingSoonPopup)
        {
            int comingSoonLastShowenVersion = PlayerPrefs.GetInt(PlayerPerfrences.comingSoonLastShowenVersion.ToString(), 0);
            if (comingSoonLastShowenVersion < comingSoonVersionNum)
            {
                isPopupRequired = true;
            }
        }
        return isPopupRequired;
    }
    #endregion
}
#endregion
