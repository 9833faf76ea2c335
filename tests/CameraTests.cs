/*
 * Checks, through the test engine, how the battle cameras hand over to each other and how the
 * debug toggles and the touch-driven cameras respond. Each test builds its scene from bare game
 * objects, steps the engine by fixed time slices and asserts on camera enable flags,
 * GameGUI.opCam, object activity and transform angles or distances. The constructor resets the
 * engine so each test starts from a fresh state, while Switcher and Finger are the shared builders
 * for the camera set and for touches.
 */
using UnityEngine;
using Xunit;

// Camera switch and the debug toggles.
public class CameraTests
{
	/// <summary>
	/// xUnit makes a new instance for every test, so this reset runs before each one.
	/// </summary>
	public CameraTests() { Engine.Reset(); }

	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	// The battle screen with its main, angled and feature cameras.
	static CameraSwitcher Switcher()
	{
		// GameGUI sits on the switcher's own object because the first test fetches it with
		// GetComponent; the angled camera starts disabled so that only the main camera is enabled
		// at first.
		GameObject gui = new GameObject("GameGUI");
		gui.AddComponent<GameGUI>();
		CameraSwitcher switcher = gui.AddComponent<CameraSwitcher>();
		switcher.gameCamCtrl = new GameObject("MainCam").AddComponent<CameraController>();
		switcher.gameCamCtrl.gameObject.AddComponent<Camera>();
		switcher.cam_45dCtrl = new GameObject("Cam45").AddComponent<Cam_45Controller>();
		switcher.cam_45dCtrl.gameObject.AddComponent<Camera>().enabled = false;
		switcher.cam_FeatureCtrl = new GameObject("FeatureCam").AddComponent<CameraFeature>();
		switcher.cam_FeatureCtrl.gameObject.AddComponent<Camera>();
		return switcher;
	}

	[Fact]
	public void TheSwitcherTurnsBetweenTheCamerasAndTheFeatureCameraHandsBack()
	{
		CameraSwitcher switcher = Switcher();
		GameGUI gameGUI = switcher.GetComponent<GameGUI>();
		Camera main = switcher.gameCamCtrl.camera;
		Camera angled = switcher.cam_45dCtrl.camera;
		Camera feature = switcher.cam_FeatureCtrl.camera;
		GameObject weather = new GameObject("Weather");
		weather.tag = "Weather";
		WeatherInfo info = weather.AddComponent<WeatherInfo>();
		info.goodSea = Child(weather, "GoodSea");
		info.fastSea = Child(weather, "FastSea");
		info.sky = Child(weather, "Sky");
		GameObject fog = new GameObject("WarFog");
		fog.AddComponent<WarFog>().fog = Child(fog, "Fog");
		// One step lets the new components start before anything is asserted; the feature camera
		// must stay off until a shot asks for it.
		Engine.Step(0.02f);
		Assert.False(feature.enabled);

		switcher.switch45d();
		Assert.True(angled.enabled && !main.enabled);
		Assert.Same(angled, gameGUI.opCam);
		// The angled view shows the sky and the good sea and hides the fast sea; switching back
		// hides the sky and shows the fast sea.
		Assert.True(info.sky.active && info.goodSea.active && !info.fastSea.active);
		switcher.switch45d();
		Assert.True(main.enabled && !angled.enabled);
		Assert.Same(main, gameGUI.opCam);
		Assert.True(!info.sky.active && info.fastSea.active);

		// A shot with the feature camera: its caller turns the feature camera on, then Begin follows the shell.
		GameObject shell = new GameObject("Shell");
		switcher.SetFeatureCam(true);
		switcher.cam_FeatureCtrl.CameraFeatureBegin(shell.transform);
		Assert.True(feature.enabled && !main.enabled && !angled.enabled);
		Assert.Same(feature, gameGUI.opCam);
		// The war fog is hidden while the feature camera runs and is shown again once
		// CameraFeatureEnd hands back to the main camera.
		Assert.False(WarFog.Instance.fog.active);
		shell.transform.position = new Vector3(40f, 0f, 0f);
		Engine.Step(0.02f);
		// After one step the feature camera's x matches the shell's new x of 40, so it tracks the
		// shell from frame to frame.
		Assert.Equal(40f, feature.transform.position.x);
		switcher.cam_FeatureCtrl.CameraFeatureEnd();
		Assert.True(main.enabled && !feature.enabled);
		Assert.Same(main, gameGUI.opCam);
		Assert.True(WarFog.Instance.fog.active);
	}

	// A ship's move follows it with the feature camera; one started within the two seconds before the last hands
	// it back keeps it.
	[Fact]
	public void ANewMoveKeepsTheFeatureCameraThatTheLastMoveWouldHandBack()
	{
		Camera feature = Switcher().cam_FeatureCtrl.camera;
		GameObject ship = new GameObject("Ship");
		ship.AddComponent<ShipController>();
		ShipMoveComponent move = ship.AddComponent<ShipMoveComponent>();
		Engine.Step(0.02f);
		move.readyForMoving(new System.Collections.ArrayList { new Vector2(0f, 0f), new Vector2(0f, 4f) }, 40f, 1f, true);
		Assert.True(feature.enabled);
		Engine.Run(0.3f, 0.02f, true);
		Assert.False(move.shipIsMoving());
		// The first path is 4 units long and the second 60, so the second move is still under way
		// after 2.2 s.
		move.readyForMoving(new System.Collections.ArrayList { new Vector2(0f, 4f), new Vector2(0f, 64f) }, 20f, 1f, true);
		Engine.Run(2.2f, 0.02f, false);
		Assert.True(move.shipIsMoving());
		Assert.True(feature.enabled);
	}

