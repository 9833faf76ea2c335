// Stand-in for Unity's UnityEngine.GUILayoutOption (the engine is not to be had here).
namespace UnityEngine
{
	public sealed class GUILayoutOption
	{
		internal readonly float minHeight;
		internal GUILayoutOption(float minHeight) { this.minHeight = minHeight; }
	}
}
