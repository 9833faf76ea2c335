// Stand-in for Unity's UnityEngine.Animation (the engine is not to be had here): no clips are played, only
// whether it plays.
namespace UnityEngine
{
	public sealed class Animation : Behaviour
	{
		public bool isPlaying;

		public bool Play() { return isPlaying = true; }

		public void Stop() { isPlaying = false; }
	}
}
