using UnityEngine;

// The battle's frame time.
public static class CTimer
{
	public static float getDeltaTime()
	{
		return Time.deltaTime;
	}
}
