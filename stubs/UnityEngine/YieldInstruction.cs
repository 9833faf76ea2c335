// Stand-in for Unity's UnityEngine.YieldInstruction (the engine is not to be had here).
namespace UnityEngine
{
	public class YieldInstruction { }
}
