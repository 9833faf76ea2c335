// Stand-in for NGUI's UIInput (the NGUI library is not to be had here): the typed text stands in its label.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public UILabel label;
	string typed = "";

	public virtual string text
	{
		get { return label != null ? label.text : typed; }
		set
		{
			typed = value;
			if (label != null) label.text = value;
		}
	}
}
