// Stand-in for Unity's legacy Animation: clips are data given by the scene builder.
namespace UnityEngine
{
	public class Animation : Behaviour { }
	public class AnimationState { }
	public class AnimationClip : Object { }
	public class Animator : Behaviour { }
	public enum QueueMode { PlayNow }
}
