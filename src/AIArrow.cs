using UnityEngine;
/// <summary>
/// Moves the arrow between two points on the ground plane once InitiateShoot is called.
/// </summary>
public class AIArrow:MonoBehaviour {
	private Vector3 m_Source;
	private Vector3 m_Destination;
	public bool m_StartShoot;
	void Start() {
		m_StartShoot=false;
	}
	void Update() {
		if(GameStateManager.GetInstance().IsGamePaused()) {
			return;
		}
		if(m_StartShoot) {
			// The fixed 0.25 factor moves the arrow a quarter of its remaining way to the
			// destination each frame, so it travels from the source to the destination.
			transform.position=Vector3.Lerp(transform.position,m_Destination,0.25f);
		}
	}
	public void InitiateShoot(Vector3 source,Vector3 destination) {
		m_Source=source;
		m_Destination=destination;
		transform.position=m_Source;
		m_StartShoot=true;
	}
}
