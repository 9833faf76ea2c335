/*
 * Checks the UsefulMath helpers with fixed inputs and exact expected results: screen-to-sea
 * projection, signed angles, line and circle tests, angle clamping, time text, name and word
 * checks, and percentages. Each test feeds worked values and shows how edge cases such as a zero
 * divisor, a negative radius or null text come out.
 */
using System.Collections;
using UnityEngine;
using Xunit;

public class UsefulMathTests
{
	[Fact]
	public void APointOnTheSeaIsFoundUnderTheScreenPoint()
	{
		GameObject cam = new GameObject("Camera");
		cam.transform.position = new Vector3(0f, 10f, 0f);
		// Pitching 90 degrees about x points the camera straight down from y=10, so projecting
		// (3,0,4) to the screen and back onto the plane y=0 must return the same x and z.
		cam.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
		Camera camera = cam.AddComponent<Camera>();
		Vector3 screen = camera.WorldToScreenPoint(new Vector3(3f, 0f, 4f));
		Vector3 sea = UsefulMath.ScreenPointToWorldPointOnPlane(screen, new Plane(Vector3.up, 0f), camera);
		Assert.Equal(3f, sea.x, 3);
		Assert.Equal(4f, sea.z, 3);
	}

	[Fact]
	public void TheAngleIsSignedByTheAxis()
	{
		// Turning forward onto +x about up gives +90 degrees, and the reverse turn gives -90.
		Assert.Equal(90f, UsefulMath.angleAroundAxis(Vector3.forward, new Vector3(1f, 0f, 0f), Vector3.up), 3);
		Assert.Equal(-90f, UsefulMath.angleAroundAxis(new Vector3(1f, 0f, 0f), Vector3.forward, Vector3.up), 3);
		Assert.Equal(5f, UsefulMath.distanceFromPointToLine(new Vector3(10f, 0f, 5f), Vector3.zero, new Vector3(10f, 0f, 0f)), 3);
	}

	[Fact]
	public void TheLineEntersTheCircleOrGoesOnToItsEnd()
	{
		Vector3 p1 = Vector3.zero, p2 = new Vector3(10f, 0f, 0f);
		// A circle at x=6 with radius 2 is first entered at x=4; a circle behind the start, off to
		// the side, past the end or with a negative radius makes the method return p2.
		Assert.Equal(new Vector3(4f, 0f, 0f), UsefulMath.intersectionOfLineAndCircle(p1, p2, new Vector3(6f, 0f, 0f), 2f));
		Assert.Equal(p2, UsefulMath.intersectionOfLineAndCircle(p1, p2, new Vector3(-6f, 0f, 0f), 2f));
		Assert.Equal(p2, UsefulMath.intersectionOfLineAndCircle(p1, p2, new Vector3(6f, 0f, 5f), 2f));
		Assert.Equal(p2, UsefulMath.intersectionOfLineAndCircle(p1, p2, new Vector3(13f, 0f, 0f), 2f));
		Assert.Equal(p2, UsefulMath.intersectionOfLineAndCircle(p1, p2, new Vector3(6f, 0f, 0f), -1f));
	}

	[Fact]
	public void APointInsideTheCircleIsPushedToTheRim()
	{
		Vector3 pf;
		// Only x and z decide whether the point is inside, so (1,3,0) is distance 1 from the
		// center and is pushed out to (2,0,0), with y set to 0; a point outside returns false and
		// comes back unchanged.
		Assert.True(UsefulMath.intersectionOfPointAndCircle(new Vector3(1f, 3f, 0f), Vector3.zero, 2f, out pf));
		Assert.Equal(new Vector3(2f, 0f, 0f), pf);
		Assert.False(UsefulMath.intersectionOfPointAndCircle(new Vector3(3f, 0f, 0f), Vector3.zero, 2f, out pf));
		Assert.Equal(new Vector3(3f, 0f, 0f), pf);
	}

	[Fact]
	public void ClampAngleWrapsOnceThenClamps()
	{
		// 370 and -370 are wrapped by one turn to 10 and -10; 200 is not wrapped and clamps to the
		// 90 limit.
		Assert.Equal(10f, UsefulMath.ClampAngle(370f, -90f, 90f));
		Assert.Equal(-10f, UsefulMath.ClampAngle(-370f, -90f, 90f));
		Assert.Equal(90f, UsefulMath.ClampAngle(200f, -90f, 90f));
	}

	[Fact]
	public void GetTimeCountsMinutesPastTheHour()
	{
		// The input is milliseconds: 125000 is 2 minutes 5 seconds, and 3700000 is 61 minutes 40
		// seconds, so minutes are not reduced below 60.
		Assert.Equal("02:05", UsefulMath.getTime(125000));
		Assert.Equal("61:40", UsefulMath.getTime(3700000));
	}

	[Fact]
	public void NamesAndWordsKeepTheirLimits()
	{
		// Names must be 4 to 16 characters long with no spaces, and every line must pass, so a bad
		// second line or a trailing newline rejects the name.
		Assert.True(UsefulMath.VerifyName("Captain_01", 4, 16));
		Assert.False(UsefulMath.VerifyName("Cap tain", 4, 16));
		Assert.False(UsefulMath.VerifyName("abc", 4, 16));
		Assert.False(UsefulMath.VerifyName("Captain_01\nCap tain!", 4, 16));
		Assert.False(UsefulMath.VerifyName("Captain_01\n", 4, 16));
		// With its default limit WordsLen accepts "ab中" and rejects 17 letters; an explicit limit
		// of 5 rejects "ab中", and null is rejected.
		Assert.True(UsefulMath.WordsLen("ab中"));
		Assert.False(UsefulMath.WordsLen("ab中", 5));
		Assert.False(UsefulMath.WordsLen(null));
		Assert.False(UsefulMath.WordsLen("abcdefghijklmnopq"));
	}

	[Fact]
	public void PercentsGuardTheirInputs()
	{
		// 1 of 3 is truncated to 33; a zero total or a negative part yields 0.
		Assert.Equal(33, UsefulMath.countPercent(1, 3));
		Assert.Equal(0, UsefulMath.countPercent(1, 0));
		Assert.Equal(0, UsefulMath.countPercent(-1, 3));
		Assert.Equal(0, UsefulMath.countPercentFloat(0, 3));
		Assert.Equal(66.6617, UsefulMath.countPercentFloat(2, 3), 4);
	}
}
