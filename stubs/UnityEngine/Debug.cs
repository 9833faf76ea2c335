// Stand-in for Unity's UnityEngine.Debug (the engine is not to be had here): the log goes to the console.
namespace UnityEngine
{
	public sealed class Debug
	{
		public static void Log(object message) { System.Console.WriteLine(message); }
		public static void LogError(object message) { System.Console.Error.WriteLine(message); }
	}
}
