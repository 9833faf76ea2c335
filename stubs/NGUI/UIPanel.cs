// Stand-in for NGUI's UIPanel (the NGUI library is not to be had here): it keeps its clip range (centre x, y,
// width, height).
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public Vector4 clipRange;
}
