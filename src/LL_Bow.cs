/*
 * Plays bow animations for the state set through ChangeBowState. Shoot and Normal both start
 * BowShoot, but Update cuts it short in Normal.
 */
using UnityEngine;

public class LL_Bow : MonoBehaviour {
	
	public enum BowState
	{
		Idle,
		Shoot,
		Normal,
		ROA_C,
		ROA_R,
		RapidFire,
	};
	
	public BowState _bowState;

	// Use this for initialization
	void Start () {
	
	}
	
	void Awake()
	{
		GetComponent<Animation>().CrossFadeQueued("Bownormal", 0.1f, QueueMode.PlayNow);
		// BowShoot keeps this 65% speed for every later play.
		GetComponent<Animation>()["BowShoot"].speed = 0.65f;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(_bowState == BowState.Normal && GetComponent<Animation>().IsPlaying("BowShoot"))
		{
			// A clip time of 0.2 at speed 0.65 is about 0.31 seconds of real time, so Normal shows
			// only the start of the shot.
			if(GetComponent<Animation>()["BowShoot"].time > 0.2f)
				GetComponent<Animation>().Stop();
		}
	}
	
	public void ChangeBowState(BowState state)
	{
		_bowState = state;
		
		switch(_bowState)
		{
		case BowState.Idle:
			GetComponent<Animation>().Play("Strech");
			break;
		case BowState.Shoot:
			GetComponent<Animation>().Play("BowShoot");
			break;
		case BowState.Normal:
			GetComponent<Animation>().Play("BowShoot");
			break;
		case BowState.ROA_C:
			GetComponent<Animation>().Play("Bow_ROA_C");
			break;
		case BowState.ROA_R:
			GetComponent<Animation>().Play("Bow_ROA_R");
			break;
		case BowState.RapidFire:
			GetComponent<Animation>().Play("RapidFire");
			break;
		}
	}
}
