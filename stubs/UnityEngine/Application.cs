// Stand-in for Unity's UnityEngine.Application (the engine is not to be had here): scenes are not written, so
// LoadLevel records and logs the level asked for.
namespace UnityEngine
{
	public sealed class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string loadedLevelName;

		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			Debug.Log("LoadLevel: " + name);
		}
	}
}
