// Stand-in for Unity's renderers, materials, shaders, meshes and lights: the data the game reads and sets.
// Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material m_Shared;
		bool m_Instanced;

		public bool enabled { get; set; } = true;
		// A renderer given no material by its builder has a plain one of its own.
		public Material sharedMaterial
		{
			get { return m_Shared ?? (m_Shared = new Material((Shader)null) { name = "Default-Material" }); }
			set { m_Shared = value; m_Instanced = false; }
		}
		// The first read makes a copy that only this renderer uses.
		public Material material
		{
			get
			{
				if (!m_Instanced) { m_Shared = new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" }; m_Instanced = true; }
				return m_Shared;
			}
			set { sharedMaterial = value; }
		}
		/// <summary>
		/// This stub returns a one-element array holding only the instanced material, unlike Unity,
		/// which returns a copy of every material slot on the renderer.
		/// </summary>
		public Material[] materials { get { return new[] { material }; } }

		internal override Component CloneComponent()
		{
			var r = (Renderer)base.CloneComponent();
			r.m_Instanced = false;
			return r;
		}
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class TrailRenderer : Renderer
	{
		public float time { get; set; } = 5f;
		public float endWidth { get; set; }
	}

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader with that name in this stub, unlike Unity, whose Shader.Find
		/// returns null when no shader of that name is found.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
		Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();

		public Material(Shader shader) { }
		public Material(Material source)
		{
			name = source.name;
			mainTexture = source.mainTexture;
			mainTextureScale = source.mainTextureScale;
			m_Colors = new Dictionary<string, Color>(source.m_Colors);
			m_Offsets = new Dictionary<string, Vector2>(source.m_Offsets);
		}

		public Texture mainTexture { get; set; }
		public Vector2 mainTextureScale { get; set; } = Vector2.one;
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Color GetColor(string name) { Color c; return m_Colors.TryGetValue(name, out c) ? c : Color.white; }
		public void SetColor(string name, Color value) { m_Colors[name] = value; }
		Vector2 GetTextureOffset(string name) { Vector2 v; return m_Offsets.TryGetValue(name, out v) ? v : Vector2.zero; }
		public void SetTextureOffset(string name, Vector2 offset) { m_Offsets[name] = offset; }
	}

	public class Mesh : Object
	{
		Vector3[] m_Vertices = new Vector3[0], m_Normals = new Vector3[0];
		Vector2[] m_UV = new Vector2[0];
		Vector4[] m_Tangents = new Vector4[0];
		int[] m_Triangles = new int[0];

		// Arrays are copied in and out, as the engine does.
		public Vector3[] vertices { get { return (Vector3[])m_Vertices.Clone(); } set { m_Vertices = (Vector3[])value.Clone(); } }
		public Vector3[] normals { get { return (Vector3[])m_Normals.Clone(); } }
		public Vector2[] uv { get { return (Vector2[])m_UV.Clone(); } set { m_UV = (Vector2[])value.Clone(); } }
		public Vector4[] tangents { get { return (Vector4[])m_Tangents.Clone(); } set { m_Tangents = (Vector4[])value.Clone(); } }
		public int[] triangles { get { return (int[])m_Triangles.Clone(); } set { m_Triangles = (int[])value.Clone(); } }
		public Bounds bounds { get; private set; }
		/// <summary>
		/// The submesh index is ignored here and the whole triangle list comes back, unlike Unity,
		/// which returns only the triangles of the given submesh.
		/// </summary>
		public int[] GetTriangles(int submesh) { return triangles; }

		public void Clear()
		{
			m_Vertices = new Vector3[0]; m_Normals = new Vector3[0]; m_UV = new Vector2[0]; m_Tangents = new Vector4[0]; m_Triangles = new int[0];
		}

		// Each vertex's normal is the normalized sum of the faces it belongs to.
		public void RecalculateNormals()
		{
			m_Normals = new Vector3[m_Vertices.Length];
			for (int i = 0; i + 2 < m_Triangles.Length; i += 3)
			{
				int a = m_Triangles[i], b = m_Triangles[i + 1], c = m_Triangles[i + 2];
				Vector3 n = Vector3.Cross(m_Vertices[b] - m_Vertices[a], m_Vertices[c] - m_Vertices[a]);
				m_Normals[a] += n; m_Normals[b] += n; m_Normals[c] += n;
			}
			for (int i = 0; i < m_Normals.Length; i++) m_Normals[i] = m_Normals[i].normalized;
		}

		public void RecalculateBounds()
		{
			if (m_Vertices.Length == 0) { bounds = new Bounds(); return; }
			Vector3 min = m_Vertices[0], max = m_Vertices[0];
			foreach (var v in m_Vertices) { min = Vector3.Min(min, v); max = Vector3.Max(max, v); }
			bounds = new Bounds((min + max) * 0.5f, max - min);
		}
	}

	public class MeshFilter : Component
	{
		public Mesh mesh { get; set; }
	}

	public class Light : Behaviour { }
}
