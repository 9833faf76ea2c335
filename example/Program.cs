// The host's part for the game's first scene, and no more: the scene holds one object with EmptyScene; the
// example runs frames, clicks its Enter button and prints the level that was asked for.
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		new GameObject("EmptyScene").AddComponent<EmptyScene>();
		Engine.Run(0.1f, 0.02f, false);
		Input.mousePosition = new Vector3(200f, Screen.height - 80f, 0f);
		Input.SetMouseButton(0, true);
		Engine.Step(0.02f);
		Input.SetMouseButton(0, false);
		Engine.Step(0.02f);
		System.Console.WriteLine("Level asked for: " + Application.loadedLevelName);
	}
}
