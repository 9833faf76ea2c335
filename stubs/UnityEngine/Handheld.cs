// Stand-in for Unity's UnityEngine.Handheld (a device, not to be had here): it logs the movie it is asked to
// play.
namespace UnityEngine
{
	public sealed class Handheld
	{
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
		{
			Debug.Log("PlayFullScreenMovie: " + path);
			return true;
		}
	}
}
