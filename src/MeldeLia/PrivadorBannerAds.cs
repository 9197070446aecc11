/*
 * Keeps a single banner controller alive across scene loads and routes every banner call to
 * PrivadorInMobi. The first instance to wake claims the static slot, survives scene changes and
 * requests a banner at once. Later copies destroy their own GameObject before requesting anything.
 * Showing requests a fresh InMobi banner, while hiding, destroying and disabling the kept instance
 * all destroy it.
 */
using UnityEngine;
namespace MeldeLia{
    public class PrivadorBannerAds : MonoBehaviour
    {

        static PrivadorBannerAds _instance = null;
        public static PrivadorBannerAds Instance
        {
            get
            {
                // Null until the first instance's Awake has run.
                return _instance;
            }
        }

        [Header("AdMob Banner Ad")]
        #region Admob Banner Ad 
        public string m_android_BannerAdUnitId;
        public string m_iOS_BannerAdUnitId;
        #endregion

        void Awake()
        {
            if (_instance == null)
            {
                _instance = this;
                DontDestroyOnLoad(this);
            }

            // A copy loaded with a later scene finds the slot taken and removes its whole
            // GameObject; the return keeps it from requesting a banner.
            if (_instance != this)
            {
                Destroy(this.gameObject);
                return;
            }

            RequestBanner();
        }
        /// <summary>
        /// Shows the banner.
        /// </summary>
        public void ShowBanner()
        {
            Debug.LogError ("Show Banner");

            #region inmobi banner
            // Showing goes through RequestBanner, so each call after a hide loads a new banner
            // rather than reshowing the destroyed one.
            if (PrivadorInMobi.Instance != null)
            {
				PrivadorInMobi.Instance.RequestBanner ();
            }

			Debug.Log ("show banner ad Inmobi");
            #endregion
        }

        /// <summary>
        /// Hides the banner.
        /// </summary>
        public void HideBanner()
        {
            #region inmobi banner
            if (PrivadorInMobi.Instance != null)
            {
                PrivadorInMobi.Instance.DestroyBanner();
            }
            #endregion
        }

        /// <summary>
        /// Destories the banner.
        /// </summary>
        public void DestoryBanner()
        {
            #region inmobi banner
            if (PrivadorInMobi.Instance != null)
            {
				PrivadorInMobi.Instance.DestroyBanner();
            }
            #endregion
        }

        /// <summary>
        /// Requests the banner.
        /// </summary>
        public void RequestBanner()
        {
            #region Inmobi Banner request
            if (MeldeLia.PrivadorInMobi.Instance != null)
            {
                MeldeLia.PrivadorInMobi.Instance.RequestBanner();
            }
            #endregion
        }

        void OnDisable()
        {
            // Disabling or destroying the surviving instance takes the banner down with it.
            if (_instance != this)
            {
                return;
            }
            DestoryBanner();
            Debug.Log("destory banner");
        }

    }
}
