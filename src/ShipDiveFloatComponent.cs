/*
 * Moves a ship between four water states, either by snapping its height, scale and colour at once
 * or by a four-second animation that Update drives through act. setState with animated true starts
 * the colour tween, the wake and foam effects and the per-second rise speed and scale rate, and it
 * stores the new state on the ShipController at once. act then moves the ship each frame, and when
 * the time runs out it calls setState again without animation so the final height and scale are
 * exact. Start needs the ShipController on the same object and sets the effects for its current
 * state.
 */
using UnityEngine;

public class ShipDiveFloatComponent : MonoBehaviour {
	public GameObject u_boat;
	public Renderer gun;
	public Color lv1Color = Color.white;
	public Color lv2Color = new Color(149f/255f, 156f/255f, 175f/255f);
	public Color lv3Color = new Color(0.5f, 0.5f, 0.5f);
	public Color lv4Color = new Color(0.1f, 0.1f, 0.1f);
	/// <summary>
	/// Seconds left in the running animation, counted down by act; it starts at 4 and is set back
	/// to 4 only when an animation ends.
	/// </summary>
	private float actionTime = 4;
	private bool actionStart = false;
	private int actionDir;//动画方向：1--浮出，-1--下潜
	
	public GameObject staySign;
	public GameObject effect_2_1;
	public GameObject LV1Effect;
	public GameObject LV2Effect;
	public float lv2Height;
	
	private ShipController curShipCtl;
	private Transform myTransform;
	private LatherSwitcher lsw;
	private float speed;
	private float scaleFactor;
	
	void Awake(){
		
	}
	
	void Start(){
		curShipCtl = GetComponent<ShipController>();
		myTransform = gameObject.transform;

		// The base colour starts at lv1Color whatever the state, while the effects below follow
		// the current state.
		u_boat.renderer.material.color = lv1Color;
		if (curShipCtl.shipState == State.floating) {
			LV1Effect.GetComponent<ParticleRenderer>().enabled = true;
			LV2Effect.GetComponent<FoamController>().active = false;
		}else if (curShipCtl.shipState == State.underWater) {
			LV1Effect.GetComponent<ParticleRenderer>().enabled = false;
			LV2Effect.GetComponent<FoamController>().active = true;
		}
		else {
			LV1Effect.GetComponent<ParticleRenderer>().enabled = false;
			LV2Effect.GetComponent<FoamController>().active = false;
		}
	}
	
	void Update(){
		if(actionStart){
			act();
		}
	}

