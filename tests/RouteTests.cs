/*
 * Checks route drawing on the battle map and the map editor: a finger drag from the ship becomes
 * key frames, a barrier cuts a drag short, and in editor mode buttons save, load and delete lines
 * and place ships. BuildScene sets the game info as the battle would and wires DrawLineComponent,
 * FrameManager, the operation camera and the icon slots; Touch and Drag feed single touches one
 * frame at a time. Editor mode is switched through Game.ISEDITOR, which the constructor and the
 * editor test set back to false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Route drawing and the map editor, on a battle scene built as the battle builds it.
public class RouteTests
{
	DrawLineComponent line;
	FrameManager frames;
	ShipController ship;
	GameGUI gameGUI;
	Camera cam;

	// The battle's part that is not in these scripts: it calls drawLine in every frame, and the map editor polls
	// the mouse there.
	public class LineDrawer : MonoBehaviour
	{
		public DrawLineComponent line;

		/// <summary>
		/// Calls drawLine every frame, which the editor test needs for its mouse drag.
		/// </summary>
		void Update() { line.drawLine(true); }
	}

	public RouteTests()
	{
		Engine.Reset();
		Game.ISEDITOR = false;
	}

	void BuildScene(bool editor)
	{
		Game.ISEDITOR = editor;
		Game game = Game.getGame();
		game.shipType = 0;
		// A key time of 2 and 4 key numbers are what the drag test measures against: four key
		// frames of up to about 2 s each.
		game.info5104 = new sProt5104 { _keyTime = 2, _keyNum = 4, _myKeyNum = 4 };
		// A barrier of radius 4 at x −20 has its near edge at x −16, the limit the barrier test
		// checks.
		game.info5104._barrierList.Add(new sProt5104Barrier { _pointX = -20f, _pointY = 0f, _radius = 4f });
		game.info5110 = new sProt5110();
		game.info5110._skillList.Add(new sProt5110SkillItem { _skillId = 1, _skillImageId = 11, _skillWay = 0 });
		game.infoEitorData = new sProtEitorData();
		GameObject leader = new GameObject("Leader");
		leader.AddComponent<DynamicLeader>();
		Resources.Put("Prefabs/DynamicLeader", leader);
		GameObject linePrefab = new GameObject("Line");
		linePrefab.AddComponent<LineRenderer>();
		Resources.Put("Prefabs/Line", linePrefab);

		GameObject gui = new GameObject("GameGUI");
		gameGUI = gui.AddComponent<GameGUI>();
		gameGUI.submitButtonTween = new GameObject("Submit").AddComponent<TweenScale>();
		gameGUI.submitButtonTween.enabled = false;
		cam = new GameObject("OpCam").AddComponent<Camera>();
		cam.transform.position = new Vector3(0f, 50f, 0f);
		cam.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
		gameGUI.setOpCam(cam);
		new GameObject("Gestures").AddComponent<FingerGestures>();

		ship = new GameObject("Ship").AddComponent<ShipController>();
		GameObject operate = new GameObject("Operate");
		// The route components are added while their object is inactive, so they start only after
		// their fields and icon slots are set.
		operate.SetActive(false);
		line = operate.AddComponent<DrawLineComponent>();
		line.controlPoint = new GameObject("ControlPoint");
		line.sPlineTool = new GameObject("Spline").AddComponent<SplineTool>();
		frames = operate.AddComponent<FrameManager>();
		GameObject icons = new GameObject("Icons");
		frames.frameIcons = new UISprite[4];
		for (int i = 0; i < 4; i++)
		{
			frames.frameIcons[i] = new GameObject("Icon" + i).AddComponent<UISprite>();
			frames.frameIcons[i].transform.parent = icons.transform;
			// Slots sit 100 apart, so the cancel sign's x of 300 or 200 names the slot it marks.
			frames.frameIcons[i].transform.localPosition = new Vector3(100f * i, 0f, 0f);
			frames.frameIcons[i].gameObject.SetActive(false);
		}
		frames.cancelSign = new GameObject("Cancel").transform;
		operate.SetActive(true);
		Engine.Step(0.02f);
		Dictionary<string, object> dic = new Dictionary<string, object>();
		dic["frameMgr"] = frames;
		dic["curShipController"] = ship;
		dic["originalPos"] = Vector3.zero;
		// setUpValues reads its collaborators from the dictionary by these keys.
		line.setUpValues(dic);
		line.setSkillID(1);
		line.setCanMove(true);
	}

	static void Touch(TouchPhase phase, float x, float y)
	{
		UnityEngine.Touch touch = new UnityEngine.Touch();
		touch.phase = phase;
		touch.position = new Vector2(x, y);
		// The touch is cleared after its one step so the same phase is not seen again in the next
		// frame.
		Input.touches = new UnityEngine.Touch[] { touch };
		Engine.Step(0.02f);
		Input.touches = new UnityEngine.Touch[0];
	}

	// A finger down on the control point, dragged along the screen in steps, then lifted.
	static void Drag(float fromX, float toX, float step)
	{
		Touch(TouchPhase.Began, fromX, 384f);
		// From 512 to 1016 in steps of 24 this gives 21 moves; the loop runs in either direction
		// by the sign of step.
		for (float x = fromX + step; step > 0 ? x <= toX : x >= toX; x += step)
			Touch(TouchPhase.Moved, x, 384f);
		Touch(TouchPhase.Ended, toX, 384f);
	}

	[Fact]
	public void ADragBecomesKeyFramesCutByTheKeyTimeAndCancelAndSubmitActOnTheSlots()
	{
		BuildScene(false);
		Drag(512f, 1016f, 24f);
		Assert.Equal(4, frames.keyFrameCount());
		for (int i = 0; i < 4; i++)
		{
			FrameInf frame = (FrameInf)frames.getKeyframes()[i];
			Assert.Equal(enumKeyType.KeyType_Move, frame.keyType);
			// The first key frame turns the ship from its heading; the others go straight on.
			float time = i == 0 ? line.CalcNeedTime(frame.frames, Vector3.zero, ship.moveSpeed(), ship.rotateSpeedT())
				: Vector3.Distance((Vector3)frame.frames[0], (Vector3)frame.frames[frame.frames.Count - 1]) / ship.moveSpeed();
			// Each frame takes more than 1.5 s and no more than 2.05 s, the key time of 2 with a
			// little slack.
			Assert.True(time > 1.5f && time <= 2.05f, "a key frame takes " + time + " s");
		}
		// The last slot shows the skill's image id 11, and the cancel sign sits on that slot.
		Assert.Equal("SkillSign_11", frames.frameIcons[3].spriteName);
		Assert.Equal(new Vector3(300f, 0f, 0f), frames.cancelSign.localPosition);
		Assert.True(gameGUI.submitButtonTween.enabled);
		Assert.False(line.controlPoint.active);

		frames.frameListener = line;
		// Cancelling empties slot 3 and moves the cancel sign back to slot 2; submit then shows
		// slot 3 with another sprite and hides the cancel sign.
		frames.cancelAKeyFrame();
		Assert.Equal(3, frames.keyFrameCount());
		Assert.False(frames.frameIcons[3].gameObject.active);
		Assert.Equal(new Vector3(200f, 0f, 0f), frames.cancelSign.localPosition);
		frames.submit();
		Assert.True(frames.frameIcons[3].gameObject.active);
		Assert.Equal("SkillSign_101", frames.frameIcons[3].spriteName);
		Assert.False(frames.cancelSign.gameObject.active);
	}

	[Fact]
	public void ADragIntoABarrierStopsThereAndShowsTheBarrier()
	{
		BuildScene(false);
		Touch(TouchPhase.Began, 512f, 384f);
		for (float x = 488f; x >= 152f; x -= 24f)
			Touch(TouchPhase.Moved, x, 384f);
		DynamicLeader leader = Host.All<DynamicLeader>()[0];
		Assert.Equal(2, leader._path.Length);
		// The leader's path ends past the barrier edge, while every key frame point stays out of
		// the barrier and the control point stops short of it.
		Assert.True(leader._path[1].x < -16f);
		Assert.True(frames.keyFrameCount() >= 1);
		foreach (FrameInf frame in frames.getKeyframes())
			foreach (Vector3 p in frame.frames)
				Assert.False(Game.getGame().VerifyMoveBarrier(p));
		Assert.True(line.controlPoint.transform.position.x > -16f);
		Touch(TouchPhase.Ended, 152f, 384f);
		Assert.Empty(leader._path);
	}

	// A click into a text field, then keys typed in the next frame.
	static void Type(float x, float y, string keys)
	{
		Host.Click(x, y);
		Input.inputString = keys;
		Engine.Step(0.02f);
	}

	[Fact]
	public void TheMapEditorDrawsSavesLoadsAndDeletesLinesAndPlacesShips()
	{
		// A unique temporary file keeps the editor's save away from other runs; the finally block
		// deletes it.
		EitorData.path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "EitorData-" + System.Guid.NewGuid() + ".json");
		try
		{
			BuildScene(true);
			Resources.Put("Ships/WarShip/WarshipEitor", new GameObject("Warship"));
			new GameObject("Battle").AddComponent<LineDrawer>().line = line;
			Engine.Step(0.02f);
			Host.Click(925f, 200f);
			Engine.Step(0.02f);
			Assert.True(frames.keyFrameCount() > 4);
			// The first editor click is expected to give more than four key frames, each with a
			// stored point, and to place the ship at (34, 0, 322).
			Assert.Equal(new Vector3(34f, 0f, 322f), ship.transform.position);
			Assert.Equal(frames.keyFrameCount(), frames.keyFramePoints.Count);
			Host.Click(990f, 380f);
			List<sProtEitorLine> lines = Game.getGame().infoEitorData._eitorLines;
			sProtEitorLine first = Assert.Single(lines);
			Assert.Equal(0, first._id);
			Assert.Contains("\"_eitorLines\"", System.IO.File.ReadAllText(EitorData.path));

			// AllCanel puts the control point back at the ship; a mouse drag from it draws a line that stays as drawn.
			Host.Click(895f, 290f);
			// The camera is moved over the ship so that the mouse at (512, 384), where the drag
			// starts, lies on it.
			cam.transform.position = new Vector3(34f, 50f, 322f);
			Input.mousePosition = new Vector3(512f, 384f, 0f);
			Input.SetMouseButton(0, true);
			for (float x = 512f; x <= 884f; x += 12f)
			{
				Input.mousePosition = new Vector3(x, 384f, 0f);
				Engine.Step(0.02f);
			}
			Input.SetMouseButton(0, false);
			Engine.Step(0.02f);
			int drawn = frames.keyFrameCount();
			Vector3 end = line.controlPoint.transform.position;
			Assert.True(drawn > 1 && drawn != first._KeyframeList.Count, drawn + " key frames");
			Engine.Run(0.6f, 0.02f, false);
			// After 0.6 s more the count and the end point are unchanged, so the drawn line is not
			// replaced.
			Assert.Equal(drawn, frames.keyFrameCount());
			Assert.Equal(end, line.controlPoint.transform.position);
			// Cancel drops the current line, then the last key frame.
			line.doCancel();
			line.doCancel();
			Assert.Equal(drawn - 1, frames.keyFrameCount());
			Host.Click(990f, 380f);
			Assert.Equal(2, lines.Count);
			// Saving again adds a second line with id 1 holding the key frames left after the
			// cancel.
			Assert.Equal(1, lines[1]._id);
			int second = lines[1]._KeyframeList.Count;
			Assert.Equal(drawn - 1, second);

			// The line Id field: "0" and a typed 1 load line 1; a backspace, a letter and a 0 load line 0.
			Type(890f, 335f, "1");
			Host.Click(990f, 335f);
			Assert.Equal(second, frames.keyFrameCount());
			Type(890f, 335f, "\bx0");
			Host.Click(990f, 335f);
			Assert.Equal(first._KeyframeList.Count, frames.keyFrameCount());

			Host.Click(990f, 430f);
			Assert.Equal(1, Assert.Single(lines)._id);
			Host.Click(990f, 335f);
			Assert.Equal(second, frames.keyFrameCount());

			Host.Click(70f, 220f);
			Host.Click(70f, 220f);
			Host.Click(180f, 120f);
			// The clicks at (70, 220) twice and then (180, 120) set the editor's first ship entry;
			// its second point is expected to have x 3.
			sProtEitorShip warships = Game.getGame().infoEitorData._eitorShips[0];
			Assert.Equal(new Vector2(3f, 3f).x, warships._ShipPs[1].x);
			Host.Click(180f, 170f);
			Engine.Step(0.02f);
			Assert.Equal(2, System.Array.FindAll(Host.All<Transform>(), t => t.name == "Warship(Clone)").Length);
		}
		finally
		{
			System.IO.File.Delete(EitorData.path);
			Game.ISEDITOR = false;
		}
	}
}
