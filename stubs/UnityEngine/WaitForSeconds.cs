// Stand-in for Unity's UnityEngine.WaitForSeconds (the engine is not to be had here): a coroutine waits that
// much game time.
namespace UnityEngine
{
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
