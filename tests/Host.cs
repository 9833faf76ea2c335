using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// The host's part that the tests share: a click at a point in GUI coordinates (y down), one frame down, one up.
public static class Host
{
	public static void Click(float x, float y)
	{
		Input.mousePosition = new Vector3(x, Screen.height - y, 0f);
		Input.SetMouseButton(0, true);
		Engine.Step(0.02f);
		Input.SetMouseButton(0, false);
		Engine.Step(0.02f);
	}
}
