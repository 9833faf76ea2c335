// Stand-in for NGUI's UIWidget (the NGUI library is not to be had here): nothing is drawn; it keeps its colour.
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	public virtual void MakePixelPerfect() { }
}
