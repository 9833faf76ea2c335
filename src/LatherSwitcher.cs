using UnityEngine;

// The ship's wake: its emitters emit while it is on.
public class LatherSwitcher : MonoBehaviour
{
	public void switchLather(bool on)
	{
		foreach (ParticleEmitter emitter in GetComponentsInChildren<ParticleEmitter>())
			emitter.emit = on;
	}
}
