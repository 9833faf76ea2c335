// Stand-in for Unity's UnityEngine.Screen (the engine is not to be had here): a 1024x768 screen at 132 dpi,
// which the host may change.
namespace UnityEngine
{
	public sealed class Screen
	{
		public static int width = 1024;
		public static int height = 768;
		public static float dpi = 132f;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
	}
}
