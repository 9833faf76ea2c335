// Stand-in for Unity's UnityEngine.MeshRenderer (the engine is not to be had here): nothing is drawn.
namespace UnityEngine
{
	public class MeshRenderer : Renderer
	{
	}
}
