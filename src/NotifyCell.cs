/*
 * A table row for one notice. It reports button presses with its current table index and practise
 * flag, not with an item id.
 */
using UnityEngine;

public class NotifyCell : OWTableViewCell
{
	public UILabel tipLabel;
	public UILabel sureLabel;
	public UILabel cancelLabel;
	
	private bool isPractise;
	
	public event OnEventWithInt_Bool sureEvent;
	public event OnEventWithInt_Bool cancelEvent;

	public void configNotifyCell(NotifyType type, bool isPra, string tip, string cancelStr, string sureStr = "")
	{
		isPractise = isPra;
		// Message notices hide the sure button's parent object, while Invite and other types keep
		// both buttons.
		switch (type)
		{
		case NotifyType.Message:
			sureLabel.transform.parent.gameObject.SetActiveRecursively(false);
			break;
		case NotifyType.Invite:
			break;
		}
		tipLabel.text = tip;
		cancelLabel.text = cancelStr;
		sureLabel.text = sureStr;
	}
	
	void ok()
	{
		if (sureEvent != null)
		{
			sureEvent(mIndex, isPractise);
		}
	}
	
	void cancel()
	{
		if (cancelEvent != null)
		{
			cancelEvent(mIndex, isPractise);
		}
	}
}