	[Fact]
	public void DebugTogglesHideDetailsNarrowTheCameraAndHideShips()
	{
		GameObject detail = new GameObject("Clouds");
		GameObject ship = new GameObject("Ship");
		ship.AddComponent<ShipController>();
		GameObject panel = new GameObject("Filter");
		panel.layer = 5;
		DetailFilter filter = panel.AddComponent<DetailFilter>();
		filter._details = new GameObject[] { detail };
		filter._myCamera = new GameObject("MyCam").AddComponent<Camera>();
		filter._cameras = new Camera[] { filter._myCamera };
		Engine.Step(0.02f);
		// The toggle buttons are clicked at heights 30, 190 and 250; clicking 30 again at the end
		// turns the details back on.
		Host.Click(10f, 30f);
		Assert.False(detail.active);
		Host.Click(10f, 60f + 100f + 30f);
		// 1 << 5 is the mask of layer 5 alone, the layer the filter panel was put on, so the
		// camera then draws only that layer.
		Assert.Equal(1 << 5, filter._myCamera.cullingMask);
		Host.Click(10f, 60f + 100f + 60f + 30f);
		Assert.False(ship.active);
		Host.Click(10f, 30f);
		Assert.True(detail.active);
	}

	static Touch Finger(int id, TouchPhase phase, float x, float dx)
	{
		Touch touch = new Touch();
		touch.fingerId = id;
		touch.phase = phase;
		touch.position = new Vector2(x, 100f);
		touch.deltaPosition = new Vector2(dx, 0f);
		return touch;
	}

	[Fact]
	public void TheDisplayCameraSwaysFollowsADragAndZoomsWithAPinchWhileTurning()
	{
		GameObject focus = new GameObject("Ship");
		new GameObject("Gestures").AddComponent<FingerGestures>();
		DisplayCamera display = new GameObject("Camera").AddComponent<DisplayCamera>();
		display.cameraSpeed = 10f;
		display.setFocusTransform(focus.transform);
		float least = 360f, most = 0f;
		for (int i = 0; i < 300; i++)
		{
			Engine.Step(1f);
			float yaw = display.transform.rotation.eulerAngles.y;
			least = Mathf.Min(least, yaw);
			most = Mathf.Max(most, yaw);
		}
		// Over 300 one-second steps the yaw swings between 164.75 and 195.25, that is 15.25
		// degrees either side of 180.
		Assert.Equal(164.75f, least, 2);
		Assert.Equal(195.25f, most, 2);
		Assert.Equal(16f, Vector3.Distance(display.transform.position, focus.transform.position), 3);

		float before = display.transform.rotation.eulerAngles.y;
		Input.touches = new Touch[] { Finger(0, TouchPhase.Moved, 100f, 50f) };
		Engine.Step(0.1f);
		// A 50-pixel drag within 0.1 s is expected to add 2 degrees of yaw, to within 0.03.
		Assert.True(Mathf.Abs(display.transform.rotation.eulerAngles.y - before - 2f) < 0.03f);
		Input.touches = new Touch[] { Finger(0, TouchPhase.Ended, 100f, 0f) };
		Engine.Step(0.1f);

		display.enableTurn(true);
		Input.touches = new Touch[0];
		Engine.Step(0.1f);
		Assert.Equal(20f, Vector3.Distance(display.transform.position, focus.transform.position), 3);
		// Fingers at x 100 and 300 moving apart leave the distance at 20; moving them together in
		// the next step raises it to 22.
		Input.touches = new Touch[] { Finger(0, TouchPhase.Moved, 100f, -10f), Finger(1, TouchPhase.Moved, 300f, 10f) };
		Engine.Step(0.1f);
		Assert.Equal(20f, Vector3.Distance(display.transform.position, focus.transform.position), 3);
		Input.touches = new Touch[] { Finger(0, TouchPhase.Moved, 100f, 10f), Finger(1, TouchPhase.Moved, 300f, -10f) };
		Engine.Step(0.1f);
		Assert.Equal(22f, Vector3.Distance(display.transform.position, focus.transform.position), 2);
	}

	[Fact]
	public void TheShipRoomCameraTurnsWithADragAndEasesToAStop()
	{
		GameObject ship = new GameObject("Ship");
		ShipRoomCamera room = new GameObject("RoomCam").AddComponent<ShipRoomCamera>();
		room._ship = ship.transform;
		Engine.Step(0.1f);
		Assert.Equal(20f, room.transform.rotation.eulerAngles.y, 2);
		Input.touches = new Touch[] { Finger(0, TouchPhase.Began, 100f, 0f) };
		Engine.Step(0.1f);
		Input.touches = new Touch[] { Finger(0, TouchPhase.Moved, 110f, 10f) };
		Engine.Step(0.1f);
		float turned = room.transform.rotation.eulerAngles.y;
		// The expected yaw is the start of 20 plus the product written out, divided by the screen
		// width, for one 10-pixel move over 0.1 s.
		Assert.Equal(20f + 0.1f * 30f * 10f * 200f / Screen.width, turned, 2);
		Input.touches = new Touch[] { Finger(0, TouchPhase.Ended, 110f, 0f) };
		Engine.Step(0.1f);
		Input.touches = new Touch[0];
		Engine.Run(0.5f, 0.1f, false);
		float easing = room.transform.rotation.eulerAngles.y;
		// After release the camera keeps turning for a while, then holds still: two readings one
		// second apart agree to three places.
		Assert.True(easing > turned);
		Engine.Run(1f, 0.1f, false);
		float stopped = room.transform.rotation.eulerAngles.y;
		Engine.Run(1f, 0.1f, false);
		Assert.Equal(stopped, room.transform.rotation.eulerAngles.y, 3);
		Assert.Equal(24f, Vector3.Distance(room.transform.position, ship.transform.TransformPoint(room._focusOffset)), 3);
	}
}
