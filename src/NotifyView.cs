/*
 * A popup for one notice that fades itself after five seconds unless it is answered first, and it
 * passes answers up by item id. The one-shot timer fires off the main thread, so its handler only
 * clears isShow and the next Update calls disappear.
 */
using UnityEngine;
using System;
using System.Timers;

public class NotifyView : MonoBehaviour
{
	public UILabel titleLabel;
	public UILabel tipLabel;
	public UILabel sureLabel;
	public UILabel cancelLabel;
	public TweenPosition tweenPos;
	
	public event OnEventWithInt_Bool sureEvent;
	public event OnEventWithInt_Bool cancelEvent;
	public event OnEventWithGameObject disappearEvent;	// for NotifyList

	private NotifyItem mNotifyItem;
	private System.Timers.Timer timer;
	private bool isShow = true;
	
	private void Update()
	{
		if (!isShow)
		{
			isShow = true;
			disappear();
		}
	}
	
	public void initNotifyView(NotifyItem ni)
	{
		mNotifyItem = ni;
		switch (ni.type)
		{
		case NotifyType.Message:
			sureLabel.transform.parent.gameObject.SetActiveRecursively(false);
			break;
		case NotifyType.Invite:
			break;
		}
		
		titleLabel.text = "Notify";
		tipLabel.text = ni.tip;
		cancelLabel.text = ni.cancelStr;
		sureLabel.text = ni.sureStr;
		timer = new System.Timers.Timer(5000);
		timer.Elapsed += new ElapsedEventHandler(readyDisappear);
		timer.AutoReset = false;
		timer.Enabled = true;
	}
	
	public void updateNotify(string tip)
	{
		tipLabel.text = tip;
	}
	
	public NotifyItem getNotifyItem()
	{
		return mNotifyItem;
	}
	
	public void autoDisappear()
	{
		disappear();
	}
	
	/// <summary>
	/// Simulates a tap by sending OnClick to the button's object, and nothing fails if that object
	/// has no receiver.
	/// </summary>
	public void autoSure()
	{
		sureLabel.transform.parent.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}
	
	public void autoCancel()
	{
		cancelLabel.transform.parent.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}
	
#region event from UI element
	void ok()
	{
		// Stopping the timer keeps an answered popup from also timing out.
		if (timer != null)
		{
			timer.Enabled = false;
		}
		if (sureEvent != null)
		{
			sureEvent(mNotifyItem.id, mNotifyItem.isPractise);
		}
		disappear();
	}
	
	void cancel()
	{
		if (timer != null)
		{
			timer.Enabled = false;
		}
		if (cancelEvent != null)
		{
			cancelEvent(mNotifyItem.id, mNotifyItem.isPractise);
		}
		disappear();
	}
#endregion

	void readyDisappear(System.Object source, ElapsedEventArgs e)
	{
		isShow = false;
	}
	
	/// <summary>
	/// disappearEvent runs before the fade starts, so the owner can re-slot the other popups at
	/// once. The colour tweens then run for half a second.
	/// </summary>
	void disappear()
	{
		if (disappearEvent != null)
		{
			disappearEvent(gameObject);
		}
		TweenColor[] tcs = GetComponentsInChildren<TweenColor>();

		foreach(TweenColor tc in tcs)
		{
			tc.enabled = true;
			tc.duration = 0.5f;
			tc.Play(true);
		}

	}
	
	void destory()
	{
		Destroy(gameObject);
	}
}
