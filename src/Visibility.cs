using UnityEngine;

// A sign that fades in or out over the given time, through its renderers' alpha.
public class Visibility : MonoBehaviour
{
	private float _alpha = 1;
	private float _target = 1;
	private float _time;

	public void setVisible(bool visible, float time)
	{
		_target = visible ? 1 : 0;
		_time = time;
	}

	void Update()
	{
		if (_alpha == _target)
			return;
		float step = _time > 0 ? Time.deltaTime / _time : 1;
		_alpha = _alpha < _target ? Mathf.Min(_target, _alpha + step) : Mathf.Max(_target, _alpha - step);
		foreach (Renderer r in GetComponentsInChildren<Renderer>())
		{
			Color c = r.material.color;
			r.material.color = new Color(c.r, c.g, c.b, _alpha);
		}
	}
}
