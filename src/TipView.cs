using UnityEngine;

// A tip box: a title, a message and one or two buttons.
public class TipView : MonoBehaviour
{
	public UILabel titleLabel;
	public UILabel messageLabel;
	public UILabel button0Label;
	public UILabel button1Label;

	public void initTipView(TipType type, string title, string message, string button0, string button1)
	{
		titleLabel.text = title;
		messageLabel.text = message;
		button0Label.text = button0;
		button1Label.text = button1;
		button1Label.gameObject.SetActive(type != TipType.MessageWith1Button);
	}
}
