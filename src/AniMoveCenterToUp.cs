/*
 * Animates an NGUI phase banner: left and right panels slide in from off-screen to their anchor
 * origin, hold, then rise; after AniEnd they rise further and are hidden. Alongside this run a
 * countdown label that drops by one each elapsed second, an optional slider that fills over a set
 * time and then shrinks away, and a counter object tweened between heights 379 and 450. AniBegin
 * and AniEnd only arm _isAniState_0 or _isAniState_1 two frames later. Update then picks each
 * frame's step from AniUserTime and reports phase ends by sending PhaseAniCallBack with "End" or
 * "HideEnd" to callbackTarget.
 */
using UnityEngine;
using System.Collections;
public class AniMoveCenterToUp : MonoBehaviour {
	public GameObject target_L;         //往中心移动的左对象
	public GameObject target_R;         //往中心移动的右对象
	public GameObject target_Up;        //往上边移动的中心对象
	private UIAnchor targetAnchor_L;    //左边对象组件缓冲
	private UIAnchor targetAnchor_R;    //右对象组件缓冲

	public Vector2 targetAnchorOrigin_L=Vector2.zero;    //左边对象组件原始坐标
	public Vector2 targetAnchorOrigin_R=Vector2.zero;    //右边对象组件原始坐标

	public UILabel label_L;  //左UI数字
	public UILabel label_R;  //右UI数字
	public UILabel label_Up;  //上UI数字
	private UILabel curLabel; //当前标签

	public GameObject labelStr; //左右标示字符
	public UISlider slider;     //剩余地区占领配置 加载条
	private float sliderTatal;  //倒计时滑动条总时间
	private bool sliderAni;     //动画标示
	private float sliderCurTime;//动画计时时间

	public float AniTimeMoveCenter=0.5f; //时间1
	public float AniTimeShop=1f;//时间2
	public float AniTimeMoveUp=0.5f;//时间3
	public float AniTimeHide=0.5f;//时间3

	public float AniMoveCenterOffset;//偏移移动距离1
	public float AniMoveUpOffset;//偏移移动距离2
	public float AniMoveHideOffset;//偏移移动距离3

	/// <summary>
	/// Read only in the delay formula of EnabledSlider and AddTweenScale, where it is compared with
	/// AniMoveCenterOffset to turn a distance into seconds.
	/// </summary>
	public float AniMoveDelayOffset;//偏移移动距离4

	public GameObject callbackTarget;  //完成后的回调目标
	/// <summary>
	/// Seconds elapsed in the current animation; Begin, AniEnd, end and HideEnd reset it so each
	/// phase sequence starts from zero.
	/// </summary>
	private float AniUserTime;        //动画时间计时
	private float curTime;        //移动倒计时

	/// <summary>
	/// DelayFixedUpdate sets these two frames after Begin (state 0) or AniEnd (state 1), and end or
	/// HideEnd clears them; Update runs state 1 only while state 0 is false.
	/// </summary>
	private bool _isAniState_0;//是否执行了动画
	private bool _isAniState_1;//是否执行了动画

	private int _ring;
	/// <summary>
	/// Once stop sets this, Update returns at once every frame; nothing in this class clears it.
	/// </summary>
	private bool _stop;
	private int curNum =-1;

	void Awake()
	{
		//初始化一些参数
		if(target_L!=null)
		{
			targetAnchor_L=target_L.GetComponent<UIAnchor>();
			UISprite sp=target_L.GetComponentInChildren<UISprite>();
			if(sp!=null){
				sp.spriteName=Game.GetSpriteName("WarState_SwitchLeft");
				sp.MakePixelPerfect();
			}

			target_L.SetActiveRecursively(false);

		}
		if(target_R!=null)
		{
			targetAnchor_R=target_R.GetComponent<UIAnchor>();
			target_R.SetActiveRecursively(false);
		}

		if(labelStr)
			labelStr.SetActiveRecursively(false);

		InitPosition ();
	}

