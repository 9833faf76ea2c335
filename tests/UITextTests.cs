/*
 * Exercises the battle screen's floating texts and indicators. Each component is wired as its
 * prefab would be, started and run through frames. Each test then checks text, position, tween
 * state and the callbacks a Receiver collects. A top-down camera, registered as the game GUI's
 * operating camera, lets placement be checked.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The battle screen's texts and indicators: damage text, name text, number animation, round indicator.
public class UITextTests
{
	public UITextTests() { Engine.Reset(); }

	/// <summary>
	/// Records each callback: the phase name for PhaseAniCallBack and "AniText" for
	/// AniTextCallBack.
	/// </summary>
	public class Receiver : MonoBehaviour
	{
		public List<string> heard = new List<string>();
		void PhaseAniCallBack(string phase) { heard.Add(phase); }
		void AniTextCallBack() { heard.Add("AniText"); }
	}

	/// <summary>
	/// Places a camera 100 units up, looking straight down, and makes it the operating camera that
	/// the texts are placed with.
	/// </summary>
	static Camera TopCamera()
	{
		GameObject gui = new GameObject("GameGUI");
		GameGUI gameGUI = gui.AddComponent<GameGUI>();
		Camera cam = new GameObject("Cam").AddComponent<Camera>();
		cam.transform.position = new Vector3(0f, 100f, 0f);
		cam.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
		gameGUI.setOpCam(cam);
		return cam;
	}

	[Fact]
	public void DamageTextJumpsOverTheShipFadesAndGoes()
	{
		Camera cam = TopCamera();
		JumpText text = new GameObject("JumpText").AddComponent<JumpText>();
		text.showLabel = Host.Label(text.gameObject, "Label");
		text.tweenC = text.showLabel.gameObject.AddComponent<TweenColor>();
		TweenPosition jump = text.showLabel.gameObject.AddComponent<TweenPosition>();
		// The jump tween calls fade on the text when it ends; the second position tween and the
		// colour tween stay off until then.
		jump.eventReceiver = text.gameObject;
		jump.callWhenFinished = "fade";
		jump.duration = 0.5f;
		jump.enabled = false;
		TweenPosition drift = text.showLabel.gameObject.AddComponent<TweenPosition>();
		drift.enabled = false;
		text.tweenC.enabled = false;
		// A combo hit of 60 at x 10. The label should read Combo!!-60 in outline at 1.5 scale,
		// right of centre, with the jump aimed at y 80.
		text.ShowHitText(new HitTypeInfo { _isHeJi = true, _value = 60 }, new Vector3(10f, 0f, 0f));
		Assert.Equal("Combo!!-60", text.showLabel.text);
		Assert.Equal(UILabel.Effect.Outline, text.showLabel.effectStyle);
		Assert.Equal(1.5f, text.showLabel.transform.localScale.x);
		Assert.True(text.transform.localPosition.x > 0f);
		Assert.Equal(80f, jump.to.y, 3);
		// 0.6 s passes the 0.5 s jump, so fade has enabled the colour and drift tweens; three more
		// seconds and the text is destroyed.
		Engine.Run(0.6f, 0.05f, false);
		Assert.True(text.tweenC.enabled && drift.enabled);
		Engine.Run(3f, 0.05f, false);
		Assert.False(text);

		// With no operating camera the text shows unplaced.
		Object.Destroy(cam.gameObject);
		// Destroy takes effect at the end of a frame, so one step is needed before the camera is
		// gone.
		Engine.Step(0.02f);
		JumpText heal = new GameObject("Heal").AddComponent<JumpText>();
		heal.showLabel = Host.Label(heal.gameObject, "HealLabel");
		heal.tweenC = heal.showLabel.gameObject.AddComponent<TweenColor>();
		heal.showLabel.gameObject.AddComponent<TweenPosition>().eventReceiver = heal.gameObject;
		heal.showLabel.gameObject.AddComponent<TweenPosition>();
		// A critical hit of 9 reads Crit!! -9, with its local position left at zero.
		heal.ShowHitText(new HitTypeInfo { _isBaoJi = true, _value = 9 }, new Vector3(10f, 0f, 0f));
		Assert.Equal("Crit!! -9", heal.showLabel.text);
		Assert.Equal(Vector3.zero, heal.transform.localPosition);
	}

	[Fact]
	public void TheNameStaysOverItsShipFacingTheCamera()
	{
		Camera cam = TopCamera();
		GameObject ship = new GameObject("Ship");
		ship.transform.position = new Vector3(10f, 0f, 20f);
		StayText name = new GameObject("Name").AddComponent<StayText>();
		name.gameObject.AddComponent<TextMesh>();
		name.gameObject.AddComponent<MeshRenderer>();
		// Ship at (10, 0, 20) with offset (1, 2). After a frame the name sits at x 11 and z 22, at
		// height 5, facing the camera's way.
		name.setTarget(ship.transform, new Vector2(1f, 2f));
		name.ShowText("Hood", Color.cyan);
		Engine.Step(0.02f);
		Assert.Equal(new Vector3(11f, 5f, 22f), name.transform.position);
		Assert.Equal("Hood", name.GetComponent<TextMesh>().text);
		Assert.Equal(Color.cyan, name.renderer.material.color);
		Assert.Equal(cam.transform.forward, name.transform.forward);
	}

	[Fact]
	public void TheNumberCrossFadesToTheNextAndCallsBack()
	{
		Receiver receiver = new GameObject("Receiver").AddComponent<Receiver>();
		AniTextController ani = new GameObject("Number").AddComponent<AniTextController>();
		ani.labelUp = Host.Label(ani.gameObject, "Up");
		ani.labelDown = Host.Label(ani.gameObject, "Down");
		// Starting at 7, the upper label shows 7 and the lower 8. At 0.5 s the lower label is half
		// opaque and the object has risen to 5 of 10. At 1.1 s it rests at 10, AniTextCallBack has
		// run once, and the object is destroyed.
		ani.AniBegin(receiver.gameObject, 7, 1f, 10f);
		Assert.Equal("7", ani.labelUp.text);
		Assert.Equal("8", ani.labelDown.text);
		Engine.Run(0.5f, 0.05f, false);
		Assert.Equal(0.5f, ani.labelDown.color.a, 1);
		Assert.Equal(5f, ani.transform.position.y, 1);
		Engine.Run(0.6f, 0.05f, false);
		Assert.Equal(10f, ani.transform.position.y, 3);
		Assert.Equal(new List<string> { "AniText" }, receiver.heard);
		Assert.False(ani);
	}

	[Fact]
	public void TheRoundIndicatorSlidesInHoldsRisesCountsDownAndHides()
	{
		// The device is set to pad before the indicator starts; the expected offsets and positions
		// below are for it.
		Game.getGame().currentDevice = DeviceType.pad;
		Receiver receiver = new GameObject("Receiver").AddComponent<Receiver>();
		GameObject left = new GameObject("Left");
		UIAnchor leftAnchor = left.AddComponent<UIAnchor>();
		UISprite sprite = new GameObject("LeftSprite").AddComponent<UISprite>();
		sprite.transform.parent = left.transform;
		GameObject right = new GameObject("Right");
		right.AddComponent<UIAnchor>();
		GameObject upHolder = new GameObject("UpHolder");
		upHolder.AddComponent<UIAnchor>();
		GameObject up = new GameObject("Up");
		up.transform.parent = upHolder.transform;
		GameObject indicator = new GameObject("Indicator");
		// Inactive while its fields are filled; on activation the left side is hidden and its
		// sprite named.
		indicator.SetActive(false);
		AniMoveCenterToUp ani = indicator.AddComponent<AniMoveCenterToUp>();
		ani.target_L = left;
		ani.target_R = right;
		ani.target_Up = up;
		ani.label_L = Host.Label(null, "L");
		ani.label_R = Host.Label(null, "R");
		ani.label_Up = Host.Label(null, "U");
		ani.callbackTarget = receiver.gameObject;
		// The left side starts 0.5 to the left, rises 0.3, and ends at 0.6 when hidden.
		ani.AniMoveCenterOffset = 0.5f;
		ani.AniMoveUpOffset = 0.3f;
		ani.AniMoveHideOffset = 0.6f;
		indicator.SetActive(true);
		Assert.False(left.active);
		Assert.Equal("WarState_SwitchLeft", sprite.spriteName);

		// Round 1 of 7: the left label shows 2 and the right 7. The left anchor starts at -0.5,
		// then slides to 0.
		ani.AniBegin(1, 7);
		Assert.True(left.active);
		Assert.Equal("2", ani.label_L.text);
		Assert.Equal("7", ani.label_R.text);
		Assert.Equal(-0.5f, leftAnchor.relativeOffset.x, 3);
		Engine.Run(0.35f, 0.05f, false);
		Assert.True(leftAnchor.relativeOffset.x > -0.5f && leftAnchor.relativeOffset.x < 0f);
		Engine.Run(1f, 0.05f, false);
		Assert.Equal(0f, leftAnchor.relativeOffset.x, 3);
		Assert.Equal(0f, leftAnchor.relativeOffset.y, 3);
		// After the hold it rises to 0.3 and End is called back. The up object stands at y 450,
		// and the right label counts down to 5 in a colour with green 23/255.
		Engine.Run(0.8f, 0.05f, false);
		Assert.Equal(0.3f, leftAnchor.relativeOffset.y, 3);
		Assert.Equal(new List<string> { "End" }, receiver.heard);
		Assert.Equal(new Vector3(0f, 450f, 0f), up.transform.localPosition);
		Assert.Equal("5", ani.label_R.text);
		Assert.Equal(23 / 255f, ani.label_R.color.g, 3);

		// AniEnd hides the indicator: HideEnd follows, the left side goes inactive, and its offset
		// ends at 0.6.
		ani.AniEnd(3);
		Engine.Run(0.8f, 0.05f, false);
		Assert.Equal(new List<string> { "End", "HideEnd" }, receiver.heard);
		Assert.False(left.active);
		Assert.Equal(0.6f, leftAnchor.relativeOffset.y, 3);
	}
}
