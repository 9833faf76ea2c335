// Stand-in for Unity's UnityEngine.TextMesh (the engine is not to be had here): it keeps its text.
namespace UnityEngine
{
	public sealed class TextMesh : Component
	{
		public string text { get; set; }
	}
}
