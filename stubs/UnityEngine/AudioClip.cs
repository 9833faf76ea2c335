// Stand-in for Unity's UnityEngine.AudioClip (the engine is not to be had here): a blank clip.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
	}
}
