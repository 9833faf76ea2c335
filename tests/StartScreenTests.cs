/*
 * Checks that a click inside the start screen's enter area loads ServerChoose and a click beside
 * it loads nothing.
 */
using UnityEngine;
using Xunit;

public class StartScreenTests
{
	public StartScreenTests() { Engine.Reset(); }

	[Fact]
	public void EnterAsksForServerChooseAndAClickOutsideDoesNot()
	{
		new GameObject("EmptyScene").AddComponent<EmptyScene>();
		Engine.Step(0.02f);
		Host.Click(50f, 60f);
		Assert.Null(Application.loadedLevelName);
		Host.Click(150f, 60f);
		Assert.Equal("ServerChoose", Application.loadedLevelName);
	}
}
