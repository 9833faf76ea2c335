using UnityEngine;

// The weather: the sea shown in detail or fast, and the sky on or off.
public class WeatherInfo : MonoBehaviour
{
	public enum SeaDetail
	{
		Good = 0,
		Fast = 1
	}

	public GameObject goodSea;
	public GameObject fastSea;
	public GameObject sky;

	public void ShowSea(SeaDetail detail)
	{
		goodSea.SetActive(detail == SeaDetail.Good);
		fastSea.SetActive(detail == SeaDetail.Fast);
	}

	public void ShowSky(bool show)
	{
		sky.SetActive(show);
	}
}
