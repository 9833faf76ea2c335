/*
 * Switches which of three cameras renders: gameCam, cam_45d and the feature camera. switch45d
 * toggles between the first two and does nothing while the feature camera is on. SetFeatureCam
 * puts the feature camera over both and later restores the one it remembered. Each switch tells
 * GameGUI which camera is current and, when present, updates the WeatherInfo sky and sea and the
 * WarFog fade. Start must run first so the three cameras are cached.
 */
using UnityEngine;

public class CameraSwitcher : MonoBehaviour {
	//스크립트를 붙여서 두 대의 카메라를 전환시키는 스크립트.
	public CameraController gameCamCtrl;//카메라스크립트.
	public Cam_45Controller cam_45dCtrl;//카메라스크립트.
	public CameraFeature cam_FeatureCtrl;//기술,시체모습준비실에서 쓰는 카메라스크립트.

	public GameObject lookV;
	public GameObject areaFrame;
	
	private WeatherInfo _weather;

	private Camera gameCam;
	private Camera cam_45d;
	private Camera cam_Feature;

	//카메라 3대중에 하나가 현재 사용되고있는 카메라.
	private int curCamIndex = 0;

	void Start () {
		gameCam = gameCamCtrl.camera;
		cam_45d = cam_45dCtrl.camera;
		cam_Feature = cam_FeatureCtrl.camera;
		GetComponent<GameGUI>().setOpCam(cam_45d);
		cam_Feature.enabled = false;

		GameObject wth = GameObject.FindGameObjectWithTag("Weather");
		if (wth != null)
			_weather = wth.GetComponent<WeatherInfo>();
	}

	public void SetFeatureCam(bool enabled) {
		cam_Feature.enabled = enabled;
		if (enabled) {
			GetComponent<GameGUI>().setOpCam(cam_Feature);
			if (gameCam.enabled)
				curCamIndex = 0;
			else if (cam_45d.enabled)
				curCamIndex = 1;
			else
				curCamIndex = 2;
			gameCam.enabled = false;
			cam_45d.enabled = false;

			if (WarFog.Instance != null)
				WarFog.Instance.SendMessage("FadeOut", 0);
			if (_weather != null) {
				_weather.ShowSea(WeatherInfo.SeaDetail.Good);
				_weather.ShowSky(true);
			}
		} else {
			// The remembered index picks the camera to re-enable, which then fades in from black
			// over 0.5 s and becomes the GUI's operating camera.
			if (curCamIndex == 0)
			{
				gameCam.enabled = true;
				CameraController.FadeToBlack(gameCam.transform, true, 0.5f);
				GetComponent<GameGUI>().setOpCam(gameCam);
			}
			else if (curCamIndex == 1){
				cam_45d.enabled = true;
				CameraController.FadeToBlack(cam_45d.transform, true, 0.5f);
				GetComponent<GameGUI>().setOpCam(cam_45d);
			}
			else 
			{
				cam_45d.enabled = true;
				CameraController.FadeToBlack(cam_45d.transform, true, 0.5f);
				GetComponent<GameGUI>().setOpCam(cam_45d);
			}

			if (WarFog.Instance != null)
				WarFog.Instance.SendMessage("FadeIn", 0);
			if (_weather != null) {
				// The sky and sea follow the camera that came back: full sky and Good sea for
				// cam_45d, no sky and Fast sea for gameCam.
				if (cam_45d.enabled) {
					_weather.ShowSky(true);
					_weather.ShowSea(WeatherInfo.SeaDetail.Good);
				} else {
					_weather.ShowSky(false);
					_weather.ShowSea(WeatherInfo.SeaDetail.Fast);
				}
			}
		}
	}
	
	public void switch45d(){
		if (cam_Feature.enabled)
			return;
		// Both flips rely on exactly one of gameCam and cam_45d being enabled, so the pair swaps.
		// cam_45dCtrl then runs only while its camera does.
		gameCam.enabled = !(gameCam.enabled);
		cam_45d.enabled = !(cam_45d.enabled);
		cam_45dCtrl.enabled = cam_45d.enabled;

		if (lookV != null)
			lookV.SetActive(cam_45d.enabled);
		if (areaFrame != null)
			areaFrame.SetActive(!cam_45d.enabled);
		if (_weather != null) {
			if (cam_45d.enabled) {
				_weather.ShowSky(true);
				_weather.ShowSea(WeatherInfo.SeaDetail.Good);
			} else {
				_weather.ShowSky(false);
				_weather.ShowSea(WeatherInfo.SeaDetail.Fast);
			}
		}
		
		if (cam_45d.enabled){
			//从主相机转到45主相机
			cam_45dCtrl.turnFrom(gameCam.transform);
			gameCamCtrl.setPullBy45d(true);
			GetComponent<GameGUI>().setOpCam(cam_45d);
		}

		if (gameCam.enabled){
			//从45主相机转到主相机
			gameCamCtrl.turnFrom(cam_45d.transform);
			gameCamCtrl.setPullBy45d(false);
			GetComponent<GameGUI>().setOpCam(gameCam);
		}
	}
}
