namespace Privador {
	
	public class PrivadorAdView {

		/// <summary>
		/// The _instance.
		/// </summary>
		private static PrivadorAdView _instance = null;
		
		/// <summary>
		/// The is init called.
		/// </summary>
		private bool isInitCalled = false;
		
		/// <summary>
		/// The jo.
		/// </summary>
		private UnityEngine.AndroidJavaObject jo = null;
		
		/// <summary>
		/// The activity context.
		/// </summary>
		private UnityEngine.AndroidJavaObject activityContext = null;

		/// <summary>
		/// The interstitial ad I.
		/// </summary>
		private string interstitialAdID = null;

		public PrivadorAdView() {
		}

		/// <summary>
		/// Gets the instance.
		/// </summary>
		/// <value>The instance.</value>
		public static PrivadorAdView Instance {
			get {
				// Created on first access and then kept, so a ready flag set through Instance
				// persists between calls.
				if (_instance == null) {
					_instance = new PrivadorAdView();
				}
				return _instance;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="Privador.PrivadorAdView"/> is interstitial ready.
		/// </summary>
		/// <value><c>true</c> if is interstitial ready; otherwise, <c>false</c>.</value>
		public bool IsInterstitialReady { get; set; }
		
		/// <summary>
		/// Initialize this instance.
		/// </summary>
		public void Initialize() {

			// Writes the flag on the shared Instance rather than on this object, so calling this
			// on a separately constructed PrivadorAdView leaves that object's own flag untouched.
			Instance.IsInterstitialReady = false;
		}
		
		/// <summary>
		/// Requests the interstitial.
		/// </summary>
		/// <param name="adID">Ad I.</param>
		public void RequestInterstitial(string adID = null) {
		}

		/// <summary>
		/// Shows the interstitial.
		/// </summary>
		public void ShowInterstitial() {
		}
	}
}
