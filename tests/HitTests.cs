/*
 * Checks how ShipHealth plays queued hits on the player's own ship: damage and healing land after
 * a delay, numbers pop up as labels, smoke prefabs grow with damage, a disturb skill marks the
 * ship without harm, and a projectile locked onto the hull plays its waiting hit. BuildShip wires
 * the battle GUI, cameras, game info and prefabs that these paths reach into, and the tests read
 * HP, labels, child objects and controller state.
 */
using UnityEngine;
using Xunit;

// Hits and sinking, as the battle queues a ship's hits and its projectiles arrive.
public class HitTests
{
	public HitTests() { Engine.Reset(); }

	/// <summary>
	/// Builds the pop-up number prefab under the path the hits load it from; the first
	/// TweenPosition sends its events to the prefab root.
	/// </summary>
	static GameObject JumpTextPrefab()
	{
		GameObject prefab = new GameObject("JumpText");
		JumpText jump = prefab.AddComponent<JumpText>();
		GameObject label = new GameObject("Label");
		label.transform.parent = prefab.transform;
		jump.showLabel = label.AddComponent<UILabel>();
		jump.tweenC = label.AddComponent<TweenColor>();
		label.AddComponent<TweenPosition>().eventReceiver = prefab;
		label.AddComponent<TweenPosition>();
		Resources.Put("UI/JumpText", prefab);
		return prefab;
	}

	static string[] Texts()
	{
		return System.Array.ConvertAll(Host.All<UILabel>(), l => l.text);
	}

	GameGUI gameGUI;
	ShipInforDisplayer display;
	ShipController ctrl;

	// The own ship in a battle scene: the battle screen, its cameras and the prefabs that hits show.
	ShipHealth BuildShip()
	{
		JumpTextPrefab();
		GameObject sink = new GameObject("Wreck");
		Resources.Put("Wreck", sink);
		GameObject gui = new GameObject("GameGUI");
		gameGUI = gui.AddComponent<GameGUI>();
		gameGUI.displayAnchor = new GameObject("Display").AddComponent<UIAnchor>();
		display = new GameObject("Info").AddComponent<ShipInforDisplayer>();
		display.healthBar = new GameObject("Health").AddComponent<UISlider>();
		display.energyBar = new GameObject("Energy").AddComponent<UISlider>();
		// The own ship's displayer gets the health bar that the hits update.
		gameGUI.shipMgr.curPlayerDis = display;
		gameGUI.exitButton = new GameObject("Exit");
		gameGUI.exitButton.SetActive(false);
		GameObject cam = new GameObject("Cam");
		cam.tag = "GameCamera";
		cam.transform.position = new Vector3(0f, 100f, 0f);
		cam.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
		gameGUI.setOpCam(cam.AddComponent<Camera>());
		new GameObject("Cam45").tag = "ObliqueCamera";
		Game game = Game.getGame();
		// playid, the controller's _playId and the war ship list entry are all 5, which makes this
		// ship the player's own.
		game.playid = 5;
		game.shipType = 0;
		game.info5110 = new sProt5110();
		game.info5110._skillList.Add(new sProt5110SkillItem { _skillId = 7, _skillWay = 1 });
		game.info5890 = new sProt5890();
		game.info5890._warShipList.Add(new sProt5890Item { _playerId = 5 });
		game.battleMsgList.Clear();

		GameObject ship = new GameObject("Hood");
		ctrl = ship.AddComponent<ShipController>();
		ctrl._playId = 5;
		ctrl.shipName = "Hood";
		Collider hull = ship.AddComponent<Collider>();
		hull.isTrigger = true;
		hull.radius = 5f;
		ShipHealth health = ship.AddComponent<ShipHealth>();
		health.sinkPrefab = sink;
		// CurHp starts at initData's 100, which every HP figure below counts down from.
		health.initData(ctrl, 100, 50, null);
		return health;
	}

