/*
 * Holds three arrays of upgrade objects and a public animation state that Start sets to idle;
 * nothing here reads them afterwards.
 */
using UnityEngine;

public class storeAnimations : MonoBehaviour {
	public enum animationstates { empty,idle,body_upgrade_1,body_upgrade_2,body_upgrade_3, bowupgrade_1, bowupgrade_2, bowupgrade_3,quiverupgrade_1,quiverupgrade_2,quiverupgrade_3,lookarround}

	public animationstates presentState;


	public GameObject[] bodyArmourUpgradeObjects;
	public GameObject[] bowObjects;
	public GameObject[] quiverObjects;

	// Use this for initialization
	void Start () {
		presentState = animationstates.idle;
	}
	
	
}
