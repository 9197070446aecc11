using UnityEngine;

/// <summary>
/// One arrow of the rain of arrows: it flies to its destination and is removed there.
/// </summary>
public class RainOfArrows_Arrow : MonoBehaviour
{
	public float m_Speed = 40.0f;
	Vector3 m_Destination;
	bool m_HasDestination;

	public void SetDestination(Vector3 destination)
	{
		m_Destination = destination;
		m_HasDestination = true;
	}

	void Update()
	{
		if (!m_HasDestination)
			return;
		transform.position = Vector3.MoveTowards(transform.position, m_Destination, m_Speed * Time.deltaTime);
		if (transform.position == m_Destination)
			Destroy(gameObject);
	}
}
