// Stand-in for NGUI's UIScrollBar (the NGUI library is not to be had here): it keeps its value.
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
	public float scrollValue;
}
