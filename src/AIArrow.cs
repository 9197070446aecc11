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
			// The fixed 0.25 factor puts the arrow a quarter of the way from source to
			// destination, taking world x and z as the x and y of a 2D vector.
			transform.position=Vector2.Lerp(new Vector2(m_Source.x,m_Source.z),new Vector2(m_Destination.x,m_Destination.z),0.25f);
		}
	}
	public void InitiateShoot(Vector3 source,Vector3 destination) {
		m_Source=source;
		m_Destination=destination;
		m_StartShoot=true;
	}
}
