using UnityEngine;

// The chat screen's voice part: pressing the record button starts a recording and releasing it stops it;
// the record bar shows its progress.
public class ChatView : MonoBehaviour
{
	public Transform recordBar;
	public float barWidth;
	public GameObject recordButton;
	public AudioSource voicePlayer;

	public event OnEventWithNoArgs startRecordEvent;
	public event OnEventWithNoArgs stopRecordEvent;

	public void initChatView()
	{
		UIButtonMessage press = recordButton.AddComponent<UIButtonMessage>();
		press.trigger = UIButtonMessage.Trigger.OnPress;
		press.target = gameObject;
		press.functionName = "OnRecordPress";
		UIButtonMessage release = recordButton.AddComponent<UIButtonMessage>();
		release.trigger = UIButtonMessage.Trigger.OnRelease;
		release.target = gameObject;
		release.functionName = "OnRecordRelease";
	}

	void OnRecordPress()
	{
		if (startRecordEvent != null)
			startRecordEvent();
	}

	void OnRecordRelease()
	{
		if (stopRecordEvent != null)
			stopRecordEvent();
	}

	public void stopCurrentRecord()
	{
		if (voicePlayer != null)
			voicePlayer.Pause();
	}
}
