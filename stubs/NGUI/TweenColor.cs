// Stand-in for NGUI's TweenColor (the NGUI library is not to be had here): fades the widget's colour, else the
// renderer's.
using UnityEngine;

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void OnUpdate(float factor)
	{
		Color c = Color.Lerp(from, to, factor);
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) widget.color = c;
		else if (renderer != null) renderer.material.color = c;
	}
}