	//动画
	//1，2，3，4
	public void setState(State st, bool animated){
		// Spec colour is reset to white on every call; only deepDive sets it back to lv4Color
		// below, on both paths.
		u_boat.renderer.material.SetColor("_SpecColor", Color.white);
		gun.material.SetColor("_SpecColor", Color.white);

		if(animated){
			// The two State values are compared as integers. A target lower than the current state
			// gives actionDir 1 (rise) and a higher one gives -1 (sink); an equal one leaves
			// actionDir as it was.
			int i = (int)(curShipCtl.shipState);
			int j = (int)st;
			
			//关掉状态栏卡牌
			if (curShipCtl._playId == Game.getGame().playid) {
				Game.getGame().gameGUI.shipMgr.curPlayerDis.setWaterState(st);
			}
			if(j < i){
				actionDir = 1;
			}
			else if(j > i){
				actionDir = -1;
			}

			//颜色
			if (st == State.floating) {
				LV1Effect.GetComponent<ParticleRenderer>().enabled = true;
				LV2Effect.GetComponent<FoamController>().active = false;
				iTween.ColorTo(u_boat, iTween.Hash("color", lv1Color, "time", 4f));
				iTween.ColorTo(gun.gameObject, iTween.Hash("color", lv1Color, "time", 4f));
				if(staySign != null && curShipCtl.isFindType){
					staySign.GetComponent<Visibility>().setVisible(true, 2f);
				}
			}
			else if(st == State.underWater){
				LV1Effect.GetComponent<ParticleRenderer>().enabled = false;
				LV2Effect.GetComponent<FoamController>().active = true;
				iTween.ColorTo(u_boat, iTween.Hash("color", lv2Color, "time", 4f));
				iTween.ColorTo(gun.gameObject, iTween.Hash("color", lv2Color, "time", 4f));
				if(staySign != null && curShipCtl.isFindType){
					staySign.GetComponent<Visibility>().setVisible(false, 2f);
				}
			}
			else{
				LV1Effect.GetComponent<ParticleRenderer>().enabled = false;
				LV2Effect.GetComponent<FoamController>().active = false;
				if(st == State.shallowDive){
					iTween.ColorTo(u_boat, iTween.Hash("color", lv3Color, "time", 4f));
					iTween.ColorTo(gun.gameObject, iTween.Hash("color", lv3Color, "time", 4f));                                        
				}
				else if(st == State.deepDive){
					iTween.ColorTo (u_boat, iTween.Hash ("color", lv4Color, "time", 4f));
					iTween.ColorTo (gun.gameObject, iTween.Hash ("color", lv4Color, "time", 4f));
					u_boat.renderer.material.SetColor ("_SpecColor", lv4Color);
					gun.material.SetColor ("_SpecColor", lv4Color);
				}
			}

			// From here Update calls act every frame until actionTime runs out.
			actionStart = true;

			//尾流
			if(lsw != null){
				lsw.switchLather(false);
			}
			//不是从最上层到最下层，也不是从最下层到最上层
			if(
				(curShipCtl.shipState == State.floating && st == State.underWater) || (curShipCtl.shipState == State.underWater && st == State.floating)
			){
				lsw = effect_2_1.GetComponent<LatherSwitcher>();
				lsw.switchLather(true);
				
				// Speed and scale rate are chosen so that 4 seconds cover one step. lv2Height/4 ×
				// 4 gives lv2Height, the gap between the snapped heights 0 and -lv2Height, and
				// 0.025 × 4 = 0.1 matches scale 1 against 0.9.
				speed = lv2Height/4f;
				scaleFactor = 0.025f;
			}
			else if(
				(curShipCtl.shipState == State.underWater && st == State.shallowDive) || (curShipCtl.shipState == State.shallowDive && st == State.underWater)
			){
				lsw = effect_2_1.GetComponent<LatherSwitcher>();
				lsw.switchLather(true);
				
				// Over 4 s this moves 3 - lv2Height, from -lv2Height to -3, and the scale changes
				// by 0.2, from 0.9 to 0.7.
				speed = (3-lv2Height)/4f;
				scaleFactor = 0.05f;
			}
			else if(
				(curShipCtl.shipState == State.shallowDive && st == State.deepDive) || (curShipCtl.shipState == State.deepDive && st == State.shallowDive)
			){
				lsw = effect_2_1.GetComponent<LatherSwitcher>();
				lsw.switchLather(true);
				
				// 0.75 × 4 = 3 units, from -3 to -6, and 0.2 in scale, from 0.7 to 0.5. A move
				// that skips a level matches none of these branches and reuses the last speed and
				// scale rate; the snap at the end still sets the exact height.
				speed = 0.75f;
				scaleFactor = 0.05f;
			}

			// The state is stored before the animation ends, so act's final setState snaps to this
			// target.
			curShipCtl.shipState = st;
		}
		else{
			curShipCtl.shipState = st;
			Color c = lv1Color;
			float y = 0f;
			// Each state has a fixed height and uniform scale: floating 0 and 1, underWater
			// -lv2Height and 0.9, shallowDive -3 and 0.7, deepDive -6 and 0.5. The x and z
			// position is kept.
			if(st == State.floating){//水面
				curShipCtl.showSmoke();
				y = 0;
				myTransform.localScale = new Vector3(1,1,1);
				c = lv1Color;
				if(staySign != null && curShipCtl.isFindType){
					staySign.GetComponent<Visibility>().setVisible(true, 2f);
				}
			}
			else if(st == State.underWater){//水下
				curShipCtl.hideSmoke();
				y = -lv2Height;
				myTransform.localScale = new Vector3(0.9F,0.9F,0.9F);
				c = lv2Color;
				if(staySign != null&& curShipCtl.isFindType){
					staySign.GetComponent<Visibility>().setVisible(false, 2f);
				}
			}
			else if(st == State.shallowDive){//潜水
				curShipCtl.hideSmoke();
				y = -3;
				myTransform.localScale = new Vector3(0.7F,0.7F,0.7F);
				c = lv3Color;
			}
			else if(st == State.deepDive){//深潜
				curShipCtl.hideSmoke();
				y = -6;
				myTransform.localScale = new Vector3(0.5F,0.5F,0.5F);
				c = lv4Color;
				u_boat.renderer.material.SetColor("_SpecColor", lv4Color);
				gun.material.SetColor("_SpecColor", lv4Color);
			}
			myTransform.position = new Vector3( myTransform.position.x, y, myTransform.position.z );
		}
	}
	
	//动画
	void act(){
		// Each frame moves the ship along its own y axis by elapsed time × speed × actionDir and
		// changes the scale by the matching amount, so sinking shrinks it and rising grows it.
		myTransform.Translate(0, CTimer.getDeltaTime()*speed*actionDir, 0);
		float scale = CTimer.getDeltaTime()*scaleFactor*actionDir;
		myTransform.localScale += new Vector3( scale, scale, scale);
		actionTime -= CTimer.getDeltaTime();
		if(actionTime < 0){
			// curShipCtl.shipState already holds the target, so this snaps height, scale, colour
			// and smoke to it and removes any drift left by the per-frame steps.
			setState(curShipCtl.shipState, false);
			actionStart = false;
			
			//尾流
			if(lsw != null){
				lsw.switchLather(false);
				lsw = null;
			}
			actionTime = 4f;
		}
	}
}
