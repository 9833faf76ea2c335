// Stand-in for NGUI's UIButtonTween (the NGUI library is not to be had here): on the button's OnClick it plays
// the tweens of tweenTarget (itself when none) and, when they end, calls callWhenFinished on eventReceiver.
using UnityEngine;

public class UIButtonTween : MonoBehaviour
{
	public GameObject tweenTarget;
	public GameObject eventReceiver;
	public string callWhenFinished;

	void OnClick()
	{
		UITweener[] tweens = (tweenTarget != null ? tweenTarget : gameObject).GetComponentsInChildren<UITweener>();
		foreach (UITweener tween in tweens)
		{
			tween.eventReceiver = eventReceiver;
			tween.callWhenFinished = callWhenFinished;
			tween.Play(true);
		}
		if (tweens.Length == 0 && eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, SendMessageOptions.DontRequireReceiver);
	}
}
