// Stand-in for Unity's UnityEngine.Renderer (the engine is not to be had here): nothing is drawn; it keeps its
// material and whether it is enabled.
namespace UnityEngine
{
	public class Renderer : Component
	{
		Material ownMaterial;

		public bool enabled = true;

		public Material material
		{
			get { return ownMaterial ?? (ownMaterial = new Material()); }
			set { ownMaterial = value; }
		}
	}
}