	private void InitPosition()
	{
		float offset = 0f;
		if (Game.getGame ().currentDevice == DeviceType.iPhone)
		{
			// On iPhone the panels, label, slider and counter are shifted by half of 266 divided
			// by Game.ScreenSize().x, negated; for a value of 1136 that is 0.234, halved and
			// negated to about -0.117 in relative units.
			offset = 266f/Game.ScreenSize().x;
			offset = -(offset / 2f);
		}


		{
			if(labelStr != null)
			{
				UIAnchor anchor = labelStr.GetComponent<UIAnchor>();
				if(anchor != null)
				{
					anchor.relativeOffset.x = offset;
				}
			}
			// The origin x values are overwritten here, so any inspector x is replaced by 0 or by
			// the iPhone offset.
			targetAnchorOrigin_L.x = offset;
			targetAnchorOrigin_R.x = offset;
			
			if(slider != null)
			{
				UIAnchor anchor = slider.gameObject.GetComponent<UIAnchor>();
				if(anchor != null)
				{
					anchor.relativeOffset.x = offset;
				}
			}
			if(target_Up != null)
			{
				// The offset goes on the parent of target_Up, leaving target_Up's own position
				// free for the tweens in AniTargetUpBegin.
				UIAnchor anchor = target_Up.transform.parent.gameObject.GetComponent<UIAnchor>();
				if(anchor != null)
				{
					anchor.relativeOffset.x = offset;
				}
			}
		}
		
	}

	void Start()
	{
     
		AniTargetUpBegin (true);
	}

	/**飞行时，计数图标 应该向上移动*/
	public void AniTargetUpBegin(bool isUp)
	{
		if (isUp) 
		{
			// Rises from y 379 to 450 over AniTimeMoveCenter; the other branch moves it back over
			// AniTimeShop plus AniTimeMoveUp.
			AddTweenPosition(target_Up,AniTimeMoveCenter,new Vector3(0,379f,0),new Vector3(0,450,0),"callbackTweenPosition");
		}
		else
		{
			if(label_Up != null)
			{
				label_Up.color = new Color(207/255f,1f,168/255f,1f);
			}
			
			curLabel = label_Up;
			AddTweenPosition(target_Up,AniTimeShop+AniTimeMoveUp,new Vector3(0,450,0),new Vector3(0,379f,0),"callbackTweenPosition");
		}

	}


	/**动画开始 载入UI*/
	public void AniBegin(int ring ,int time)
	{
		_ring=ring;
		Begin();
		// The seconds countdown shows on label_R during the slide-in; AniEnd later moves it to
		// label_Up.
		curLabel = label_R;
		SetLabel_R (time);
		SetLabel_L (ring+1);
	}

	/**关闭整个UI显示*/
	public void AniEnd(int time)
	{
		EnabledLabelStr (false);
		AniUserTime=0;
		StartCoroutine(DelayFixedUpdate(2,2));
		curLabel = label_Up;
		SetLabel_R (time);
	}

	/**设置滚动条的标示*/
	public void SetlabelStr(string str)
	{
		EnabledLabelStr (true);
		if (labelStr != null)
		{
			UILabel label=labelStr.GetComponentInChildren<UILabel>();
			label.text = str;
		}

	}

	/**设置滑动条*/ //idShow 1:开启 ，0:关闭
	public void EnabledSlider(bool isShow,float num)
	{
		sliderAni = isShow;
		sliderCurTime = 0;
		if (slider == null) 
		{
			return;
		}
		if (isShow) 
		{
			sliderTatal = num;
			slider.sliderValue=0;
			slider.gameObject.SetActiveRecursively(isShow);
		}
		else
		{

			// Delay before the slider shrinks: the share of the slide distance given by
			// AniMoveDelayOffset, times the slide time. With origin 0, AniMoveDelayOffset 0.3,
			// AniMoveCenterOffset 0.6 and AniTimeMoveCenter 0.5, that is 0.3/0.6*0.5 = 0.25 s.
			float x1 =AniMoveDelayOffset-targetAnchorOrigin_L.x;
			float x2 = AniMoveCenterOffset-targetAnchorOrigin_L.x;
		    float dtime = x1/x2*AniTimeMoveCenter;

			delayFunctionTime (dtime);

		}

	}

