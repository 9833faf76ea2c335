using UnityEngine;

// A shell, torpedo or depth charge: it flies from where it is to the target point in the given time, then goes.
public class MissileController : BombBase
{
	public bool hit;
	public int bombKind;
	public bool isMissilePath;

	private Vector3 _start;
	private Vector3 _target;
	private float _moveTime;
	private float _elapsed = -1;

	public void lockOn(int skillId, Vector3 targetPoint, float moveTime, bool hit, int bombKind, bool isMissilePath)
	{
		_skillId = skillId;
		_start = transform.position;
		_target = targetPoint;
		_moveTime = moveTime;
		_elapsed = 0;
		this.hit = hit;
		this.bombKind = bombKind;
		this.isMissilePath = isMissilePath;
	}

	void Update()
	{
		if (_elapsed < 0)
			return;
		_elapsed += Time.deltaTime;
		transform.position = Vector3.Lerp(_start, _target, _moveTime > 0 ? _elapsed / _moveTime : 1);
		if (_elapsed >= _moveTime)
		{
			_elapsed = -1;
			Destroy(gameObject);
		}
	}
}
