/*
 * Checks the small display components: effects spawned on a timetable, the rising and blinking
 * flag sign and its pocket, line outlines, screen-size fitting of background and UI, and the video
 * player's end callback. Each test builds prefabs with Resources.Put or plain components, runs the
 * engine in fixed steps and inspects spawned clones, transforms and renderer state. Tests that
 * change Screen or Game.ISEDITOR set them back in a finally block so later tests see the usual
 * values.
 */
using UnityEngine;
using Xunit;

// Timed effects, signs, outlines, screen fitting and video.
public class EffectsTests
{
	public EffectsTests() { Engine.Reset(); }

	/// <summary>
	/// Receives the video's end message by the name passed to Play and counts the calls, so the
	/// test can tell one end from none.
	/// </summary>
	public class Receiver : MonoBehaviour
	{
		public int finished;
		void MovieDone(string nothing) { finished++; }
	}

	[Fact]
	public void TimedEffectsSpawnOneAfterAnother()
	{
		GameObject prefab = new GameObject("Splash");
		Resources.Put("Splash", prefab);
		GameObject place = new GameObject("Place");
		place.transform.position = new Vector3(5f, 0f, 5f);
		EffectTime effects = new GameObject("Effects").AddComponent<EffectTime>();
		effects.effect = new GameObject[] { prefab, prefab };
		effects.effectTime = new float[] { 1f, 2f };
		effects.effectPosition = new Transform[] { place.transform, place.transform };
		effects.scale = new float[] { 2f, 3f };
		// At 1.1 s only the first effect, timed at 1 s, has spawned, at the place's position and
		// scaled by its 2; the run to 3.1 s adds the second.
		Engine.Run(1.1f, 0.05f, false);
		GameObject first = GameObject.Find("Splash(Clone)");
		Assert.Equal(new Vector3(5f, 0f, 5f), first.transform.position);
		Assert.Equal(new Vector3(2f, 2f, 2f), first.transform.localScale);
		Assert.Single(Host.All<Transform>(), t => t.name == "Splash(Clone)");
		Engine.Run(2f, 0.05f, false);
		Assert.Equal(2, System.Array.FindAll(Host.All<Transform>(), t => t.name == "Splash(Clone)").Length);
	}

	[Fact]
	public void TheFlagRisesBlinksAndDropsAndThePocketFollows()
	{
		GameObject flag = new GameObject("Flag");
		flag.AddComponent<SignFlag>();
		GameObject sign = new GameObject("Sign");
		sign.transform.parent = flag.transform;
		Animation blinking = sign.AddComponent<Animation>();
		sign.AddComponent<MeshRenderer>();
		sign.AddComponent<SignBlink>();
		Engine.Step(0.1f);
		Assert.Equal(new Vector3(0f, 20f, 0f), flag.transform.localPosition);
		Assert.False(blinking.isPlaying);
		System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
		// The test expects the blink to wait on real time: it sleeps between tiny steps, gives up
		// after 5 s, and then requires at least 1.4 s to have passed.
		while (!blinking.isPlaying && clock.ElapsedMilliseconds < 5000)
		{
			System.Threading.Thread.Sleep(50);
			Engine.Step(0.001f);
		}
		Assert.True(blinking.isPlaying);
		Assert.True(clock.ElapsedMilliseconds >= 1400);
		Engine.Run(3f, 0.1f, false);
		// Three more seconds take the flag from 20 above its parent to 10 below.
		Assert.Equal(new Vector3(0f, -10f, 0f), flag.transform.localPosition);

		SignPocket pocket = new GameObject("Pocket").AddComponent<SignPocket>();
		GameObject ship = new GameObject("Ship");
		ship.transform.position = new Vector3(3f, 2f, 4f);
		pocket.setTarget(ship.transform);
		pocket.AddIn(flag);
		Engine.Step(0.1f);
		// The pocket takes the ship's x and z but stays at height 0, and takes the flag as its
		// child.
		Assert.Equal(new Vector3(3f, 0f, 4f), pocket.transform.position);
		Assert.Equal(pocket.transform, flag.transform.parent);
	}

