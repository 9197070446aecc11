// Stand-in for Unity's audio: a source plays its clip for the clip's length of real time; nothing is heard.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; set; }
	}

	public class AudioSource : Behaviour
	{
		float m_End = -1f;

		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float volume { get; set; } = 1f;
		public bool isPlaying { get { return m_End >= 0f && (loop || Time.unscaledTime < m_End); } }

		public void Play() { PlayDelayed(0f); }
		public void PlayDelayed(float delay) { m_End = clip == null ? -1f : Time.unscaledTime + delay + clip.length; }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
		public void Pause() { Stop(); }
		public void Stop() { m_End = -1f; }
	}
}
