// Stand-in for Unity's NavMeshAgent: walks in a straight line at its speed toward its destination.
using System.Linq;

namespace UnityEngine.AI
{
	public enum NavMeshPathStatus { PathComplete = 0, PathPartial = 1, PathInvalid = 2 }

	public class NavMeshAgent : Behaviour
	{
		Vector3? m_Destination;
		bool m_Stopped;

		public float speed { get; set; } = 3.5f;
		public NavMeshPathStatus pathStatus { get { return NavMeshPathStatus.PathComplete; } }
		public float remainingDistance { get { return m_Destination.HasValue ? Vector3.Distance(transform.position, m_Destination.Value) : 0f; } }

		public bool SetDestination(Vector3 target) { m_Destination = target; return true; }
		public void Stop(bool stopUpdates) { m_Stopped = true; }
		public void Resume() { m_Stopped = false; }
		public void ResetPath() { m_Destination = null; }

		// Faces the way it walks, as an agent that turns its transform.
		void Walk(float dt)
		{
			if (!m_Destination.HasValue || m_Stopped) return;
			Vector3 to = m_Destination.Value - transform.position;
			if (to.sqrMagnitude > 1e-8f) transform.rotation = Quaternion.LookRotation(new Vector3(to.x, 0f, to.z));
			transform.position = Vector3.MoveTowards(transform.position, m_Destination.Value, speed * dt);
		}

		internal static void StepAll(float dt)
		{
			foreach (NavMeshAgent a in FindObjectsOfType(typeof(NavMeshAgent))) a.Walk(dt);
		}
	}
}
