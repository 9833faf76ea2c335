/*
 * Drives ship components through the engine's simulated frames and checks what they leave behind:
 * moving along a route, firing shells, torpedoes and depth charges, and rocking on waves. Each
 * test builds bare game objects, adds the component under test, starts it with one call, then
 * advances time with Engine.Run or Engine.Step and inspects transforms or the live
 * MissileController instances from Host.All.
 */
using System.Collections;
using UnityEngine;
using Xunit;

// Ship move, fire and waves, as the battle starts them on a ship.
public class ShipTests
{
	/// <summary>
	/// xUnit makes a new instance for every test, so this reset runs before each one and no objects
	/// or time carry over between tests.
	/// </summary>
	public ShipTests() { Engine.Reset(); }

	/// <summary>
	/// Registers a prefab with a collider and a MissileController under the given path through
	/// Resources.Put, so a lookup by that path finds it.
	/// </summary>
	static GameObject Projectile(string path)
	{
		GameObject prefab = new GameObject(path);
		prefab.AddComponent<Collider>();
		prefab.AddComponent<MissileController>();
		Resources.Put(path, prefab);
		return prefab;
	}

	/// <summary>
	/// Builds a ship with a collider and a child named ship_pao, then adds the fire component last,
	/// so the ship and child already exist when it is added.
	/// </summary>
	static ShipFireComponent ArmedShip()
	{
		GameObject ship = new GameObject("Ship");
		ship.AddComponent<Collider>();
		GameObject gun = new GameObject("ship_pao");
		gun.transform.parent = ship.transform;
		return ship.AddComponent<ShipFireComponent>();
	}

	// Started on the frame the ship is made, asking for the feature camera on a battle screen that has none; the
	// route turns right three times and ends on a repeated point.
	[Fact]
	public void AShipFollowsItsRouteAndEndsAtTheLastPoint()
	{
		new GameObject("GameGUI").AddComponent<GameGUI>();
		GameObject ship = new GameObject("Ship");
		ship.AddComponent<ShipController>();
		ShipMoveComponent move = ship.AddComponent<ShipMoveComponent>();
		// Vector2 y maps to world z: the last point (0,-10) is checked below as world position
		// (0,0,-10), and the final leg from (10,-10) to (0,-10) should leave the ship facing -x.
		ArrayList route = new ArrayList { new Vector2(0f, 0f), new Vector2(10f, 0f), new Vector2(10f, -10f), new Vector2(0f, -10f), new Vector2(0f, -10f) };
		move.readyForMoving(route, 40f, 1f, true);
		Assert.True(move.shipIsMoving());
		Engine.Run(3f, 0.02f, true);
		Assert.False(move.shipIsMoving());
		// Position and heading each get a tolerance of 1.5, in units and degrees.
		Assert.True(Vector3.Distance(new Vector3(0f, 0f, -10f), ship.transform.position) < 1.5f);
		Assert.True(Vector3.Angle(new Vector3(-1f, 0f, 0f), ship.transform.forward) < 1.5f);
	}

	[Fact]
	public void AShellTurnsTheGunFliesToTheTargetAndGoes()
	{
		Projectile("Skills/Bomb/Bomb_1");
		ShipFireComponent fire = ArmedShip();
		fire.readyForFiring(7, new Vector3(30f, 5f, 0f), 0f, 15f, 1, true, 1);
		// No shell exists after 0.5 seconds; exactly one exists by 0.9 seconds, carrying the skill
		// id 7 passed to readyForFiring.
		Engine.Run(0.5f, 0.05f, false);
		Assert.Empty(Host.All<MissileController>());
		Engine.Run(0.4f, 0.05f, false);
		MissileController shell = Assert.Single(Host.All<MissileController>());
		Assert.Equal(7, shell.SkillId());
		Engine.Run(1f, 0.05f, false);
		// The target is at x=30, so after another second the shell should be partway there,
		// between x=10 and x=20.
		Assert.True(shell.transform.position.x > 10f && shell.transform.position.x < 20f);
		Engine.Run(1.2f, 0.05f, false);
		Assert.Empty(Host.All<MissileController>());
	}

	[Fact]
	public void ATorpedoLeavesAtOnceBelowTheSurface()
	{
		Projectile("Skills/Torpedo/Torpedo_2");
		ShipFireComponent fire = ArmedShip();
		fire.readyForFiring(3, new Vector3(0f, 0f, 30f), 0f, 15f, 2, false, 2);
		Engine.Step(0.05f);
		MissileController torpedo = Assert.Single(Host.All<MissileController>());
		// One 0.05 step is enough for the torpedo to exist, at y=-0.3, and its bombKind equals the
		// 2 passed last.
		Assert.Equal(-0.3f, torpedo.transform.position.y, 3);
		Assert.Equal(2, torpedo.bombKind);
	}

	[Fact]
	public void DepthChargesDropBehindWithThreeDecoys()
	{
		Projectile("Skills/DeepBomb/Deepbomb_75_1");
		Projectile("Skills/DeepBomb/DeepbombFake_1");
		ShipFireComponent fire = ArmedShip();
		fire.readyForFiring(4, new Vector3(0f, 0f, -40f), 0f, 10f, 16, true, 1);
		Engine.Run(0.7f, 0.05f, false);
		MissileController[] charges = Host.All<MissileController>();
		// After 0.7 seconds there are four charges; three have bombKind 22, and the first lies
		// beyond z=-10, toward the target at z=-40.
		Assert.Equal(4, charges.Length);
		Assert.Equal(3, System.Array.FindAll(charges, c => c.bombKind == 22).Length);
		Assert.True(charges[0].transform.position.z < -10f);
	}

	[Fact]
	public void TheShipRocksWithinItsRange()
	{
		GameObject ship = new GameObject("Ship");
		ship.AddComponent<ShipWaveComponent>();
		float most = 0f;
		// Tracks the largest tilt of the ship's up axis over 400 steps of 0.05, which must stay
		// between 0.5 and 5 degrees.
		for (int i = 0; i < 400; i++)
		{
			Engine.Step(0.05f);
			most = Mathf.Max(most, Vector3.Angle(Vector3.up, ship.transform.up));
		}
		Assert.True(most > 0.5f);
		Assert.True(most < 5f);
	}
}
