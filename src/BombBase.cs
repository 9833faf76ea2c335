using UnityEngine;

// A projectile: the skill that fired it.
public class BombBase : MonoBehaviour
{
	protected int _skillId;

	public int SkillId()
	{
		return _skillId;
	}
}
