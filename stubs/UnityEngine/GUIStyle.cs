// Stand-in for Unity's UnityEngine.GUIStyle (the engine is not to be had here).
namespace UnityEngine
{
	public sealed class GUIStyle
	{
		public int fontSize { get; set; }
	}
}
