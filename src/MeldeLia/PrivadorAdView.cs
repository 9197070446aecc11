using UnityEngine;

namespace MeldeLia
{
	/// <summary>
	/// Privador ad view. Mobile native ads of AdView
	/// </summary>
	public class PrivadorAdView
	{
		private static PrivadorAdView _instance = null; 
		private bool isInitCalled = false;

		private AndroidJavaObject jo = null;
		private AndroidJavaObject activityContext = null;

		private string interstitialAdID = string.Empty;

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public static PrivadorAdView Instance {

			get{
				if (_instance == null) {
					_instance = new PrivadorAdView();
				}
				return _instance;
			}

		}
        /// <summary>
        /// Gets a value indicating whether this <see cref="MeldeLia.PrivadorAdView"/> is interstitial ready.
        /// </summary>
        /// <value><c>true</c> if is interstitial ready; otherwise, <c>false</c>.</value>
        public bool IsInterstitialReady {
			get;
			set;
		}
		public void Initialize()
		{
			// Clears the ready flag on the shared Instance, whichever object this is called on.
			Instance.IsInterstitialReady = false;


		}

		public void RequestInterstitial(string adID = null)
		{

		}

		public void ShowInterstitial ()
		{

		}
	}

}
