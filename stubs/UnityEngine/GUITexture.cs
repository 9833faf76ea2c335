// Stand-in for Unity's UnityEngine.GUITexture (the engine is not to be had here): it keeps its pixel inset.
namespace UnityEngine
{
	public sealed class GUITexture : Behaviour
	{
		public Rect pixelInset { get; set; }
	}
}
