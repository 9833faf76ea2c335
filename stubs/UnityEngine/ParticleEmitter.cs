// Stand-in for Unity's legacy UnityEngine.ParticleEmitter (the engine is not to be had here): no particles,
// only whether it emits.
namespace UnityEngine
{
	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}
}
