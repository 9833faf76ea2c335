using UnityEngine;

// The own ship's information: health and energy bars from cur over max, and the water state sign.
public class ShipInforDisplayer : MonoBehaviour
{
	public UISlider healthBar;
	public UISlider energyBar;
	public UISprite waterSign;

	public void setHealthBar(int cur, int max)
	{
		healthBar.sliderValue = max > 0 ? (float)cur / max : 0;
	}

	public void setEnergyBar(int cur, int max)
	{
		energyBar.sliderValue = max > 0 ? (float)cur / max : 0;
	}

	public void setWaterState(State state)
	{
		waterSign.spriteName = "WaterState_" + (int)state;
	}
}
