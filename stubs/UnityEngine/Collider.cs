// Stand-in for Unity's UnityEngine.Collider (the engine is not to be had here): a plain sphere of the given
// radius; Engine tells both objects when it starts to overlap a trigger.
namespace UnityEngine
{
	public class Collider : Component
	{
		public float radius = 0.5f;
		public bool isTrigger;
	}
}
