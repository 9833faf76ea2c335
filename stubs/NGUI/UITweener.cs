// Stand-in for NGUI's UITweener (the NGUI library is not to be had here): while enabled it moves its factor
// over duration seconds and samples it; when a Once tween ends it calls onFinished and callWhenFinished on the
// eventReceiver.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear = 0, EaseIn = 1, EaseOut = 2, EaseInOut = 3 }
	public enum Style { Once = 0, Loop = 1, PingPong = 2 }
	public delegate void OnFinished(UITweener tween);

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;
	public OnFinished onFinished;

	float factor;
	float direction = 1f;

	protected abstract void OnUpdate(float factor);

	void Update()
	{
		factor += direction * Time.deltaTime / Mathf.Max(duration, 1e-4f);
		if (style == Style.Loop && factor > 1f) factor -= 1f;
		if (style == Style.PingPong && (factor > 1f || factor < 0f))
		{
			factor = factor > 1f ? 2f - factor : -factor;
			direction = -direction;
		}
		bool finished = style == Style.Once && (factor >= 1f || factor <= 0f);
		factor = Mathf.Clamp01(factor);
		Sample(factor);
		if (!finished) return;
		enabled = false;
		if (onFinished != null) onFinished(this);
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
	}

	void Sample(float f)
	{
		if (method == Method.EaseIn) f = f * f;
		else if (method == Method.EaseOut) f = 1f - (1f - f) * (1f - f);
		else if (method == Method.EaseInOut) f = f * f * (3f - 2f * f);
		OnUpdate(f);
	}

	public void Play(bool forward)
	{
		direction = forward ? 1f : -1f;
		enabled = true;
	}

	public void Reset()
	{
		factor = direction < 0f ? 1f : 0f;
		Sample(factor);
	}
}
