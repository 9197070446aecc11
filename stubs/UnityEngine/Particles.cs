// Stand-in for Unity's particle systems and legacy particle emitters; nothing is drawn.
namespace UnityEngine
{
	public class ParticleSystem : Component { }
	public class ParticleEmitter : Component { }
}
