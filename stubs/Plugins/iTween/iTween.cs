// Stand-in for the iTween tweening library. Each call adds an iTween component to its target, which the engine's
// Update steps by Time.deltaTime (unscaled with "ignoretimescale") after any "delay", eased roughly as "easetype"
// asks, landing exactly on the target value. A tween that starts stops a running tween of the same property on
// that object, but one that repeats a running tween (same call, same arguments) is dropped instead. Fades set the
// alpha of the renderers' material colour and of GUITextures on the object and its children; CameraFadeAdd makes a
// full-screen black GUITexture that CameraFadeTo fades.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	/// <summary>
	/// Only four of iTween's ease types exist here; iTween has many more, such as linear and the
	/// quad and cubic curves.
	/// </summary>
	public enum EaseType { easeInExpo, easeOutExpo, easeInOutExpo, spring }

	static GameObject s_CameraFade;

	string m_Kind, m_Property;
	Hashtable m_Args;
	float m_Time, m_Delay, m_Clock;
	bool m_IgnoreTimeScale;
	EaseType m_Ease;
	Action<float> m_Step;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }
	public static void RotateAdd(GameObject target, Vector3 amount, float time) { Launch(target, "rotateadd", Hash("amount", amount, "time", time)); }
	public static void PunchScale(GameObject target, Vector3 amount, float time) { Launch(target, "punchscale", Hash("amount", amount, "time", time)); }
	public static void ShakePosition(GameObject target, Vector3 amount, float time) { Launch(target, "shake", Hash("amount", amount, "time", time)); }
	public static void FadeTo(GameObject target, float alpha, float time) { Launch(target, "fade", Hash("alpha", alpha, "time", time)); }
	public static void FadeFrom(GameObject target, float alpha, float time) { Launch(target, "fadefrom", Hash("alpha", alpha, "time", time)); }

	public static GameObject CameraFadeAdd()
	{
		if (s_CameraFade == null)
		{
			s_CameraFade = new GameObject("iTween Camera Fade");
			GUITexture fade = s_CameraFade.AddComponent<GUITexture>();
			fade.texture = new Texture2D(1, 1);
			fade.pixelInset = new Rect(0f, 0f, Screen.width, Screen.height);
			fade.color = new Color(0f, 0f, 0f, 0f);
		}
		return s_CameraFade;
	}

	// Without a CameraFadeAdd first there is nothing to fade.
	public static void CameraFadeTo(float amount, float time) { CameraFadeTo(Hash("amount", amount, "time", time)); }
	public static void CameraFadeTo(Hashtable args)
	{
		if (s_CameraFade == null) return;
		var fade = new Hashtable(args);
		fade["alpha"] = args["amount"];
		Launch(s_CameraFade, "fade", fade);
	}

	static void Launch(GameObject target, string kind, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.m_Kind = kind;
		tween.m_Args = args;
		// Only "time" sets the length; iTween's "speed" alternative is ignored here, so a tween
		// given only a speed lasts the default one second.
		tween.m_Time = tween.Arg("time", 1f);
		tween.m_Delay = tween.Arg("delay", 0f);
		// An ease type given as a string, which iTween also accepts, fails this cast here.
		tween.m_Ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo;
		tween.m_IgnoreTimeScale = args.ContainsKey("ignoretimescale") && (bool)args["ignoretimescale"];
	}

	float Arg(string key, float otherwise) { return m_Args.ContainsKey(key) ? Convert.ToSingle(m_Args[key]) : otherwise; }

	void Update()
	{
		m_Clock += m_IgnoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (m_Clock < m_Delay) return;
		if (m_Step == null) Begin();
		if (!enabled) return;
		float t = m_Time > 0f ? Mathf.Clamp01((m_Clock - m_Delay) / m_Time) : 1f;
		m_Step(t);
		// No "oncomplete" message is sent when the tween ends, and "onstart", "onupdate" and
		// "looptype" are never read, while iTween honours all of them.
		if (t >= 1f) { enabled = false; Destroy(this); }
	}

	// Reads the start values when the delay is over, as the tween starts; a repeat of a running tween drops itself.
	void Begin()
	{
		m_Property = m_Kind == "move" || m_Kind == "shake" ? "position" : m_Kind == "scale" || m_Kind == "punchscale" ? "scale"
			: m_Kind == "rotate" || m_Kind == "rotateadd" ? "rotation" : "alpha";
		foreach (iTween other in GetComponents<iTween>())
			if (other != this && other.enabled && other.m_Step != null && other.m_Kind == m_Kind && other.m_Args.Count == m_Args.Count && m_Args.Keys.Cast<object>().All(k => Equals(other.m_Args[k], m_Args[k]))) { enabled = false; Destroy(this); return; }
		foreach (iTween other in GetComponents<iTween>())
			if (other != this && other.m_Step != null && other.m_Property == m_Property) { other.enabled = false; Destroy(other); }

		Transform tr = transform;
		bool local = m_Args.ContainsKey("islocal") && (bool)m_Args["islocal"];
		Vector3 amount = m_Args["amount"] is Vector3 v ? v : Vector3.zero;
		switch (m_Kind)
		{
			case "move":
				// The target must be a Vector3 here, while iTween also takes a Transform; the
				// per-axis "x", "y", "z" and "path" arguments are not read.
				Vector3 from = local ? tr.localPosition : tr.position, to = (Vector3)m_Args["position"];
				m_Step = t => SetPosition(tr, local, Tween(from, to, t));
				break;
			case "shake":
				Vector3 at = local ? tr.localPosition : tr.position;
				m_Step = t => SetPosition(tr, local, t >= 1f ? at : at + new Vector3(amount.x * UnityEngine.Random.Range(-1f, 1f), amount.y * UnityEngine.Random.Range(-1f, 1f), amount.z * UnityEngine.Random.Range(-1f, 1f)) * (1f - t));
				break;
			case "scale":
				Vector3 size = tr.localScale, scale = (Vector3)m_Args["scale"];
				m_Step = t => tr.localScale = Tween(size, scale, t);
				break;
			case "punchscale":
				Vector3 rest = tr.localScale;
				m_Step = t => tr.localScale = t >= 1f ? rest : rest + amount * ((1f - t) * Mathf.Sin(t * Mathf.PI * 6f));
				break;
			case "rotate":
				Vector3 angles = local ? tr.localEulerAngles : tr.eulerAngles, rotation = (Vector3)m_Args["rotation"];
				m_Step = t =>
				{
					float e = Ease(t);
					Vector3 r = t >= 1f ? rotation : new Vector3(Mathf.LerpAngle(angles.x, rotation.x, e), Mathf.LerpAngle(angles.y, rotation.y, e), Mathf.LerpAngle(angles.z, rotation.z, e));
					if (local) tr.localEulerAngles = r; else tr.eulerAngles = r;
				};
				break;
			case "rotateadd":
				Quaternion start = tr.rotation;
				m_Step = t => tr.rotation = start * Quaternion.Euler(amount * (t >= 1f ? 1f : Ease(t)));
				break;
			default:
				float alpha = Arg("alpha", 1f);
				var fades = new List<(Action<float> set, float from, float to)>();
				foreach (Renderer r in GetComponentsInChildren<Renderer>())
				{
					Material m = r.material;
					fades.Add((a => { Color c = m.color; c.a = a; m.color = c; }, m.color.a, alpha));
				}
				foreach (GUITexture g in GetComponentsInChildren<GUITexture>())
					fades.Add((a => { Color c = g.color; c.a = a; g.color = c; }, g.color.a, alpha));
				if (m_Kind == "fadefrom")
					for (int i = 0; i < fades.Count; i++) fades[i] = (fades[i].set, fades[i].to, fades[i].from);
				m_Step = t => { foreach (var f in fades) f.set(Tween(f.from, f.to, t)); };
				break;
		}
	}

	static void SetPosition(Transform tr, bool local, Vector3 v) { if (local) tr.localPosition = v; else tr.position = v; }

	Vector3 Tween(Vector3 from, Vector3 to, float t) { return t >= 1f ? to : from + (to - from) * Ease(t); }
	float Tween(float from, float to, float t) { return t >= 1f ? to : from + (to - from) * Ease(t); }

	float Ease(float t)
	{
		if (t >= 1f) return 1f;
		switch (m_Ease)
		{
			case EaseType.easeInExpo: return t <= 0f ? 0f : Mathf.Pow(2f, 10f * (t - 1f));
			case EaseType.easeInOutExpo: return t < 0.5f ? Mathf.Pow(2f, 20f * t - 10f) / 2f : (2f - Mathf.Pow(2f, 10f - 20f * t)) / 2f;
			case EaseType.spring: return 1f - (1f - t) * (1f - t) * Mathf.Cos(t * Mathf.PI * 3f);
			default: return 1f - Mathf.Pow(2f, -10f * t);
		}
	}
}
