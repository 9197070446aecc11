// Stand-in for Unity's renderers, materials, meshes and lights; nothing is drawn.
namespace UnityEngine
{
	public class Renderer : Component { }
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class TrailRenderer : Renderer { }
	public class Material : Object { }
	public class Shader : Object { }
	public class Mesh : Object { }
	public class MeshFilter : Component { }
	public class Light : Behaviour { }
}
