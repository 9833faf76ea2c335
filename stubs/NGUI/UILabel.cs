// Stand-in for NGUI's UILabel (the NGUI library is not to be had here): it keeps its text and effect.
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Effect { None = 0, Shadow = 1, Outline = 2 }

	public string text = "";
	public Effect effectStyle = Effect.None;
	public Color effectColor = Color.black;
}
