/*
 * Sends trigger hits to the root's ApplyDamage unless its controller reports Crouch.
 */
using UnityEngine;

public class KCDN_Collision : MonoBehaviour {
	
	void OnTriggerEnter(Collider collider)
	{
		if(gameObject.transform.root.GetComponent<KCDNController>().GetState() != KCDNController.CharacterState.Crouch)
			gameObject.transform.root.SendMessage("ApplyDamage", collider);
	}
}
