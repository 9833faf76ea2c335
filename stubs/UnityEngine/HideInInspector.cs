// Stand-in for Unity's UnityEngine.HideInInspector (the engine is not to be had here).
namespace UnityEngine
{
	[System.AttributeUsage(System.AttributeTargets.Field)]
	public sealed class HideInInspector : System.Attribute
	{
	}
}
