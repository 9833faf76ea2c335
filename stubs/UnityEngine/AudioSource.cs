// Stand-in for Unity's UnityEngine.AudioSource (the engine is not to be had here): there is no sound device;
// it keeps its clip and whether it plays.
namespace UnityEngine
{
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying;

		public void Play() { isPlaying = true; }

		public void Pause() { isPlaying = false; }
	}
}
