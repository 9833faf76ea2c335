// Stand-in for Unity's UnityEngine.Random (the engine is not to be had here).
namespace UnityEngine
{
	public sealed class Random
	{
		static readonly System.Random source = new System.Random();

		public static float Range(float min, float max) { return min + (float)source.NextDouble() * (max - min); }
	}
}