    /**设置数字标签*/
	private void SetLabel_R(int num)
	{
		// Negative values are ignored, so when Update asks for -1 after 0, the label stays at 0
		// and curNum stays 0.
		if (num < 0)
		{
			return;
		}
		curNum = num ;
		curTime = 0;
		if(curLabel != null)
		{
			curLabel.text = curNum.ToString();
		}


		// The last five seconds turn the label red. In the operate game state they also play the
		// tick sound, adding an AudioSource first if none exists.
		if (curNum <= 5) 
		{
			if(Game.getGame().gameState == GameStateType.GAME_STATE_TYPE_OPERATE)
			{
				if(audio == null)
					gameObject.AddComponent<AudioSource>();
				Game.getGame().playSound(audio,enumSound.timeCount);
			}
			curLabel.color = new Color(218/255f,23/255f,0,1f);
		}
		else
		{
			curLabel.color = new Color(207/255f,1f,168/255f,1f);
		}

	}
	/**开启或者关闭 左右标示字符*/
	private void EnabledLabelStr(bool isShow)
	{
		if (labelStr != null) 
		{
			labelStr.SetActiveRecursively(isShow);
		}
	}

	/**左加一个初始化比例*/
	private void setScale_L(Vector3 scale)
	{
		if (target_L) {
			target_L.transform.localScale = target_L.transform.localScale+scale;
		}
	}
	/**动画开始 左右移动*/
	private void Begin()
	{
		AniUserTime = 0;
		if(target_L!=null && target_R!=null)
		{
			target_L.SetActiveRecursively(true);
			target_R.SetActiveRecursively(true);
			//左右移动支点在屏幕中心
			
			//偏移到屏幕之外
			setTargetAnchorOffset_R(AniMoveCenterOffset);
			setTargetAnchorOffset_L(-AniMoveCenterOffset);
			
			//设置回原始Y大小
			if(targetAnchor_L)
			{
				targetAnchor_L.relativeOffset.y = targetAnchorOrigin_L.y;
			}
			if(targetAnchor_R)
			{
				
				targetAnchor_R.relativeOffset.y = targetAnchorOrigin_R.y;
			}
		}
		if(label_L != null)
		{
			label_L.color = new Color(207/255f,1f,168/255f,1f);
		}

		if(label_R != null)
		{
			label_R.color = new Color(207/255f,1f,168/255f,1f);
		}
		// State 0 is armed two frames later, after the new offsets are set; if _ring is above 0,
		// the counter is raised at the same time.
		StartCoroutine(DelayFixedUpdate(1,2));
	}
	/**设置坐标 左边对象*/
	private void setTargetAnchorOffset_L(float x)
	{
		if(targetAnchor_L)
		{
			targetAnchor_L.relativeOffset.x = x+targetAnchorOrigin_L.x;
		}
	}

	/**设置坐标 右边对象*/
	private void setTargetAnchorOffset_R(float x)
	{
		if(targetAnchor_R)
		{
			targetAnchor_R.relativeOffset.x = x+targetAnchorOrigin_R.x;
		}
	}
	/**设置数字 左边对象*/
	private void SetLabel_L(int num)
	{
		if(label_L != null)
		{
			label_L.text = num.ToString();
		}
	}


	private void AddTweenScale(GameObject obj)
	{
		if(obj == null)
			return;
		
		TweenScale ts = obj.GetComponent<TweenScale>();
		if(ts == null)
		{
			// The scale tween is configured only when it is first created. Later calls just
			// re-enable and reset it, so its duration keeps the delay computed the first time.
			ts = obj.gameObject.AddComponent<TweenScale>();
			ts.from = new Vector3(1.0f,1.0f,1.0f);
			ts.to = new Vector3(0.0f,1.0f,1.0f);
			ts.style = UITweener.Style.Once;
			float x1 =AniMoveDelayOffset-targetAnchorOrigin_L.x;
			float x2 = AniMoveCenterOffset-targetAnchorOrigin_L.x;
			float dtime = x1/x2*AniTimeMoveCenter;
			ts.duration = dtime;
			ts.method = UITweener.Method.Linear;
			ts.eventReceiver = gameObject;
			ts.callWhenFinished = "TweenScaleFinsh";
		}
		else
		{
			
			ts.enabled=true;
			ts.Reset();
		}
	}
	
