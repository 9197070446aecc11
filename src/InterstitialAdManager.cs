/*
 * Caches the InterstitialAdManager component on the scene object of that name on first lookup, and
 * destroys any extra copies found on that object.
 */
using UnityEngine;
using MeldeLia;

public class InterstitialAdManager : MonoBehaviour
{
    private static InterstitialAdManager _sharedInstance = null;

    public bool acceptInterstitial = true;

    void Awake()
    {

    }

    public static InterstitialAdManager GetInstance()
    {
        // Runs only while the cache is empty; a destroyed component compares equal to null in
        // Unity, so it is looked up again.
        if (_sharedInstance == null)
        {
            GameObject go = GameObject.Find("InterstitialAdManager");

            _sharedInstance = go.GetComponent<InterstitialAdManager>();

            // destroy any duplicate instances that may have been created
            // accidentally
            var components = go.GetComponents(typeof(InterstitialAdManager));
            if (components.Length > 1)
            {
                // Index 0 is kept.
                for (int i = 1; i < components.Length; ++i)
                {
                    Destroy(components[i]);
                }
                LoggerHelper.LogWarning("[InterstitialAdManager.GetInstance] found multiple instances of " +
                        "InterstitialAdManager.  Further investigation is needed.");
            }
        }

        return _sharedInstance;
    }
}
