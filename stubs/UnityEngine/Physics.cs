// Stand-in for Unity's physics, plain: box, sphere and capsule colliders in world space (position and scale,
// rotation ignored), raycasts, rigidbodies moved by velocity and gravity, character controllers that land on
// what is below them, trigger and collision messages when colliders start and stop overlapping, OnMouseDown.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		internal Rigidbody Body { get { return GetComponentInParent<Rigidbody>(); } }
		public Bounds bounds { get { return new Bounds(transform.TransformPoint(Center), WorldSize); } }
		internal virtual Vector3 Center { get { return Vector3.zero; } }
		internal virtual Vector3 Size { get { return Vector3.one; } }
		internal virtual Vector3 WorldSize { get { return Vector3.Scale(Abs(transform.lossyScale), Size); } }
		internal bool Live { get { return enabled && !m_Destroyed && gameObject.activeInHierarchy; } }
		static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }

		// Distance along a unit ray to where it enters this collider; a ray that starts inside does not hit it.
		internal bool RayEntry(Ray ray, out float distance)
		{
			// Tests the world-axis box from bounds, so rotated, round and capsule colliders are
			// hit as that box, unlike Unity, which tests each collider's true shape.
			Bounds b = bounds;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float o = ray.origin[i], d = ray.direction[i], lo = b.min[i], hi = b.max[i];
				if (Math.Abs(d) < 1e-8f) { if (o < lo || o > hi) { distance = 0f; return false; } continue; }
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				near = Math.Max(near, t1);
				far = Math.Min(far, t2);
			}
			distance = near;
			return near >= 0f && near <= far;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		internal override Vector3 Center { get { return center; } }
		internal override Vector3 Size { get { return size; } }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		internal override Vector3 Center { get { return center; } }
		internal override Vector3 WorldSize { get { Vector3 s = transform.lossyScale; return Vector3.one * (2f * radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)))); } }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		internal override Vector3 Center { get { return center; } }
		internal override Vector3 Size { get { return new Vector3(2f * radius, Math.Max(height, 2f * radius), 2f * radius); } }
	}

	public class CharacterController : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		internal override Vector3 Center { get { return center; } }
		internal override Vector3 Size { get { return new Vector3(2f * radius, Math.Max(height, 2f * radius), 2f * radius); } }

		// Moves by motion; moving down onto the top of a solid collider below stops there and reports CollidedBelow.
		public CollisionFlags Move(Vector3 motion)
		{
			var flags = CollisionFlags.None;
			Bounds before = bounds;
			transform.position += motion;
			// Only downward or level moves are checked, and only against tops below; sideways and
			// upward moves pass through colliders, unlike Unity, which stops the controller on any
			// side.
			if (motion.y <= 0f)
			{
				Bounds after = bounds;
				float floor = float.NegativeInfinity;
				foreach (var c in Physics.LiveColliders())
				{
					if (c.isTrigger || c.transform.IsChildOf(transform)) continue;
					Bounds b = c.bounds;
					if (b.max.y > before.min.y + 0.01f || b.max.y < after.min.y) continue;
					if (b.max.x <= after.min.x || b.min.x >= after.max.x || b.max.z <= after.min.z || b.min.z >= after.max.z) continue;
					floor = Math.Max(floor, b.max.y);
				}
				if (floor > float.NegativeInfinity)
				{
					transform.position += new Vector3(0f, floor - after.min.y, 0f);
					flags = CollisionFlags.CollidedBelow;
				}
			}
			return flags;
		}
	}

	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
	public enum RigidbodyInterpolation { None = 0, Interpolate = 1 }
	[Flags] public enum CollisionFlags { None = 0, CollidedSides = 1, CollidedAbove = 2, CollidedBelow = 4 }

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		internal Vector3 m_AngularVelocity;
		public float mass { get; set; } = 1f;
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }
		public RigidbodyInterpolation interpolation { get; set; }
		public int solverIterations { get; set; } = 6;

		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic) return;
			switch (mode)
			{
				case ForceMode.Force: velocity += force / mass * Time.fixedDeltaTime; break;
				case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				default: velocity += force; break;
			}
		}
		/// <summary>
		/// Divides by mass, unlike Unity, which applies torque through the body's inertia tensor.
		/// </summary>
		public void AddTorque(Vector3 torque) { if (!isKinematic) m_AngularVelocity += torque / mass * Time.fixedDeltaTime; }
		// Pushes away from the centre, weaker with distance, none beyond the radius; upwardsModifier lifts the push.
		public void AddExplosionForce(float force, Vector3 position, float radius, float upwardsModifier, ForceMode mode)
		{
			Vector3 from = position - Vector3.up * upwardsModifier, d = transform.position - from;
			float dist = Vector3.Distance(transform.position, position);
			if (radius > 0f && dist > radius) return;
			AddForce(d.normalized * force * (radius > 0f ? 1f - dist / radius : 1f), mode);
		}
	}

	/// <summary>
	/// Carries only the other collider, unlike Unity's Collision, which also gives contact points
	/// and relative velocity.
	/// </summary>
	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct Ray
	{
		Vector3 m_Direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; m_Direction = direction.normalized; }
		public Vector3 origin { get; set; }
		public Vector3 direction { get { return m_Direction; } set { m_Direction = value.normalized; } }
		public Vector3 GetPoint(float distance) { return origin + m_Direction * distance; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	/// <summary>
	/// Holds no mask here, unlike Unity's LayerMask, which wraps an int and converts to and from
	/// one.
	/// </summary>
	public struct LayerMask { }

	public struct Bounds
	{
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 center { get; set; }
		public Vector3 size { get; set; }
		public Vector3 min { get { return center - size * 0.5f; } }
		public Vector3 max { get { return center + size * 0.5f; } }
	}

	public static class Physics
	{
		const int DefaultRaycastLayers = ~(1 << 2);
		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { return Raycast(new Ray(origin, direction), out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers); }
		// The nearest enabled collider of an active object on a layer in the mask; triggers are hit too.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			if (ray.direction == Vector3.zero) return false;
			float best = maxDistance;
			foreach (var c in LiveColliders())
			{
				float d;
				if ((layerMask & (1 << c.gameObject.layer)) == 0 || !c.RayEntry(ray, out d) || d > best) continue;
				best = d;
				hitInfo = new RaycastHit { collider = c, point = ray.GetPoint(d) };
			}
			return hitInfo.collider != null;
		}

		internal static IEnumerable<Collider> LiveColliders()
		{
			foreach (var go in Engine.SceneObjects())
				if (go.activeInHierarchy)
					foreach (var c in go.m_Components)
						if (c is Collider col && col.Live) yield return col;
		}

		static readonly HashSet<(Collider, Collider)> s_Touching = new HashSet<(Collider, Collider)>();
		static Physics() { Engine.OnReset += s_Touching.Clear; }

		internal static void Step(float dt)
		{
			foreach (var go in Engine.SceneObjects())
				foreach (var rb in go.m_Components.OfType<Rigidbody>().ToArray())
				{
					if (rb.m_Destroyed || rb.isKinematic || !go.activeInHierarchy) continue;
					if (rb.useGravity) rb.velocity += gravity * dt;
					rb.transform.position += rb.velocity * dt;
					if (rb.m_AngularVelocity != Vector3.zero) rb.transform.rotation = Quaternion.AngleAxis(rb.m_AngularVelocity.magnitude * dt * Mathf.Rad2Deg, rb.m_AngularVelocity) * rb.transform.rotation;
				}

			var live = LiveColliders().ToArray();
			var boxes = live.Select(c => c.bounds).ToArray();
			var bodies = live.Select(c => c.Body).ToArray();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < live.Length; i++)
				for (int j = i + 1; j < live.Length; j++)
				{
					Collider a = live[i], b = live[j];
					if (bodies[i] == null && bodies[j] == null && !(a is CharacterController) && !(b is CharacterController)) continue;
					if ((bodies[i] != null && bodies[i] == bodies[j]) || a.gameObject == b.gameObject || !Overlap(boxes[i], boxes[j])) continue;
					// Overlaps are only reported, never pushed apart, and only on entry and exit,
					// unlike Unity, which also resolves solid contacts and sends Stay messages
					// each step.
					now.Add((a, b));
					if (!s_Touching.Contains((a, b)) && a.Live && b.Live) Contact(a, b, "Enter");
				}
			foreach (var pair in s_Touching)
				if (!now.Contains(pair) && pair.Item1.Live && pair.Item2.Live) Contact(pair.Item1, pair.Item2, "Exit");
			s_Touching.Clear();
			s_Touching.UnionWith(now);

			if (Input.GetMouseButtonDown(0) && Camera.main != null)
			{
				RaycastHit hit;
				if (Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
					hit.collider.gameObject.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
			}
		}

		static bool Overlap(Bounds a, Bounds b)
		{
			for (int i = 0; i < 3; i++) if (a.max[i] < b.min[i] || b.max[i] < a.min[i]) return false;
			return true;
		}

		// Each side hears of the other, on its own object and on its rigidbody's object if that is another.
		static void Contact(Collider a, Collider b, string phase)
		{
			bool trigger = a.isTrigger || b.isTrigger;
			Tell(a, b, trigger ? "OnTrigger" + phase : "OnCollision" + phase, trigger);
			Tell(b, a, trigger ? "OnTrigger" + phase : "OnCollision" + phase, trigger);
		}

		static void Tell(Collider self, Collider other, string message, bool trigger)
		{
			object arg = trigger ? (object)other : new Collision { collider = other };
			self.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			Rigidbody rb = self.Body;
			if (rb != null && rb.gameObject != self.gameObject) rb.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}
	}

	public static partial class Engine
	{
		// Once a frame, in scaled time: agents walk, animations advance, bodies move, contacts are told.
		static partial void StepPhysics(float dt)
		{
			// The passed dt is replaced by one frame of scaled time, so physics runs once per
			// frame, unlike Unity, which steps in fixed increments of Time.fixedDeltaTime.
			dt = FrameTime * Time.timeScale;
			AI.NavMeshAgent.StepAll(dt);
			Animation.StepAll(dt);
			Physics.Step(dt);
		}
	}
}
