/*
 * Counts scroll items leaving this trigger to track the leaderboard's top index, stepping it in
 * the direction given by the sign of LeaderBoardManager.ScrollSpeed.
 */
using UnityEngine;

public class CyclicLeaderBoard : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	void OnTriggerExit(Collider collide)
	{
		if (collide.gameObject.tag.Contains ("ScrollItem")) {
			
			// At zero speed the index stays unchanged.
			if (LeaderBoardManager.ScrollSpeed > 0)
			{
				LeaderBoardManager.MaxIndexIntheList ++;
			}
			else if(LeaderBoardManager.ScrollSpeed < 0)
			{
				LeaderBoardManager.MaxIndexIntheList --;
			}
		
		}
		Debug.Log (" Top most index is: " + LeaderBoardManager.MaxIndexIntheList);
	}
}