	/// <summary>
	/// Reuses or adds a TweenPosition, overwrites all its settings on each call, then resets it so
	/// it plays from V_form again.
	/// </summary>
	private void AddTweenPosition(GameObject obj,float delaytime,Vector3 V_form, Vector3 V_to,string callWhenFinished)
	{
		
		if(obj == null)
			return;
		
		TweenPosition tp = obj.GetComponent<TweenPosition>();
		if(tp == null)
		{
			tp = obj.gameObject.AddComponent<TweenPosition>();
		}
		tp.from = V_form;
		tp.to = V_to;
		tp.style = UITweener.Style.Once;
		tp.duration = delaytime;
		tp.method = UITweener.Method.Linear;
		tp.eventReceiver = gameObject;
		tp.callWhenFinished = callWhenFinished;
		tp.enabled=true;
		tp.Reset();
		
	}
	/// <summary>
	/// Hides the slider and restores scale 1 so the next EnabledSlider(true) shows it at full
	/// width.
	/// </summary>
	void TweenScaleFinsh()
	{
		TweenScale ts = slider.gameObject.GetComponent<TweenScale>();
		if(ts != null)
		{
			ts.enabled = false;
		}

		slider.gameObject.SetActiveRecursively(false);
		slider.transform.localScale = new Vector3(1f,1f,1f);
	}

	///////////////延迟函数段///////////
	private void delayFunctionTime(float time)
	{
		StartCoroutine(DelayFunction(time));
	}

	private IEnumerator DelayFunction(float time)
	{
		yield return new WaitForSeconds(time);
		AddTweenScale(slider.gameObject);
	}

    ///////////////////////////////////////////////////////////
	private IEnumerator DelayFixedUpdate(int type,int delayFix)
	{
		while (true) 
		{
			if(delayFix <= 0)
			{
				break;
			}
			delayFix--;
			yield return null;
		}

		switch(type)
		{
		case 1:
			_isAniState_0 = true;
			if(_ring > 0)
			{
				AniTargetUpBegin(true); //显示计射数字双方目标飞往上下
			}
			break;
		case 2:
			_isAniState_1 = true;
			break;
		}
	}
	private void end()
	{
		_isAniState_0 = false;
		AniUserTime = 0;
		if(callbackTarget)
		{
			callbackTarget.SendMessage("PhaseAniCallBack","End",SendMessageOptions.DontRequireReceiver);
		}
	}

	private void HideEnd()
	{
		_isAniState_1 = false;
		AniUserTime = 0;
		if(target_L)
		{
			target_L.SetActiveRecursively(false);
		}
		if(target_R)
		{
			target_R.SetActiveRecursively(false);
		}


		if(callbackTarget)
		{
			callbackTarget.SendMessage("PhaseAniCallBack","HideEnd",SendMessageOptions.DontRequireReceiver);
		}
		AniTargetUpBegin (false);
	}
    /**停止*/
	public void stop()
	{
		_stop = true;
	}

