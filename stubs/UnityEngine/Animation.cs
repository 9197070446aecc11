// Stand-in for Unity's legacy Animation. Clips are data the scene builder gives (AddClip with an
// AnimationClip of a name, length, wrap mode and events). A playing clip's time advances with scaled time;
// events are sent with SendMessage as their time is passed; a clip that ends stays at its last time;
// Loop clips wrap. A clip name with no data plays as a clip of no length that ends at once.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

	public class AnimationEvent
	{
		public float time { get; set; }
		public string functionName { get; set; }
		public string stringParameter { get; set; }
		public float floatParameter { get; set; }
		public int intParameter { get; set; }
	}

	public class AnimationClip : Object
	{
		internal readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();
		public float length { get; set; }
		public WrapMode wrapMode { get; set; }
		public void AddEvent(AnimationEvent evt) { m_Events.Add(evt); }
	}

	public class AnimationState
	{
		internal AnimationClip m_Clip;
		internal bool m_Playing;
		public string name { get; internal set; }
		public float time { get; set; }
		public float speed { get; set; } = 1f;
		public float length { get { return m_Clip.length; } }
		internal bool Loops { get { return m_Clip.wrapMode == WrapMode.Loop; } }
		internal bool Running { get { return m_Playing && (Loops || time < length); } }
	}

	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> m_States = new List<AnimationState>();
		List<string> m_Queue = new List<string>();

		public void AddClip(AnimationClip clip, string newName)
		{
			m_States.RemoveAll(s => s.name == newName);
			m_States.Add(new AnimationState { name = newName, m_Clip = clip });
		}

		public AnimationState this[string name] { get { return State(name); } }
		public IEnumerator GetEnumerator() { return m_States.ToArray().GetEnumerator(); }

		AnimationState State(string name)
		{
			var s = m_States.FirstOrDefault(x => x.name == name);
			if (s != null) return s;
			Debug.LogWarning("Animation clip '" + name + "' on " + this.name + " has no data; it ends at once.");
			AddClip(new AnimationClip { name = name }, name);
			return m_States[m_States.Count - 1];
		}

		public bool IsPlaying(string name) { var s = m_States.FirstOrDefault(x => x.name == name); return s != null && s.Running; }

		public bool Play(string name)
		{
			m_Queue.Clear();
			Begin(State(name), false);
			return true;
		}
		public void CrossFade(string name) { Play(name); }
		public void CrossFade(string name, float fadeLength) { Play(name); }
		public AnimationState CrossFadeQueued(string name, float fadeLength, QueueMode queue)
		{
			var s = State(name);
			if (queue == QueueMode.PlayNow || !m_States.Any(x => x.Running)) Begin(s, true);
			else m_Queue.Add(name);
			return s;
		}
		public void Stop()
		{
			foreach (var s in m_States) { s.m_Playing = false; s.time = 0f; }
			m_Queue.Clear();
		}

		// Starts a clip alone; unless restarted, a clip already running goes on from where it is.
		void Begin(AnimationState s, bool restart)
		{
			foreach (var o in m_States) if (o != s) o.m_Playing = false;
			if (restart || !s.Running) { s.time = 0f; s.m_Playing = true; Fire(s, -1f, 0f); }
		}

		internal void Advance(float dt)
		{
			foreach (var s in m_States.ToArray())
			{
				if (!s.Running) continue;
				float from = s.time, to = from + dt * s.speed;
				if (!s.Loops) to = Mathf.Clamp(to, 0f, s.length);
				Fire(s, from, to);
				s.time = s.Loops && s.length > 0f ? Mathf.Repeat(to, s.length) : to;
			}
			if (m_Queue.Count > 0 && !m_States.Any(s => s.Running))
			{
				var next = State(m_Queue[0]);
				m_Queue.RemoveAt(0);
				Begin(next, true);
			}
		}

		// Sends each event whose time lies in (from, to], counting every lap of a looping clip.
		void Fire(AnimationState s, float from, float to)
		{
			foreach (var e in s.m_Clip.m_Events)
			{
				float t = e.time;
				if (s.Loops && s.length > 0f) t += Mathf.Floor(Mathf.Max(from, 0f) / s.length) * s.length;
				for (; t <= to; t += s.length)
				{
					if (t > from) Send(e);
					if (!s.Loops || s.length <= 0f) break;
				}
			}
		}

		void Send(AnimationEvent e)
		{
			object arg = !string.IsNullOrEmpty(e.stringParameter) ? e.stringParameter : e.floatParameter != 0f ? e.floatParameter : e.intParameter != 0 ? (object)e.intParameter : null;
			if (arg == null) gameObject.SendMessage(e.functionName, SendMessageOptions.DontRequireReceiver);
			else gameObject.SendMessage(e.functionName, arg, SendMessageOptions.DontRequireReceiver);
		}

		internal override Component CloneComponent()
		{
			var a = (Animation)base.CloneComponent();
			a.m_States = m_States.Select(s => new AnimationState { name = s.name, m_Clip = s.m_Clip, speed = s.speed }).ToList();
			a.m_Queue = new List<string>();
			return a;
		}

		internal static void StepAll(float dt)
		{
			foreach (Animation a in FindObjectsOfType(typeof(Animation))) a.Advance(dt);
		}
	}

	public class Animator : Behaviour { }
}
