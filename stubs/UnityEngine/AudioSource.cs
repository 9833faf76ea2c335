// Stand-in for Unity's UnityEngine.AudioSource (the engine is not to be had here): there is no sound device.
namespace UnityEngine
{
	public sealed class AudioSource : Behaviour
	{
	}
}
