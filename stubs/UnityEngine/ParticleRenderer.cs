// Stand-in for Unity's UnityEngine.ParticleRenderer (the engine is not to be had here): nothing is drawn.
namespace UnityEngine
{
	public class ParticleRenderer : Renderer
	{
	}
}
