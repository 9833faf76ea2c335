/*
 * Builds a submarine from bare GameObjects and checks that setState moves, scales and recolours
 * the hull and switches its spray, foam and wake effects, either at once or as Engine.Run steps
 * game time. The constructor calls Engine.Reset before each test.
 */
using UnityEngine;
using Xunit;

// Dive and surface, as the battle sets a submarine's state.
public class DiveTests
{
	public DiveTests() { Engine.Reset(); }

	/// <summary>
	/// Each part gets a MeshRenderer so that its renderer can be handed to the dive component and
	/// its material colour read at the end.
	/// </summary>
	static GameObject Part(string name)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<MeshRenderer>();
		return go;
	}

	[Fact]
	public void ASubmarineDivesAtOnceOrOverFourSeconds()
	{
		GameObject ship = new GameObject("Submarine");
		ShipController ctrl = ship.AddComponent<ShipController>();
		ctrl._playId = 99;
		ship.AddComponent<ShipHealth>();
		ShipDiveFloatComponent dive = ship.AddComponent<ShipDiveFloatComponent>();
		dive.u_boat = Part("Hull");
		dive.gun = Part("Gun").renderer;
		dive.LV1Effect = new GameObject("Spray");
		ParticleRenderer spray = dive.LV1Effect.AddComponent<ParticleRenderer>();
		dive.LV2Effect = new GameObject("Foam");
		dive.LV2Effect.AddComponent<FoamController>();
		dive.effect_2_1 = new GameObject("Wake");
		dive.effect_2_1.AddComponent<LatherSwitcher>();
		ParticleEmitter wake = dive.effect_2_1.AddComponent<ParticleEmitter>();
		dive.lv2Height = 2f;
		Engine.Step(0.02f);

		// With false the change lands at once, because no time is stepped before the depth and
		// scale are checked.
		dive.setState(State.deepDive, false);
		Assert.Equal(-6f, ship.transform.position.y);
		Assert.Equal(0.5f, ship.transform.localScale.x);
		dive.setState(State.floating, false);
		Assert.Equal(0f, ship.transform.position.y);

		dive.setState(State.underWater, true);
		Assert.Equal(State.underWater, ctrl.shipState);
		Assert.False(spray.enabled);
		Assert.True(dive.LV2Effect.active);
		// After 2 of about 4 seconds the hull is only partway to -lv2Height, between -0.5 and
		// -1.5. A further 2.2 seconds takes it all the way to -2.
		Engine.Run(2f, 0.05f, false);
		Assert.True(wake.emit);
		Assert.True(ship.transform.position.y < -0.5f && ship.transform.position.y > -1.5f);
		Engine.Run(2.2f, 0.05f, false);
		Assert.Equal(-2f, ship.transform.position.y);
		Assert.Equal(0.9f, ship.transform.localScale.x);
		Assert.False(wake.emit);
		Assert.Equal(dive.lv2Color.r, dive.u_boat.renderer.material.color.r, 3);
	}
}
