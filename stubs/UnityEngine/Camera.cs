// Stand-in for Unity's Camera: projection between world, viewport and screen; nothing is drawn.
namespace UnityEngine
{
	public class Camera : Behaviour { }
}
