// Stand-in for Unity's physics: colliders, rigidbodies, character controllers, raycasts and contact messages.
using System;
namespace UnityEngine
{
	public class Collider : Component { }
	public class BoxCollider : Collider { }
	public class SphereCollider : Collider { }
	public class CapsuleCollider : Collider { }
	public class MeshCollider : Collider { }
	public class Rigidbody : Component { }
	public class CharacterController : Collider { }
	public class Collision { }
	public struct RaycastHit { }
	public struct Ray { }
	public struct LayerMask { }
	public struct Bounds { }
	public static class Physics { }
	public enum ForceMode { Force }
	public enum CollisionFlags { None }
	public enum RigidbodyInterpolation { None }
}
