// Stand-in for UnityEngine.TextMesh: 3D text in the scene, nothing drawn; the host lists the active ones.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class TextMesh : Component
	{
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;

		// The texts of active objects' TextMeshes, as "name: text"; one scaled to nothing, faded out or with its renderer off shows nothing.
		public static IEnumerable<string> Showing()
		{
			return Engine.SceneObjects().Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<TextMesh>())
				.Where(t => !string.IsNullOrEmpty(t.text) && t.transform.lossyScale.x != 0f && (t.GetComponent<Renderer>() == null || t.GetComponent<Renderer>().enabled && t.GetComponent<Renderer>().sharedMaterial.color.a > 0f))
				.Select(t => t.name + ": " + t.text);
		}
	}
}
