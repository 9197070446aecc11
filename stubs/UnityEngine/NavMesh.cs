// Stand-in for Unity's NavMeshAgent: walks straight toward its destination.
namespace UnityEngine.AI
{
	public class NavMeshAgent : Behaviour { }
	public enum NavMeshPathStatus { PathComplete }
}
