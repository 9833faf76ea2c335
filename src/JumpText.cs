/*
 * Shows a floating damage number at a world point: the label is placed over the point on screen,
 * jumps up by an offset that depends on camera height, and is destroyed 3.5 seconds later.
 * ShowHitText picks the wording, colour and size for combo, critical and normal hits. A second
 * position tween and a colour tween are prepared to drift the text 30 units higher and fade it out
 * when fade is called.
 */
using UnityEngine;

public class JumpText : MonoBehaviour {

	public UILabel showLabel;//显示跳的文字的label

	public TweenColor tweenC;//渐变
	private TweenPosition tweenP;//跳动
	private TweenPosition tweenP2;
	
	private Transform myTransform;  //动态文本的位置
	private Transform camTransform; //指向摄像机

	public JumpText()
	{}
	// Use this for initialization
	void Awake () {
		myTransform = transform; //记录一下动态文本的变换组件
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/**索敌列表跳的字  新版本*/
	public void ShowHitText(HitTypeInfo hitInfo, Vector3 position)
	{
		if (hitInfo._isHeJi)
		{
			showLabel.effectStyle = UILabel.Effect.Outline; 
			showLabel.effectColor = new Color(1f, 0.5f, 0);
			showLabel.transform.localScale *= 1.5f;
			ShowText("Combo!!-"+  hitInfo._value, Color.red, position);  //跳动字一
		}
		else if (hitInfo._isBaoJi)
		{
			showLabel.transform.localScale *= 1.5f;
			ShowText("Crit!! -" + hitInfo._value, new Color(1f, 0.5f, 0), position);  //跳动字一
		}
		else
		{
			ShowText("-"+ hitInfo._value, Color.red, position);  //跳动字一
		}
	}

	//播放跳的字
	public void ShowText(string text, Color col,Vector3 position, bool isAuto = true)  
	{
		// Among the child TweenPositions, one with an eventReceiver becomes the jump tween and any
		// other the drift tween; if there are several, the last one found wins.
		TweenPosition[] tps = GetComponentsInChildren<TweenPosition>();
		foreach(TweenPosition tp in tps)
		{
			if(tp.eventReceiver != null)
				tweenP = tp;
			else
				tweenP2 = tp;
		}

		Transform opCamT = Game.getGame().getOpCamT();
        Vector3 jumpOffset = Vector3.up;

		if(opCamT != null)
		{
			if (opCamT.rotation.eulerAngles.x >= 85)
			{
				// A camera pitch of 85 degrees or more uses base 200, otherwise 150; a camera at y
				// 100 looking straight down gives (200-100)*0.8 = 80 units up.
				jumpOffset = Vector3.up * (200 - opCamT.position.y) * 0.8f;
			}
			else
			{
				jumpOffset = Vector3.up * (150 - opCamT.position.y) * 0.8f;
			}

			//计算动态文本的位置（永远在可视范围内）
			Vector3 pos = opCamT.camera.WorldToScreenPoint(position);  //坐标转化，把现实中的坐标转为G3D中的
			Vector3 pos_v = Game.getGame().recountScreen(pos);//修正
			myTransform.localPosition = new Vector3(pos_v.x, pos_v.y, 0);//注意现实环境的坐标和游戏中坐标不一样
		}
        tweenP.to = jumpOffset;  //设置跳的位移
		showLabel.text = text;//传递跳的字符串
		showLabel.color = col;//显示的颜色
		tweenP.Play(true);  //开始运动
		tweenC.from = col;
		tweenC.to = new Color(col.r, col.g, col.b, 0);
		tweenP2.from = jumpOffset;
		tweenP2.to = jumpOffset + Vector3.up * 30;
		Destroy(gameObject, 3.5f);//3.5秒后消失
	}
	
	private void fade()
	{
        tweenC.Play(true);//动态字开始色值渐变
		tweenP2.Play(true);
    }
}
