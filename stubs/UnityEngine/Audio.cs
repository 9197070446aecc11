// Stand-in for Unity's audio: sources, clips and the listener; nothing is heard.
namespace UnityEngine
{
	public class AudioSource : Behaviour { }
	public class AudioClip : Object { }
	public class AudioListener : Behaviour { }
}
