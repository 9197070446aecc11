/*
 * Shows a random tip on this object's TextMesh, starting at once and picking a new one every 4
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class StoreScreenTips : MonoBehaviour {

	string[] Tips = { " Don't wait for your enemy to surprise you. Be Insured." ," Life can surprise you. Be Insured." };
	
	IEnumerator Start () {
		InvokeRepeating ("changeTips", 0f, 4f);
		yield return new WaitForSeconds (0.1f);
	}
	
	void changeTips () {
		// The integer Random.Range excludes its upper bound, so every index is valid; repeats can
		// occur.
		GetComponent<TextMesh> ().text = Tips [Random.Range (0, Tips.Length)];
	}
}
