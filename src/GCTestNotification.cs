/*
 * Asks GCManager for a notification at start, then draws GCInfo._notifImage full screen each GUI
 * pass until NotificationOutSideGC returns 0, which clears the flag and marks the cross-promo as
 * shown.
 */
using UnityEngine;

public class GCTestNotification : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
		GCManager.MakeCall (GCManager.APICall.ShowNotification);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI ()
	{
		if (GCManager.showNotification) {
			GUI.DrawTexture (new Rect (0f, 0f, Screen.width, Screen.height), GCInfo._notifImage);
		}

		if (GCManager.showNotification) {
			int status = GCInfo.NotificationOutSideGC ();
			if (status == 0) {
				GCManager.showNotification = false;
				GCInfo.crossPromoShown = true;
			}
		}
	}
}
