using UnityEngine;
using Xunit;

// Camera switch and the debug toggles.
public class CameraTests
{
	public CameraTests() { Engine.Reset(); }

	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	[Fact]
	public void TheSwitcherTurnsBetweenTheCamerasAndTheFeatureCameraHandsBack()
	{
		GameObject gui = new GameObject("GameGUI");
		GameGUI gameGUI = gui.AddComponent<GameGUI>();
		CameraSwitcher switcher = gui.AddComponent<CameraSwitcher>();
		switcher.gameCamCtrl = new GameObject("MainCam").AddComponent<CameraController>();
		Camera main = switcher.gameCamCtrl.gameObject.AddComponent<Camera>();
		switcher.cam_45dCtrl = new GameObject("Cam45").AddComponent<Cam_45Controller>();
		Camera angled = switcher.cam_45dCtrl.gameObject.AddComponent<Camera>();
		angled.enabled = false;
		switcher.cam_FeatureCtrl = new GameObject("FeatureCam").AddComponent<CameraFeature>();
		Camera feature = switcher.cam_FeatureCtrl.gameObject.AddComponent<Camera>();
		GameObject weather = new GameObject("Weather");
		weather.tag = "Weather";
		WeatherInfo info = weather.AddComponent<WeatherInfo>();
		info.goodSea = Child(weather, "GoodSea");
		info.fastSea = Child(weather, "FastSea");
		info.sky = Child(weather, "Sky");
		GameObject fog = new GameObject("WarFog");
		fog.AddComponent<WarFog>().fog = Child(fog, "Fog");
		Engine.Step(0.02f);
		Assert.False(feature.enabled);

		switcher.switch45d();
		Assert.True(angled.enabled && !main.enabled);
		Assert.Same(angled, gameGUI.opCam);
		Assert.True(info.sky.active && info.goodSea.active && !info.fastSea.active);
		switcher.switch45d();
		Assert.True(main.enabled && !angled.enabled);
		Assert.Same(main, gameGUI.opCam);
		Assert.True(!info.sky.active && info.fastSea.active);

		GameObject shell = new GameObject("Shell");
		switcher.cam_FeatureCtrl.CameraFeatureBegin(shell.transform);
		Assert.True(feature.enabled && !main.enabled && !angled.enabled);
		Assert.Same(feature, gameGUI.opCam);
		Assert.False(WarFog.Instance.fog.active);
		shell.transform.position = new Vector3(40f, 0f, 0f);
		Engine.Step(0.02f);
		Assert.Equal(40f, feature.transform.position.x);
		switcher.cam_FeatureCtrl.CameraFeatureEnd();
		Assert.True(main.enabled && !feature.enabled);
		Assert.Same(main, gameGUI.opCam);
		Assert.True(WarFog.Instance.fog.active);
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
		Host.Click(10f, 30f);
		Assert.False(detail.active);
		Host.Click(10f, 60f + 100f + 30f);
		Assert.Equal(1 << 5, filter._myCamera.cullingMask);
		Host.Click(10f, 60f + 100f + 60f + 30f);
		Assert.False(ship.active);
		Host.Click(10f, 30f);
		Assert.True(detail.active);
	}
}
