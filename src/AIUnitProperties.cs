/*
 * Serializable wave data. Each Waves entry lists its units, its spawn points and a start delay,
 * which AISpawnSystem also reuses as the gap between units. Plain data classes hold unit events
 * and reactions.
 */
using UnityEngine;
[System.Serializable]
public class Waves {
	public string m_WaveName;
	public float m_WaveSpawnDelay=0;
	public AIUnitProperties[] m_NumberOfAI;
	public Transform[] m_SpawnPoint;
	int m_FrameCount=0;
	int m_PrevIndex=-1;
	/// <summary>
	/// With more than one point it rerolls until the index differs from m_PrevIndex, so three
	/// points after pick 1 give 0 or 2. A single point always yields index 0.
	/// </summary>
	public Transform GetRandomSpawnPoint() {
		int index=0;
		if(m_SpawnPoint.Length>1) {
			do {
				index=Random.Range(0,m_SpawnPoint.Length);
			}while(index==m_PrevIndex);
		}
		if(m_FrameCount%2==0) {
			m_PrevIndex=index;
		}
		return m_SpawnPoint[index];
	}
}
[System.Serializable]
public class AIUnitProperties {
	public string m_AIName;
	public AITypes m_AIType;
	public AIEvents[] m_AIEvents;
	public AIReactions[] m_AIReactions;
	public bool m_UseEvents;
	bool m_EventTriggered;
}
[System.Serializable]
public class AIEvents {
	public AIEventType m_EventTrigger;
	public int m_EventValue;
}
[System.Serializable]
public class AIReactions {
	public AIEventReaction m_EventReaction;
	public int m_EventValue;
}
