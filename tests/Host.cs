using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// The host's part that the tests share: a click at a point in GUI coordinates (y down), one frame down, one up;
// frames run in real time until what the server sent has arrived.
public static class Host
{
	public static bool StepUntil(System.Func<bool> done)
	{
		System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
		while (!done())
		{
			if (clock.ElapsedMilliseconds > 5000) return false;
			System.Threading.Thread.Sleep(10);
			Engine.Step(0.01f);
		}
		return true;
	}

	public static void Click(float x, float y)
	{
		Input.mousePosition = new Vector3(x, Screen.height - y, 0f);
		Input.SetMouseButton(0, true);
		Engine.Step(0.02f);
		Input.SetMouseButton(0, false);
		Engine.Step(0.02f);
	}

	public static UILabel Label(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		return go.AddComponent<UILabel>();
	}

	// A button that sends functionName to target when clicked, as a prefab wires it.
	public static GameObject Button(GameObject target, string functionName)
	{
		GameObject button = new GameObject(functionName);
		button.transform.parent = target.transform;
		UIButtonMessage message = button.AddComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = functionName;
		return button;
	}

	public static void Click(GameObject button) { button.SendMessage("OnClick"); }

	public static T[] All<T>() where T : Component { return (T[])Object.FindObjectsOfType(typeof(T)); }
}