	[Fact]
	public void TheRectangleOutlineClosesItsCorners()
	{
		RectangleDrawer rect = new GameObject("Rect").AddComponent<RectangleDrawer>();
		rect.upLine = new GameObject("Up").AddComponent<LineRenderer>();
		rect.downLine = new GameObject("Down").AddComponent<LineRenderer>();
		rect.leftLine = new GameObject("Left").AddComponent<LineRenderer>();
		rect.rightLine = new GameObject("Right").AddComponent<LineRenderer>();
		rect.width = 20f;
		rect.height = 10f;
		rect.lineWidth = 2f;
		rect.color = Color.red;
		Engine.Step(0.02f);
		// With width 20, height 10 and line width 2, the side lines reach 6 from the centre
		// instead of 5, half a line width past the top and bottom, so the corners close.
		Assert.Equal(new Vector3(-10f, 0f, 6f), rect.leftLine.positions[0]);
		Assert.Equal(new Vector3(-10f, 0f, -6f), rect.leftLine.positions[1]);
		Assert.Equal(new Vector3(10f, 0f, 5f), rect.upLine.positions[1]);
		Assert.Equal(Color.red, rect.rightLine.renderer.material.color);

		TrapezoidDrawer trapezoid = new GameObject("Trapezoid").AddComponent<TrapezoidDrawer>();
		trapezoid.upLine = new GameObject("TUp").AddComponent<LineRenderer>();
		trapezoid.leftLine = new GameObject("TLeft").AddComponent<LineRenderer>();
		trapezoid.setFactor(2f);
		// setFactor places the trapezoid's lines at once, without an engine step.
		Assert.Equal(new Vector3(30f, 0f, 44f), trapezoid.upLine.positions[0]);
		Assert.Equal(new Vector3(-14f, 0f, -18f), trapezoid.leftLine.positions[0]);
		// With Game.ISEDITOR set, one step is expected to hide the trapezoid; the finally block
		// restores the flag even if the step throws.
		Game.ISEDITOR = true;
		try
		{
			Engine.Step(0.02f);
		}
		finally
		{
			Game.ISEDITOR = false;
		}
		Assert.False(trapezoid.gameObject.active);
	}

	[Fact]
	public void TheBackgroundCoversTheScreenAndTheButtonKeepsItsSize()
	{
		Screen.width = 1920;
		Screen.height = 1080;
		try
		{
			GameObject bg = new GameObject("Background");
			GUITexture texture = bg.AddComponent<GUITexture>();
			bg.AddComponent<AutoChangeImgSize>();
			UIImageButton button = new GameObject("Button").AddComponent<UIImageButton>();
			button.gameObject.AddComponent<UIImageButtonFixer>().fixedSize = new Vector2(80f, 40f);
			Engine.Step(0.02f);
			// On a 1920 by 1080 screen the background is made 1440 high and its y set to 1080 −
			// 1440, so it overflows the screen downward by 360.
			Assert.Equal(1440f, texture.pixelInset.height);
			Assert.Equal(1080f - 1440f, texture.pixelInset.y);
			Assert.True(button.isFixed);
			Assert.Equal(80f, button.fixedSize.x);

			GameObject bgUI = new GameObject("BackgroundUI");
			bgUI.AddComponent<AutoChangeUIbgSize>();
			GameObject girl = new GameObject("Girl");
			girl.AddComponent<ResetGirl>();
			Screen.dpi = 400f;
			GameObject root = new GameObject("UIRoot");
			root.AddComponent<AutoSetUIScale>();
			Engine.Step(0.02f);
			// The UI background keeps a height of 768 and widens by the screen's 1920/1080 ratio;
			// the girl's x is that width negated plus 58.
			Assert.Equal(new Vector3(768f * 1920f / 1080f, 768f, 1f), bgUI.transform.localScale);
			Assert.Equal(new Vector3(-768f * 1920f / 1080f + 58f, -143f, 0f), girl.transform.localPosition);
			// At 400 dpi the UI root is scaled by 1.25; reactivating it at 132 dpi sets the scale
			// back to one.
			Assert.Equal(Vector3.one * 1.25f, root.transform.localScale);
			Screen.dpi = 132f;
			root.SetActive(false);
			root.SetActive(true);
			Assert.Equal(Vector3.one, root.transform.localScale);
		}
		finally
		{
			Screen.width = 1024;
			Screen.height = 768;
			Screen.dpi = 132f;
		}
	}

	[Fact]
	public void TheVideoTellsItsReceiverWhenItEnds()
	{
		Receiver receiver = new GameObject("Menu").AddComponent<Receiver>();
		AndroidVideoPlayer.Play("intro.mp4", FullScreenMovieScalingMode.AspectFit, FullScreenMovieControlMode.CancelOnInput, "Menu", "MovieDone");
		Engine.Run(2f, 0.1f, false);
		Assert.Equal(0, receiver.finished);
		Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
		Engine.Run(1.5f, 0.1f, false);
		// Nothing is reported at 2 s; by 3.5 s the end has been sent once, the orientation is back
		// to AutoRotation and the player object is gone.
		Assert.Equal(1, receiver.finished);
		Assert.Equal(ScreenOrientation.AutoRotation, Screen.orientation);
		Assert.Empty(Host.All<AndroidVideoPlayer>());
	}
}
