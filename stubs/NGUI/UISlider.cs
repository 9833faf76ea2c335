// Stand-in for NGUI's UISlider (the NGUI library is not to be had here): it keeps its value.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public float sliderValue;
}
