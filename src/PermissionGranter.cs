using UnityEngine;

/// <summary>
/// Granting runtime permissions at latest android os.
/// </summary>
/// 
/// <example>
/// Use the static method GrantPermission to request a permission from the device
/// </example> 
/// <code>
/// PermissionGranter.GrantPermission(PermissionGranter.AndroidPermissionValues.android_permission_WRITE_EXTERNAL_STORAGE, "needed for screenshot", "error message : u must grant write access", "false");
/// </code>
public class PermissionGranter : MonoBehaviour {

	private static PermissionGranter instance;
	private static bool initialized = false;
	/// <summary>
	/// A single shared delegate: assigning it replaces any earlier subscriber.
	/// </summary>
	public static System.Action <bool> PermissionRequestCallback = null;
	private static AndroidJavaClass permissionGranterClass;
	private static AndroidJavaObject activity;
  
  /// <summary>
  /// Android permission names, see https://developer.android.com/reference/android/Manifest.permission for more detailed reference
  /// add enums here when you need some new type of permission
  /// </summary>
	public enum AndroidPermissionEnums
  {
    android_permission_CALL_PHONE, 
    android_permission_ACCESS_COARSE_LOCATION, 
    android_permission_ACCESS_FINE_LOCATION,
    android_permission_WRITE_EXTERNAL_STORAGE,
    android_permission_READ_PHONE_STATE,
    android_permission_ACCESS_NETWORK_STATE,
    android_permission_ACCESS_WIFI_STATE,
    android_permission_READ_EXTERNAL_STORAGE,
    android_permission_SYSTEM_ALERT_WINDOW
  }
  
  /// <summary>
  /// A utility class containing names of permission values, which should be used when calling the IsPermissionGranted and 
  //  GrantPermissions functions. A complete list of permission values is available at
  //  https://developer.android.com/reference/android/Manifest.permission
  /// </summary>
  public class AndroidPermissionValues
  {
    public const string android_permission_CALL_PHONE = "android.permission.CALL_PHONE";
    public const string android_permission_ACCESS_COARSE_LOCATION = "android.permission.ACCESS_COARSE_LOCATION";
    public const string android_permission_ACCESS_FINE_LOCATION = "android.permission.ACCESS_FINE_LOCATION";
    public const string android_permission_WRITE_EXTERNAL_STORAGE = "android.permission.WRITE_EXTERNAL_STORAGE";
  }
  
  private const string WRITE_EXTERNAL_STORAGE  = "WRITE_EXTERNAL_STORAGE";

  private const string PERMISSION_GRANTED = "PERMISSION_GRANTED";
  private const string PERMISSION_DENIED = "PERMISSION_DENIED";

  private const string PRIVADOR_PERMISSION_GRANTER = "PermissionGranter";

  public void Awake ()
  {
    // The first instance is recorded; later ones also survive scene loads but are never recorded.
    if (instance == null)
    {
      instance = this;
    }

    DontDestroyOnLoad (gameObject);

    // The fixed name lets name-addressed messages, such as the permission result, find this
    // object.
    if (name != PRIVADOR_PERMISSION_GRANTER)
    {
      name = PRIVADOR_PERMISSION_GRANTER;
    }
  }

  /// <summary>
  /// Checks if the app has permission to access a feature
  /// </summary>
  /// <param name="permission"> The permission to be checked, declared in the AndroidManifest.xml of the app</param>
  /// <returns> boolean indicating if the app has permission or not</returns>
  public static bool IsPermissionGranted (string permission)
  {
    // Lazy setup on first use; it builds Java bridges, so it only works on an Android player.
    if (!initialized)
    {
      initialize ();
    }

    // 0 means granted
    int status = -1;
    status = permissionGranterClass.CallStatic<int> ("IsPermissionGranted", activity, permission);
    // Any status other than 0, including the -1 default, counts as not granted.
    return (status == 0);
  }

  /// <summary>
  /// grant a particular permission
  /// </summary>
  /// <param name="permission"> The permission to be checked, declared in the AndroidManifest.xml of the app</param>
  /// <param name="message">The error message to be displayed if the user declines the permission</param>
  /// <param name="isDialog">Passed on to the native plugin to choose the dialog to be used</param>
  public static void GrantPermission (string permission, string title, string message, string isDialog)
  {
    if (!initialized)
    {
      initialize ();
    }

    int status = permissionGranterClass.CallStatic<int> ("IsPermissionGranted", activity, permission);
    // Only -1 starts a native request; any other status, not just 0, is logged as granted.
    if (status == -1)
    {
      permissionGranterClass.CallStatic ("GrantPermission", activity, permission, message, isDialog);
    }
    else
    {
      Debug.Log ("Permission Granted to : " + permission);
    }
  }


  private static void initialize ()
  {
    // checking if the Permission Granter gameObject is present
    if (instance == null)
    {
      // AddComponent runs Awake at once, which already records the instance and names the object.
      GameObject permissionGranter = new GameObject ();
      instance = permissionGranter.AddComponent<PermissionGranter> ();
      permissionGranter.name = PRIVADOR_PERMISSION_GRANTER;
    }

    // creating a bridge to the android native part (PermissionGranter.java in Android project);
    permissionGranterClass = new AndroidJavaClass ("com.privador.permissiongranter.PermissionGranter");

    // getting reference to the current activity
    AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
    // The activity is captured once here and never refreshed afterwards.
    activity = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");

    // Set last, so a failed bridge lookup is retried on the next call.
    initialized = true;
  }

  // To be called when permission request has a result
  // The message can either by "PERMISSION_DENIED" or "PERMISSION_GRANTED"
  private void permissionRequestCallbackInternal (string message)
  {
    // checking if the message is grant, or deny and call the proper handler
    bool granted = message == PERMISSION_GRANTED;
    // Any message other than PERMISSION_GRANTED counts as denied; without a subscriber the result
    // is dropped.
    if (PermissionRequestCallback != null) {
			PermissionRequestCallback(granted);
			}
  }
}