	[Fact]
	public void QueuedHitsPlaySmokeRisesAndTheOwnShipSinksWithTheExitShown()
	{
		ShipHealth health = BuildShip();
		Game game = Game.getGame();
		GameObject ship = health.gameObject;
		health.AddHitInit(new HitInfo { _hitSkillId = 7, _hitOffHP = 60, _hitPlayerName = "U-47", _hitTypeInfo = new HitTypeInfo { _value = 60 }, _autoDestroyTime = 1f });
		Engine.Run(0.6f, 0.1f, false);
		// The hit is not applied after 0.6 s but is by 1.2 s, and it brings a "-60" label, one
		// battle message and, later, small smoke.
		Assert.Equal(100, health.CurHp);
		Engine.Run(0.6f, 0.1f, false);
		Assert.Equal(40, health.CurHp);
		Assert.Equal(0.4f, display.healthBar.sliderValue, 3);
		Assert.Contains("-60", Texts());
		Assert.Single(game.battleMsgList);
		Engine.Run(1.1f, 0.1f, false);
		Assert.Contains(ship.GetComponentsInChildren<Transform>(), t => t.name == "Prefabs/hurt_smoke_small1(Clone)");

		health.AddHitInit(new HitInfo { _hitSkillId = 7, _hitOffHP = 25, _hitTypeInfo = new HitTypeInfo { _value = 25 }, _autoDestroyTime = 0f });
		Engine.Run(1.6f, 0.1f, false);
		Assert.Equal(15, health.CurHp);
		Transform[] parts = ship.GetComponentsInChildren<Transform>();
		Assert.Contains(parts, t => t.name == "Prefabs/hurt_smoke_big1(Clone)");
		// Falling to 15 swaps the small smoke for the big one.
		Assert.DoesNotContain(parts, t => t.name == "Prefabs/hurt_smoke_small1(Clone)");

		// A negative _hitOffHP heals: 15 + 30 = 45, shown as "+30".
		health.AddHitInit(new HitInfo { _hitSkillId = 7, _hitOffHP = -30, _autoDestroyTime = 0f });
		Engine.Run(0.6f, 0.1f, false);
		Assert.Equal(45, health.CurHp);
		Assert.Contains("+30", Texts());

		health.AddHitInit(new HitInfo { _hitSkillId = 7, _hitOffHP = 80, _hitPlayerName = "U-47", _hitTypeInfo = new HitTypeInfo { _value = 80 }, _autoDestroyTime = 100f });
		GameObject shell = new GameObject("Shell");
		shell.AddComponent<Collider>();
		shell.transform.position = new Vector3(30f, 0f, 0f);
		// This hit's timer is 100 s, so it is the projectile locked with skill 7 that plays it; 45
		// − 80 would be −35, and HP is expected to stop at 0.
		shell.AddComponent<MissileController>().lockOn(7, Vector3.zero, 1f, true, 1, true);
		Engine.Run(1.1f, 0.1f, false);
		Assert.Equal(0, health.CurHp);
		Assert.Equal(enumActionState.shipActionState_Dead, ctrl.getState());
		Assert.True(gameGUI.exitButton.active);
		Assert.NotNull(GameObject.Find("Wreck(Clone)"));
	}

	[Fact]
	public void HitsDueTogetherPlayOneByOneAndADisturbOnlyMarksTheShip()
	{
		ShipHealth health = BuildShip();
		Game.getGame().info5110._skillList.Add(new sProt5110SkillItem { _skillId = 8, _skillWay = 7 });
		health.AddHitInit(new HitInfo { _hitSkillId = 7, _hitOffHP = 10, _hitTypeInfo = new HitTypeInfo(), _autoDestroyTime = 0.2f });
		health.AddHitInit(new HitInfo { _hitSkillId = 7, _hitOffHP = 10, _hitTypeInfo = new HitTypeInfo(), _autoDestroyTime = 0.2f });
		health.AddHitInit(new HitInfo { _hitSkillId = 8, _hitOffHP = 50, _autoDestroyTime = 0.2f });
		// Three hits, each with a 0.2 s timer, play one after another: 90 at 0.5 s, 80 at 0.7 s,
		// and the skill-8 disturb at 0.9 s, which leaves HP at 80 and sets disturbedBy.
		Engine.Run(0.5f, 0.1f, false);
		Assert.Equal(90, health.CurHp);
		Engine.Run(0.2f, 0.1f, false);
		Assert.Equal(80, health.CurHp);
		Assert.Equal(-1, ctrl.disturbedBy);
		Engine.Run(0.2f, 0.1f, false);
		Assert.Equal(80, health.CurHp);
		Assert.Equal(8, ctrl.disturbedBy);

		GameObject stray = new GameObject("Stray");
		stray.AddComponent<Collider>();
		// A projectile with skill 99, which no queued hit uses, changes nothing.
		stray.AddComponent<MissileController>().lockOn(99, Vector3.zero, 0.1f, true, 1, true);
		Engine.Run(0.3f, 0.1f, false);
		Assert.Equal(80, health.CurHp);
	}
}
