/*
 * Checks the battle rules through UsefulMath, Game and DrawLineComponent: where a route's time
 * runs out, how skill cool-downs tick on a temporary copy until committed, which points fall in a
 * barrier, and how drawn lines are cut and resampled. Tests that use Game.getGame set the fields
 * they read first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The rules the battle rests on: route timing, skill cool-downs and barriers.
public class GameRulesTests
{
	[Fact]
	public void TheRouteIsCutWhereItsTimeRunsOut()
	{
		ArrayList route = new ArrayList { Vector3.zero, new Vector3(10f, 0f, 0f), new Vector3(10f, 0f, 10f) };
		// Each leg is 10 units long. Times 1.5 and 2.5 give the corner (10,0,0), 4.5 gives the
		// last point, and 9, past the whole route, gives Vector3.zero.
		Assert.Equal(new Vector3(10f, 0f, 0f), UsefulMath.CalcNeedTimeToPoint(route, 5f, 2f, 1.5f));
		Assert.Equal(new Vector3(10f, 0f, 0f), UsefulMath.CalcNeedTimeToPoint(route, 5f, 2f, 2.5f));
		Assert.Equal(new Vector3(10f, 0f, 10f), UsefulMath.CalcNeedTimeToPoint(route, 5f, 2f, 4.5f));
		Assert.Equal(Vector3.zero, UsefulMath.CalcNeedTimeToPoint(route, 5f, 2f, 9f));
	}

	[Fact]
	public void ACoolDownCountsDownByKeyFramesOnTheCopyUntilKept()
	{
		Game game = Game.getGame();
		game.info5110 = new sProt5110();
		game.info5110._skillList.Add(new sProt5110SkillItem { _skillId = 9, _skillWay = 3, _skillCD = 2 });
		game.skillCDkey = new Dictionary<int, int>();
		game.setTempSkillCDkey();
		// With _skillCD 2, one key frame after use leaves 1 on tempSkillCDkey and two more stop it
		// at 0. skillCDkey only gets the value from setSkillCDkey.
		game.useSkill(9);
		game.updateSkillCDkey();
		Assert.Equal(1, game.tempSkillCDkey[9]);
		Assert.False(game.skillCDkey.ContainsKey(9));
		game.updateSkillCDkey();
		game.updateSkillCDkey();
		Assert.Equal(0, game.tempSkillCDkey[9]);
		game.setSkillCDkey();
		Assert.Equal(0, game.skillCDkey[9]);
		Assert.Equal(9, game.getSkillInfoType(3)._skillId);
		Assert.Null(game.getSkillInfo(10));
	}

	[Fact]
	public void APointInsideABarrierCircleIsStopped()
	{
		Game game = Game.getGame();
		game.info5104 = new sProt5104();
		game.info5104._barrierList.Add(new sProt5104Barrier { _pointX = 20f, _pointY = 20f, _radius = 5f });
		// The circle is centred at x 20, z 20, with _pointY matched against z and y ignored.
		// (22,3,18) is 2.83 away, inside radius 5, while (26,0,20) is 6 away, outside it.
		Assert.True(game.VerifyMoveBarrier(new Vector3(22f, 3f, 18f)));
		Assert.False(game.VerifyMoveBarrier(new Vector3(26f, 0f, 20f)));
	}

	static DrawLineComponent Planner()
	{
		GameObject host = new GameObject("Planner");
		host.SetActive(false);
		DrawLineComponent line = host.AddComponent<DrawLineComponent>();
		line.currentShipController = new GameObject("Ship").AddComponent<ShipController>();
		return line;
	}

	static ArrayList Route(params float[] xz)
	{
		ArrayList route = new ArrayList();
		for (int i = 0; i < xz.Length; i += 2) route.Add(new Vector3(xz[i], 0f, xz[i + 1]));
		return route;
	}

	[Fact]
	public void APlannedLineIsCutAtTheKeyTime()
	{
		DrawLineComponent line = Planner();
		Vector3 behind = new Vector3(-1f, 0f, 0f);
		ArrayList route = Route(0, 0, 10, 0, 20, 0);
		// On the straight 20-unit route, a key time of 10 gives false and 4 keeps all three
		// points. A time of 3 pulls the end back to x 14, and 2.1 drops it.
		Assert.False(line.CalcNeedTime(route, behind, 5f, 2f, 10f));
		Assert.Equal(3, route.Count);
		Assert.True(line.CalcNeedTime(route, behind, 5f, 2f, 4f));
		Assert.Equal(3, route.Count);
		Assert.True(line.CalcNeedTime(route, behind, 5f, 2f, 3f));
		Assert.Equal(new Vector3(14f, 0f, 0f), (Vector3)route[2]);
		route = Route(0, 0, 10, 0, 20, 0);
		Assert.True(line.CalcNeedTime(route, behind, 5f, 2f, 2.1f));
		Assert.Equal(2, route.Count);
		route = Route(0, 0, 10, 0, 10, 10);
		Assert.True(line.CalcNeedTime(route, behind, 5f, 2f, 2.5f));
		Assert.Equal(2, route.Count);
		Assert.Equal(5f, line.CalcNeedTime(Route(0, 0, 10, 0, 10, 10), behind, 5f, 2f), 3);
	}

	[Fact]
	public void ALineIsResampledEveryUnitKeepingAnEndThatIsOff()
	{
		DrawLineComponent line = Planner();
		Assert.Empty(line.splitPoint(10, new ArrayList()));
		// Points fall every unit. 0 to 5 gives six, 0 to 5.5 gives the same six plus the end at
		// 5.5, and on the bent route the corner (2,0,0) is the third point.
		ArrayList even = line.splitPoint(10, Route(0, 0, 5, 0));
		Assert.Equal(6, even.Count);
		Assert.Equal(3f, ((Vector3)even[3]).x, 3);
		ArrayList off = line.splitPoint(10, Route(0, 0, 5.5f, 0));
		Assert.Equal(7, off.Count);
		Assert.Equal(5.5f, ((Vector3)off[6]).x, 3);
		ArrayList bent = line.splitPoint(10, Route(0, 0, 2, 0, 2, 2));
		Assert.Equal(new Vector3(2f, 0f, 0f), (Vector3)bent[2]);
	}
}
