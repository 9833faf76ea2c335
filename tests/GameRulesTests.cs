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
		Assert.True(game.VerifyMoveBarrier(new Vector3(22f, 3f, 18f)));
		Assert.False(game.VerifyMoveBarrier(new Vector3(26f, 0f, 20f)));
	}
}
