// Stand-in for Unity's Transform.localToWorldMatrix as the game uses it (a snapshot of a transform's position,
// rotation and scale that maps a local point to the world), and for the normalising of a rotation a transform is given.
namespace UnityEngine
{
	public partial struct Matrix4x4
	{
		internal Vector3 m_Position, m_Scale;
		internal Quaternion m_Rotation;
		public Vector3 MultiplyPoint3x4(Vector3 point) { return m_Position + m_Rotation * Vector3.Scale(m_Scale, point); }
	}

	public partial class Transform
	{
		public Matrix4x4 localToWorldMatrix { get { return new Matrix4x4 { m_Position = position, m_Rotation = rotation, m_Scale = lossyScale }; } }

		// A transform keeps its rotation at unit length, whatever quaternion it is given.
		static Quaternion Unit(Quaternion q)
		{
			float m = (float)System.Math.Sqrt(Quaternion.Dot(q, q));
			return m < 1e-8f ? Quaternion.identity : new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
		}
	}
}