	void Update()
	{
		if (_stop)//停止标示
		{
		  return;
		}

		/////////////Slider始动画/////////////////////////
		if (sliderAni) 
		{
			
			sliderCurTime+= CTimer.getDeltaTime();
			// Fills linearly: with sliderTatal 4, the value is 0.25 after 1 s; at 4 s filling
			// stops and the delayed shrink begins.
			if(sliderCurTime < sliderTatal)
			{
				slider.sliderValue = sliderCurTime/sliderTatal;
			}
			else
			{
				sliderAni = false;
				EnabledSlider(false,0);
			}

		}
		//////////////////////////////////////////////////


		//////////////标签计时器/////////////
		if (curNum >= 0) 
		{
			curTime += CTimer.getDeltaTime();
			// SetLabel_R resets curTime to 0, so each step starts a fresh second.
			if (curTime > 1) 
			{
				SetLabel_R(curNum-1);
			}
		}
		//////////////////////////////////
		if (_isAniState_0)	
		{
			float fpsTime = CTimer.getDeltaTime();
			AniUserTime += fpsTime;
			// Phases follow cumulative times. With the defaults 0.5, 1 and 0.5, the panels slide
			// in until 0.5 s, hold until 1.5 s and rise until 2.0 s, then snap to their final
			// place and call end.
			if(AniUserTime < AniTimeMoveCenter)
			{
				//动画阶段0 左右移动
				targetAnchor_L.relativeOffset.x += fpsTime*(AniMoveCenterOffset/AniTimeMoveCenter);
				targetAnchor_R.relativeOffset.x -= fpsTime*(AniMoveCenterOffset/AniTimeMoveCenter);
				targetAnchor_L.relativeOffset.y = targetAnchorOrigin_L.y;
				targetAnchor_R.relativeOffset.y = targetAnchorOrigin_R.y;
			}else if(AniUserTime >= AniTimeMoveCenter && AniUserTime < (AniTimeMoveCenter+AniTimeShop))
			{

				//动画阶段1 左右移动停止
				setTargetAnchorOffset_L(0);
				// Holding exactly at the origin removes any overshoot left by the per-frame steps
				// of phase 0.
				setTargetAnchorOffset_R(0);
				targetAnchor_L.relativeOffset.y = targetAnchorOrigin_L.y;
				targetAnchor_R.relativeOffset.y = targetAnchorOrigin_R.y;
			}else if (AniUserTime >= (AniTimeMoveCenter+AniTimeShop) && AniUserTime < (AniTimeMoveCenter+AniTimeShop+AniTimeMoveUp)) 
			{

				//动画阶段2 左右移动停止 但是上下移动
				targetAnchor_L.relativeOffset.y += fpsTime*(AniMoveUpOffset/AniTimeMoveUp);
				targetAnchor_R.relativeOffset.y += fpsTime*(AniMoveUpOffset/AniTimeMoveUp);

				targetAnchor_L.relativeOffset.x= targetAnchorOrigin_L.x;
				targetAnchor_R.relativeOffset.x= targetAnchorOrigin_R.x;

			}
			else
			{
				//动画阶段停止,设置界面
				targetAnchor_L.relativeOffset.y = AniMoveUpOffset;
				// Final y is AniMoveUpOffset itself, not origin plus offset, so the rise lands on
				// an absolute height.
				targetAnchor_R.relativeOffset.y = AniMoveUpOffset;

				targetAnchor_L.relativeOffset.x= targetAnchorOrigin_L.x;
				targetAnchor_R.relativeOffset.x= targetAnchorOrigin_R.x;
				//动画结束
				end();
			}
		} else if (_isAniState_1) 
		{
			float fpsTime = CTimer.getDeltaTime();
			AniUserTime += fpsTime;
			//飞机计数UI消失 结束
			if(AniUserTime < AniTimeHide)
			{
				targetAnchor_L.relativeOffset.y += fpsTime*((AniMoveHideOffset-AniMoveUpOffset)/AniTimeHide);
				targetAnchor_R.relativeOffset.y += fpsTime*((AniMoveHideOffset-AniMoveUpOffset)/AniTimeHide);

			}
			else
			{
				//开始动画阶段隐藏
				HideEnd();
				// HideEnd runs first, then y is snapped to AniMoveHideOffset; HideEnd has already
				// cleared _isAniState_1, so this branch runs once.
				targetAnchor_L.relativeOffset.y = AniMoveHideOffset;
				targetAnchor_R.relativeOffset.y = AniMoveHideOffset;
			}
		}

	}

}
