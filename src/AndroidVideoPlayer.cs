/*
 * Plays a full-screen movie from a throwaway GameObject and then notifies a named receiver. Play
 * creates the host and starts the coroutine. The coroutine forces landscape, waits for playback to
 * end, restores auto-rotation, sends the finish message and destroys its host.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AndroidVideoPlayer : MonoBehaviour
{
	IEnumerator ProcessPlay (string name, FullScreenMovieScalingMode sMode, FullScreenMovieControlMode cMode, string onFinishReciver, string onFinishFunction)
	{
		Screen.orientation = ScreenOrientation.LandscapeLeft;

		Handheld.PlayFullScreenMovie(name, Color.black, cMode, sMode);

		float rt = Time.realtimeSinceStartup;
		// Once real time outruns game time by 0.1 s more than this baseline, game time is taken to
		// have stalled for the movie and the wait ends. Either way the wait stops after three
		// seconds.
		float oldDelta = rt - Time.time;
		float endTime = rt + 3.0f;
		while (true) {
			rt = Time.realtimeSinceStartup;
			float delta = rt - Time.time;
			if (delta - oldDelta > 0.1f)
				break;
			if (rt > endTime)
				break;
			yield return null;
		}

		Screen.orientation = ScreenOrientation.AutoRotation;

		GameObject obj = GameObject.Find(onFinishReciver);

		obj.SendMessage(onFinishFunction, string.Empty);

		Destroy(this.gameObject);
	}

	public static void Play (string name, FullScreenMovieScalingMode sMode, FullScreenMovieControlMode cMode, string onFinishReciver, string onFinishFunction)
	{
		GameObject obj = new GameObject();
		AndroidVideoPlayer p = obj.AddComponent<AndroidVideoPlayer>();
		p.StartCoroutine(p.ProcessPlay(name, sMode, cMode, onFinishReciver, onFinishFunction));
	}
}
