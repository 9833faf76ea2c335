/*
 * Turns drags that start on a control point into a path on a ground plane, cuts that path into
 * timed move key frames, and draws the result through a spline tool. In play mode, FingerGestures
 * drag events go to VerifyKey. VerifyKey adds the projected point, resamples the line with
 * splitPoint, and asks CalcNeedTime whether the summed turn and travel time has reached the key
 * time; if it has, AddMovekey hands a trimmed FrameInf to frameMgr and the cut end starts the next
 * line. When Game.ISEDITOR is set, mouse polling and VerifyKeyTest run the same resampling and
 * timing into a local drawArray, and OnGUI buttons save, load, delete and preview lines and ship
 * layouts. linePoints, lastPosition and lastSecposition are shared by both paths, and setUpValues
 * must run first because it supplies frameMgr and the ship controller.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// 划线逻辑
public class DrawLineComponent : OperateComponent
{
	/// <summary>
	/// The handle the player grabs; its screen position is the pick target in finalPos, and
	/// setControlPosition moves and turns it to the end of the current path.
	/// </summary>
	public GameObject controlPoint;// 操作的点

	/// <summary>
	/// Receives the path for display: a Hermite spline in editor mode, a dynamic leader otherwise
	/// (see Awake).
	/// </summary>
	public SplineTool sPlineTool;// 样条曲线

	//***************************屏障反馈
	private bool _isBarrier = false;
	/// <summary>
	/// Prefab loaded on first use by PlayFeedbackAni and reused afterwards.
	/// </summary>
	private GameObject _feedbackPre;
	/// <summary>
	/// Draws the two-point line from a blocked position toward the finger; stays null if the
	/// spawned prefab has no DynamicLeader, and the barrier code then skips it.
	/// </summary>
	private DynamicLeader dynamicLeader;
	//***************************屏障反馈
	
	GameObject linePrefab;
	/// <summary>
	/// Horizontal plane with normal up and d = -0.1; Unity planes satisfy dot(n, p) + d = 0, so
	/// screen points are projected onto y = 0.1, the same height setUpValues gives
	/// originalPosition.
	/// </summary>
	Plane planeToDrawOn;

	/// <summary>
	/// Points of the path not yet stored as a key frame; after each stored frame it restarts with
	/// that frame's last point so consecutive frames join.
	/// </summary>
	ArrayList linePoints = new ArrayList();

	private Vector3 originalPosition; // 战船最开始站得的地方

	/// <summary>
	/// lastPosition and lastSecposition give the heading the next segment turns from; both at
	/// Vector3.zero means no previous heading, and CalcNeedTime then measures the first turn from
	/// the ship's forward direction.
	/// </summary>
	private Vector3 lastPosition; // 最后一个点的位置

	private Vector3 lastSecposition; // 倒数第二个点的位置

	/// <summary>
	/// True from a successful pick in OnFingerDown until finger up, OverDraw, the key limit, or a
	/// drag onto a barrier.
	/// </summary>
	private bool isMoveing = false; // 判断是否是划动的过程
	/// <summary>
	/// -1 means no finger owns the drag; while it holds an id, all three finger handlers ignore
	/// other fingers.
	/// </summary>
	private int _fingerIndex = -1; // 划线的手指id
	
	/// <summary>
	/// 1 for warships, 0.5 for submarines, 1 for any other type; scales the control point, the key
	/// frame markers and the editor spline.
	/// </summary>
	float drawLineScale = 1f;

	/// <summary>
	/// Set by drawLine in play mode and cleared whenever a drag ends.
	/// </summary>
	private bool ready = false; // 是否可以划线的状态
	/// <summary>
	/// Gate for finger input: down and drag handlers return at once when false, and the up handler
	/// returns after releasing the finger.
	/// </summary>
	private bool _canMove = false; // 是否可以划线
	/// <summary>
	/// Keeps SignAframe from calling signAFrame again until CancelSignAframe clears it.
	/// </summary>
	private bool curSignAFrame = false; // 判断是现在是否有A的放大在显示
	/// <summary>
	/// Set at the end of setUpValues; the editor-mode Update and OnGUI do nothing until then,
	/// because they need frameMgr and the ship controller.
	/// </summary>
	private bool _IninFinsh = false; // 是否初始化完成

	/// <summary>
	/// True from a successful pick until the owning finger is lifted.
	/// </summary>
	private bool _fingerTracking = false; // 是否有触摸状态
	public bool FingerTracking
	{
		get
		{
			return _fingerTracking;
		}
	}

	// 事件相关的属性(计算手指拖动的时候，是否点中了线条的拉伸点)
	int PICK_RANGE_SQRD;
	/// <summary>
	/// Squared screen-pixel thresholds set by CaculatePickRange: PICK_RANGE_SQRD for grabbing the
	/// control point, MIN_STEP_SQRD for how far the finger must be from it before a drag step
	/// counts.
	/// </summary>
	int MIN_STEP_SQRD;


	/// <summary>
	/// Editor-mode renderers: roadLine is created in Start, roadLine1 to roadLine3 in
	/// DrawOtherLine, and DrawOtherLine draws all four as offset copies of the key frame positions.
	/// </summary>
	private LineRenderer roadLine; //roadLine的gameObject;
	//其余的边框
	private LineRenderer roadLine1;
	private LineRenderer roadLine2;
	private LineRenderer roadLine3;

	/// <summary>
	/// Last mouse plane position that was fed to VerifyKeyTest.
	/// </summary>
	private Vector3 movePoint;
	/// <summary>
	/// Editor-mode list of FrameInf built from the drawn line; play mode stores frames in frameMgr
	/// instead. Created on the first editor Update or by VerifyKeyTest.
	/// </summary>
	private ArrayList drawArray;

	/// <summary>
	/// Ship speed and turn time used for editor-mode timing in place of the ship controller's
	/// values.
	/// </summary>
	public float eitor_shipmove;
	public float eitor_shiptime;

	/// <summary>
	/// Defaults for the editor speed and turn time; as public fields, values serialized on the
	/// component can replace them when Unity loads it.
	/// </summary>
	public DrawLineComponent()
	{
				eitor_shipmove=0.7f;
				eitor_shiptime=8.0f;
	}
	
	void Awake()
	{
		// Line prefab used for the editor renderers and the saved-line previews.
		linePrefab = (GameObject)Resources.Load("Prefabs/Line");

		planeToDrawOn = new Plane(Vector3.up,-0.1f);

		if (Game.getGame().shipType == (int)shipTypeEnum.WarShip)
		{
			drawLineScale = 1;
		}
		else if (Game.getGame().shipType == (int)shipTypeEnum.SubShip)
		{
			drawLineScale = 0.5f;
		}

		// Editor mode draws with a Hermite spline at y = 0.2 scaled by drawLineScale; play mode
		// uses a dynamic leader at y = 0.01.
		if (Game.ISEDITOR)
		{
			sPlineTool.CreateSpline(SplineTool.SplineType.HERMITE, new Vector3(0, 0.2f, 0), drawLineScale);
		}
		else
		{
			sPlineTool.CreateDynamicLeader (new Vector3 (0, 0.01f, 0));
		}
		
		// For a submarine, a control point scaled (2, 2, 2) becomes (1, 1, 1).
		controlPoint.transform.localScale = controlPoint.transform.localScale * drawLineScale;

		// 屏障效果
		GameObject dynamicLeaderTmp = (GameObject)Instantiate(Resources.Load("Prefabs/DynamicLeader"), new Vector3(0, 0.01f, 0), Quaternion.identity);
		if (dynamicLeaderTmp != null)
		{
			dynamicLeader = dynamicLeaderTmp.GetComponent<DynamicLeader>();
		}
	}

	// Use this for initialization
	void Start ()
	{
		isOn = false;

		if (Game.ISEDITOR)
		{
			// Cyan 0.5-wide line for editor mode; DrawOtherLine fills its vertices and creates it
			// again if cleanUp destroyed it.
			GameObject line = (GameObject)Instantiate(linePrefab);
			line.renderer.material.color = Color.cyan;
			roadLine = line.GetComponent<LineRenderer>();
			roadLine.SetWidth(0.5f, 0.5f);
		}
		// 特别的两个点
		linePoints.Clear();
		lastSecposition = Vector3.zero;
		lastPosition = Vector3.zero;

		// 计算可拉伸路径点的点中范围
		CaculatePickRange();
	}

	/// <summary>
	/// 计算可移动距离的大小
	/// </summary>
	void CaculatePickRange()
	{
		// Screen.dpi is 0 when Unity cannot read it, so 130 is the fallback. At 130 dpi numPix is
		// 40, giving a pick radius of 40 px (1600 squared) and a minimum step of 20 px (400,
		// compared against a squared distance). At 260 dpi numPix is 80, giving 6400 and 800, or
		// about 28 px.
		float dpi = Screen.dpi;
		if (dpi == 0f)
			dpi = 130f;

		float ratio = dpi / 130f;

		int numPix = (int)(40f * ratio); // 40
		PICK_RANGE_SQRD = numPix * numPix;
		MIN_STEP_SQRD = 10 * numPix; // 10
	}
	
	/// <summary>
	/// 重载 链接父模块
	/// </summary>
	/// <param name="dic">父</param>
	public override void setUpValues(Dictionary<string, System.Object> dic)
	{
		// Reads the keys "frameMgr", "curShipController" and "originalPos"; a missing key makes
		// the Dictionary indexer throw, and the casts throw on other value types.
		frameMgr = (FrameManager)dic["frameMgr"];
		currentShipController = (ShipController)dic["curShipController"];
		// The height is forced to 0.1 so the start point lies on the drawing plane.
		originalPosition = new Vector3 (((Vector3)dic ["originalPos"]).x, 0.1f, ((Vector3)dic ["originalPos"]).z);

		// The key frame markers take the same scale as the control point.
		frameMgr.SetKeyFrameScale(drawLineScale);

		//设置控制点在出生位置的正确朝向和坐标
		setControlPosition(originalPosition);

		if (!Game.ISEDITOR)
		{
			// Play mode shows the already stored move keys right away.
			DrawKey (false);
		}

		_IninFinsh = true;
	}

	public void setSkillID(int sid)
	{
		skillID = sid;
	}

	/// <summary>
	/// 提示豆粒放大
	/// </summary>
	private void SignAframe()
	{
		// Shows the skill's frame hint once per line, only after the line has more than three
		// points and the skill info exists; DrawLineReady calls this on every drawLine call, and
		// CancelSignAframe re-arms it.
		if (curSignAFrame == false)
		{
			if (linePoints == null)
			{
				return;
			}

			if (linePoints.Count > 3)
			{
				sProt5110SkillItem info = Game.getGame().getSkillInfo(skillID);

				if (info != null)
				{
					frameMgr.signAFrame(info._skillImageId);
					curSignAFrame = true;
				}
			}
		}
	}

	/// <summary>
	/// 取消提示
	/// </summary>
	private void CancelSignAframe()
	{
		// Clears the flag before calling cancelAFrameSign, so the next line that grows past three
		// points can show the hint again.
		curSignAFrame = false;
		frameMgr.cancelAFrameSign();
	}
	
	/// <summary>
	/// 单节点回退
	/// </summary>
	public void ShipMoveNode()
	{
		sPlineTool.ReMoveLastChild();
	}
	
	public override Vector3 finalPos() { 
		// Screen position of the control point when both the camera and the point exist;
		// OnFingerDown and OnFingerDragMove compare finger positions against it.
		if (opCam != null && controlPoint != null)
			return opCam.WorldToScreenPoint(controlPoint.transform.position);
		else
			return base.finalPos();
	}
	
	/// <summary>
	/// 是否可以划线
	/// </summary>
	public void setCanMove(bool canMove)
	{
		_canMove = canMove;
	}
	
	/// <summary>
	/// 清空残余
	/// </summary>
	public void cleanUp()
	{
		// Drops the unfinished line and the spline; stored key frames in frameMgr are left alone.
		linePoints.Clear();

		if (Game.ISEDITOR)
		{
			if (roadLine != null)
			{
				Destroy(roadLine.gameObject);
				roadLine = null;
			}
			
			roadLine = null;
		}
		
		sPlineTool.ClearSpline();
	}
	
	/// <summary>
	/// 取消按钮
	/// </summary>
	public override void doCancel()
	{
		// Cancel undoes one level: the unfinished line if there is one, otherwise the last frame,
		// taken from drawArray in editor mode and through frameMgr.Cancelframes in play mode. The
		// display is then rebuilt.
		if (Game.ISEDITOR)
		{
			if (!CancelCurrentLine())
			{
				if (drawArray.Count > 0)
				{
					drawArray.RemoveAt(drawArray.Count - 1);
				}
			}

			DrawKeyTest();
		}
		else
		{
			// 清空当前 划线
			if (!CancelCurrentLine())
			{
				// 清空前一关键帧
				frameMgr.Cancelframes();
			}

			// With linePoints now empty, the control point moves to the end of the last remaining
			// move frame, or back to the spawn point.
			DrawControlPoint (originalPosition);
			
			DrawKey(false);
		}
	}

	/// <summary>
	/// 关键帧的数量有没有变化 丢留下关键帧移动数据因为服务器的数据会这样发下来
	/// </summary>
	public void DrawKeyFrame()
	{
		// Once the stored key frames reach the limit from getKeyNum, the drag is ended and the
		// handle hidden; below the limit the handle is shown again unless a drag is in progress.
		if (frameMgr.keyFrameCount() >= Game.getGame().getKeyNum())
		{
			EnabledControlPoint(false);
			isMoveing = false;
			_fingerIndex = -1;
			ready = false;
			isOn = false;
			
			//屏障播出
			EnabledBarrierObj(false, Vector3.zero, Vector3.zero);
		}
		else if (!isMoveing)
		{
			EnabledControlPoint(true);
		}
	}
	
	public void OverDraw()
	{
		// Same end-of-drag reset as the limit case of DrawKeyFrame, done without checking the key
		// count.
		EnabledControlPoint(false);
		isMoveing = false;
		_fingerIndex = -1;
		ready = false;
		isOn = false;
		
		//屏障播出
		EnabledBarrierObj(false, Vector3.zero, Vector3.zero);
	}
	
	/// <summary>
	/// 使控制点有效
	/// </summary>
	private void EnabledControlPoint(bool enabled)
	{
		// Showing needs more than two line points or at least one stored move position, so a fresh
		// line with nothing stored keeps the handle hidden; hiding always goes through. Both
		// branches use the legacy active flag.
		if (enabled)
		{
			if (linePoints.Count <= 2 && frameMgr.GetMovePosList().Count <= 0)
			{
				return;
			}
			
			if (!controlPoint.active)
			{
				controlPoint.SetActiveRecursively(true);
				controlPoint.active = true;
			}
		}
		else
		{
			if (controlPoint.active)
			{
				controlPoint.SetActiveRecursively(false);
				controlPoint.active = false;
			}
		}
	}

	/// <summary>
	/// 播放battleship原地游走的动画
	/// </summary>
	/// <param name="pos"></param>
	private GameObject PlayFeedbackAni(Vector3 pos, Color col)
	{
		// Spawns the feedback prefab at pos under the control point's parent and tints its first
		// child MeshRenderer through "_TintColor"; the callers here pass red and do not keep the
		// returned object.
		if (_feedbackPre == null)
		{
			_feedbackPre = (GameObject)Resources.Load("Prefabs/side");
		}
		
		GameObject feedback1 = (GameObject)Instantiate(_feedbackPre, pos, Quaternion.identity);
		feedback1.transform.parent = controlPoint.transform.parent;
		
		MeshRenderer material = feedback1.GetComponentInChildren<MeshRenderer>();
		if (material != null)
		{
			material.material.SetColor("_TintColor", col);
		}

		return feedback1;
	}

	/// <summary>
	/// 屏障 提示的动画
	/// </summary>
	/// <param name="enabled"></param>
	void EnabledBarrierObj(bool enabled, Vector3 startPos, Vector3 endPos)
	{
		// Enabling plays the red feedback only on the first call, then sets the leader path to
		// [start, end]. A zero start keeps the previous first path point, so the blocked point
		// stays the anchor. Disabling clears the flag and the leader.
		if (enabled)
		{
			if (!_isBarrier)
			{
				//添加动画
				PlayFeedbackAni(new Vector3(startPos.x, 0.2f, startPos.z), new Color(1.0f, 0.0f, 0.0f, 1.0f));
			}
			
			if (dynamicLeader != null)
			{
				Vector3[] tmp = new Vector3[2];
				
				// After a block at P the call is (P, P); later drag updates pass (zero, F), so the
				// path becomes [P, F] and follows the finger F.
				if (startPos == Vector3.zero && dynamicLeader._path.Length > 0)
				{
					tmp[0] = dynamicLeader._path[0];
				}
				else
				{
					tmp[0] = startPos;
				}
				
				tmp[1] = endPos;
				
				dynamicLeader._path = tmp;
				
				dynamicLeader._headU = 0.1f;
				
				dynamicLeader.RebuildMesh();
			}
			
			_isBarrier = true;
		}
		else
		{
			_isBarrier = false;

			if (dynamicLeader != null)
			{
				dynamicLeader.Clear();
			}
		}
	}

	/// <summary>
	/// 取消当前线条
	/// </summary>
	private bool CancelCurrentLine()
	{
		// Returns true only if there was an unfinished line to drop, which lets callers fall back
		// to removing a stored frame instead.
		if(linePoints.Count <= 0)
		{
			return false;
		}

		linePoints.Clear();
		CancelSignAframe();

		return true;
	}

	/// <summary>
	/// 设置控制点的位置
	/// </summary>
	private void setControlPosition(Vector3 v)
	{
		// Placement order: with at least two line points, the handle goes to the last one and
		// faces along the last segment. Otherwise it uses the last stored move frame the same way,
		// and only then falls back to v with the ship's rotation, so v matters only in that last
		// case. The height is fixed at 0.3.
		float high = 0.3f;
		
		if (linePoints.Count > 1)
		{
			Vector3 v1 = (Vector3)linePoints[linePoints.Count - 2];
			Vector3 v2 = (Vector3)linePoints[linePoints.Count - 1];
			controlPoint.transform.position = new Vector3(v2.x, high, v2.z);
			
			// Rotate turns by the angle angleAroundAxis reports from the handle's current forward
			// to the segment direction, so the turn is relative to its present heading.
			float angle = UsefulMath.angleAroundAxis(controlPoint.transform.forward, (v2 - v1).normalized, Vector3.up);
			controlPoint.transform.Rotate(Vector3.up, angle);
		}
		else
		{
			// 后续攻击后待机状态
			FrameInf frameInfs = frameMgr.getLastKeyFrameMove();

			if (frameInfs != null && frameInfs.frames.Count > 1)
			{
				Vector3 v1 = (Vector3)frameInfs.frames[frameInfs.frames.Count - 2];
				Vector3 v2 = (Vector3)frameInfs.frames[frameInfs.frames.Count - 1];

				float angle = UsefulMath.angleAroundAxis(controlPoint.transform.forward, (v2 - v1).normalized, Vector3.up);
				controlPoint.transform.Rotate(Vector3.up, angle);
				controlPoint.transform.position = new Vector3(v2.x, high, v2.z);
			}
			else
			{
				controlPoint.transform.position = new Vector3(v.x, high, v.z);
				controlPoint.transform.rotation = currentShipController.transform.rotation;
			}
		}
	}

	/// <summary>
	/// 绘制控制点
	/// </summary>
	private void DrawControlPoint(Vector3 v)
	{
		// Places the handle like setControlPosition and also resets the two heading fields; with
		// no line and no stored move frame both become zero, so the next timing starts from the
		// ship's forward direction.
		float high = 0.3f;

		if (linePoints.Count > 1)
		{
			Vector3 v1 = (Vector3)linePoints[linePoints.Count - 2];
			Vector3 v2 = (Vector3)linePoints[linePoints.Count - 1];
			controlPoint.transform.position = new Vector3(v2.x, high, v2.z);
			
			float angle = UsefulMath.angleAroundAxis(controlPoint.transform.forward, (v2 - v1).normalized, Vector3.up);
			controlPoint.transform.Rotate(Vector3.up, angle);
			
			lastPosition = v1;
			lastSecposition = v2;
		}
		else
		{
			// 后续攻击后待机状态
			FrameInf frameInfs = frameMgr.getLastKeyFrameMove();
			
			if (frameInfs != null && frameInfs.frames.Count > 1)
			{
				Vector3 v1 = (Vector3)frameInfs.frames[frameInfs.frames.Count - 2];
				Vector3 v2 = (Vector3)frameInfs.frames[frameInfs.frames.Count - 1];
				
				float angle = UsefulMath.angleAroundAxis(controlPoint.transform.forward, (v2 - v1).normalized, Vector3.up);
				controlPoint.transform.Rotate(Vector3.up, angle);
				controlPoint.transform.position = new Vector3(v2.x, high, v2.z);

				lastPosition = v1;
				lastSecposition = v2;

				return;
			}

			controlPoint.transform.position = new Vector3(v.x, high, v.z);
			controlPoint.transform.rotation = currentShipController.transform.rotation;

			lastPosition = Vector3.zero;
			lastSecposition = Vector3.zero;
		}
	}

	/// <summary>
	/// 添加剩余点
	/// </summary>
	public bool AddSurplusMoveKey()
	{
		// Stores a leftover line as a key frame when it has more than two points; a line of zero
		// to two points (at most the seed and one step) is not worth a frame and returns false.
		if (linePoints.Count <= 2)
		{
			return false;
		}

		AddMovekey(linePoints);
		DrawKey();

		return true;
	}

	/// <summary>
	/// 是否有剩余的点
	/// </summary>
	/// <returns></returns>
	public bool IsSurplusMoveKey()
	{
		// Uses the same more-than-two-points rule as AddSurplusMoveKey.
		if (linePoints.Count <= 2)
		{
			return false;
		}

		return true;
	}
	
	/// <summary>
	/// 添加移动关键
	/// </summary>
	private void AddMovekey(ArrayList points)
	{
		// Every caller here passes linePoints itself, so points and linePoints are the same list,
		// and the truncation below shortens the live line. If the skill info is missing, the
		// method returns before changing anything.
		FrameInf frameInf = new FrameInf(true, enumKeyType.KeyType_Move, (Vector3)linePoints[0]);

		frameInf.skillID = skillID;
		sProt5110SkillItem info = Game.getGame().getSkillInfo(frameInf.skillID);
		
		if (info == null)
		{
			return; // 一般不会出现
		}
		
		// The frame's key type comes from the skill's _skillWay and replaces the Move type given
		// to the constructor.
		frameInf.keyType = (enumKeyType)info._skillWay;

		frameInf.addition["shipState"] = currentShipController.getState();

        // 最后一个点
        int num = 0;
		// Points are copied until the first one that VerifyMoveBarrier rejects; that point and
		// everything after it are left out.
		for (num = 0; num < points.Count; num++)
		{
			Vector3 _point = (Vector3)linePoints[num];

            // 1. 校验固拦截定障碍的影响
            if (Game.getGame().VerifyMoveBarrier(_point))
            {
                break;
            }

            // 1.1 添加
			frameInf.AddPoint(_point);
		}

        // 这是线点推出屏障的点
		int removeNum = points.Count - num;
		// With 8 points and the barrier hit at index 5, num is 5, so 3 points are removed and
		// indexes 0 to 4 remain.
		if (removeNum > 0)
		{
			points.RemoveRange(num, removeNum);
		}

		// 1.1之后点的最后两个点的传入
		if (linePoints.Count > 0)
		{
			lastPosition = (Vector3)points[linePoints.Count - 1];
		}
		
		if (linePoints.Count > 1)
		{
			lastSecposition = (Vector3)points[linePoints.Count - 2];
		}

		setControlPosition(lastPosition);
		
		// 插入一个关键帧
		frameMgr.insertAFrame(frameInf);
		
		// 添加了一个move
		// 移动的点已经加入了原有点的组合中

		//再次添加起始点
		linePoints.Clear();

		// Below the key limit, the next line starts at the cut end so the frames join; at the
		// limit, no new line is seeded and the red feedback plays at the handle.
		if (frameMgr.keyFrameCount() < Game.getGame().getKeyNum())
		{
			linePoints.Add (lastPosition);
		}
		else
		{
			// 最后一对鸳鸯球放大
			PlayFeedbackAni(new Vector3(controlPoint.transform.position.x, 0.2f, controlPoint.transform.position.z), new Color(1.0f, 0.0f, 0.0f, 1.0f));
		}
		
		//取消提示A
		CancelSignAframe();
	}

	/// <summary>
	/// 整理关键
	/// </summary>
	private void VerifyKey(Vector3 dropPos)
	{
		// Handles each accepted drag point. At the key limit the line is discarded. An empty line
		// is seeded from the spawn point or the end of the last move frame. A point at least 2
		// units from lastPosition is added, the line is resampled, and the timing check either
		// stores a frame or only redraws.
		if (frameMgr.keyFrameCount() >= Game.getGame().getKeyNum())
		{
			//水滴不能超过三个
			//如果超过让河蟹回家
			linePoints.Clear();
			return;
		}

		// 如果数据线数据为空的话
		if (linePoints.Count == 0)
		{
			// No stored move frame means this is the first key, so the heading is cleared and the
			// ship's forward direction is used for the first turn.
			if (frameMgr.getLastKeyFrameMove() == null)
			{
				linePoints.Add(originalPosition);
				lastSecposition = Vector3.zero;
				lastPosition = originalPosition;
			}
			else
			{
				FrameInf frameInfs = frameMgr.getLastKeyFrameMove();

				if (frameInfs != null)
				{
					if (frameInfs.frames.Count > 0)
					{
						lastPosition = (Vector3)frameInfs.frames[frameInfs.frames.Count - 1];
					}

					if (frameInfs.frames.Count > 1)
					{
						lastSecposition = (Vector3)frameInfs.frames[frameInfs.frames.Count - 2];
					}
					
					linePoints.Add(lastPosition);
				}
			}
		}
		
		setControlPosition(dropPos);

		// lastPosition moves only when the line is seeded or a frame is stored, so this 2-unit
		// test is against that point, not against the previously added one.
		if (Vector3.Distance(lastPosition, dropPos) >= 2f)
		{
			linePoints.Add(dropPos);
			
			// 根据数组线点计算消耗了多少时间v
			ArrayList aryTmp2 = splitPoint(10, linePoints);
			// When the time budget is exceeded, CalcNeedTime has already cut aryTmp2 at the point
			// where the key time runs out.
			bool isOverTime = CalcNeedTime(aryTmp2, lastSecposition, currentShipController.moveSpeed(), currentShipController.rotateSpeedT(), Game.getGame().info5104._keyTime);

			// The resampled list replaces the raw points, so each call resamples the previous
			// resampled line plus the new point.
			linePoints = aryTmp2;

			if (isOverTime)
			{
				// 如果时间大于等于关键帧预测时间的话则切开线的时间
				AddMovekey(linePoints);
				
				DrawKey();
			}
			else
			{
				// easy = true redraws only the spline and skips frameMgr.DrawKeyFrame while the
				// line is still being drawn.
				DrawKey(true);
			}
		}
	}

	/// <summary>
	/// 划线
	/// </summary>
	/// <param name="isDraw"></param>
	public void drawLine(bool isDraw)
	{
		// Editor mode polls the mouse itself; play mode only arms the hint, because finger events
		// drive the drawing.
		if (Game.ISEDITOR)
		{
			DrawLineReady_Eitor(isDraw);
		}
		else
		{
			DrawLineReady(isDraw);
		}

	}

	/// <summary>
	/// 划线预备
	/// </summary>
	/// <param name="isReady"></param>
	private void DrawLineReady(bool isReady)
	{
		SignAframe();
		ready = isReady;
	}

	/// <summary>
	/// 绘制关键
	/// </summary>
	private void DrawKey(bool easy = false)
	{
		// Combines every stored move key with the unfinished line, passed as a Vector3 array, into
		// one spline update; the handle is hidden when there is nothing to continue from, and easy
		// skips the key frame markers.
		ArrayList allKey = frameMgr.GetAllMoveKey();
		
		if (linePoints != null && linePoints.Count > 0)
		{
			allKey.Add(linePoints.ToArray(typeof(Vector3)));
		}
		
		// 划线的点
		sPlineTool.UpdataSplineList(allKey);

		if (linePoints.Count <= 2 && allKey.Count <= 0)
		{
			EnabledControlPoint(false);
		}

		if (!easy)
		{
		    frameMgr.DrawKeyFrame();
		}
	}

	// hermitespline 在运动中点的关系(样条曲线)
	//tp线击点  insert插入中 plus增加

	/// <summary>
	/// 插入中点
	/// </summary>
	/// <returns></returns>
	public ArrayList insertPoint(ArrayList ary)
	{
		// Fills each gap between input points with points every 0.1 along the segment and then
		// adds the segment's end. From (0,0,0) to (1,0,0), j runs 1 to 9 because the bound is
		// distance × 10 = 10, giving 0.1 to 0.9, then (1,0,0). A point equal to arrTmp[i - 1] is
		// skipped.
		ArrayList arrTmp = new ArrayList(ary.Count);

		for (int i = 0; i < ary.Count; i++)
		{
			Vector3 tp = (Vector3)ary[i];
			if (i <= 0)
			{
				arrTmp.Add(tp);
			}
			else
			{
				Vector3 lp = (Vector3)arrTmp[i - 1];
				if (tp == lp)
				{
					continue;
				}
				
				Vector3 oldstart = (Vector3)ary[i - 1];
				Vector3 start = oldstart;

				for (int j = 1; j < Vector3.Distance(oldstart, tp) * 10; j++)
				{
					start = oldstart + ((tp - oldstart).normalized * j * 0.1f);
					arrTmp.Add(start);
				}

				// 兼容最原生态的修改
				oldstart = (Vector3)arrTmp[i - 1];

				if (tp != oldstart)
				{
					arrTmp.Add(tp);
				}
			}
		}

		return arrTmp;
	}
	
	/// <summary>
	/// 拉出点的分出
	/// </summary>
	/// <returns></returns>
	public ArrayList splitPoint(int num, ArrayList array)
	{
		// An empty input returns a new empty list. Otherwise the line is densified, every num-th
		// point is kept starting with the first, the true end is added back when needed, and
		// MulPointRecalc straightens near-collinear points.
		if (array.Count <= 0)
		{
			return new ArrayList();
		}
		
		ArrayList aryTmp = insertPoint(array); // 插入的点

		ArrayList _final = new ArrayList();

		for (int _n = 0; _n < aryTmp.Count; _n++)
		{
			if (_n % num == 0)
			{
				Vector3 _tmpInsert = (Vector3)aryTmp[_n];
				_final.Add(_tmpInsert);
			}
		}

		// 避免拖动一个点丢失最后一个点的情况
		if ((aryTmp.Count - 1) % num != 0)
		{
			Vector3 oldend = (Vector3)aryTmp[aryTmp.Count - 1];
			Vector3 nowend = (Vector3)_final[_final.Count - 1];

			if (Mathf.Abs(nowend.x - oldend.x) >= 0.3f || Mathf.Abs(nowend.z - oldend.z) >= 0.3f)
			{
				_final.Add(oldend);
			}
		}

		MulPointRecalc(_final);
		
		return _final;
	}
	
	/// <summary>
	/// Line through (x1,y1) and (x2,y2) in the form Ax + By + C = 0. For (0,0) and (2,0): A = 0, B
	/// = -2, C = 0, so the line is -2y = 0.
	/// </summary>
	public XYline makeLine(double x1, double y1 , double x2, double y2)
	{
		XYline tmp;
		tmp.A = y2-y1;
		tmp.B = x1-x2;
		tmp.C = (y1*(x2-x1))+(x1*(y1-y2));
		return tmp;
	}

	/// <summary>
	/// Midpoint of two points in all three axes.
	/// </summary>
	public Vector3 middle(Vector3 p1, Vector3 p2)
	{
		Vector3 middle = new Vector3(); //一定要初始化
		middle.x = (p1.x+p2.x)/2;
		middle.z = (p1.z+p2.z)/2;
		middle.y = (p1.y+p2.y)/2;
		return middle;
	}
		
	/// <summary>
	/// Perpendicular distance |Ax + By + C| / sqrt(A² + B²), computed in float. For -2y = 0 and the
	/// point (1, 0.1), this is 0.2 / 2 = 0.1. If the line was built from two equal points, the
	/// result is 0/0 = NaN.
	/// </summary>
	public double dis_PL (double x, double y , XYline line)
	{
		double dis = line.A * x + line.B * y + line.C;
		double disdl = (line.A * line.A) + (line.B * line.B);
		return (Mathf.Abs((float)dis)/Mathf.Sqrt((float)disdl));
	}
	
	/// <summary>
	/// 处理直线上多余的点
	/// </summary>
	public void MulPointRecalc(ArrayList array)
	{
		// Slides along each triple of points in the XZ plane; when the middle point lies within
		// 0.2 of the line through its neighbours, it is replaced by their midpoint. Changes happen
		// in place, the count stays the same, and the next triple already sees the moved point. A
		// NaN distance fails the test and leaves the point alone.
		if (array.Count <= 2)
		{
			return;
		}

		for (int i = 0; i < array.Count - 2; i++)
		{
			Vector3 t1 = (Vector3)array[i];
			Vector3 t2 = (Vector3)array[i + 1];
			Vector3 t3 = (Vector3)array[i + 2];
			XYline dummyLine = makeLine(t1.x, t1.z, t3.x, t3.z);
			
			if (dis_PL(t2.x, t2.z, dummyLine) <= 0.2f)
			{
				//物理意义中点 linepoints
				t2 = middle(t1, t3);
				array.RemoveAt(i + 1);
				array.Insert(i + 1, t2);
			}
		}
	}

	/// <summary>
	/// 计算夹角(0 - 180)
	/// </summary>
	public float CalcArgF(Vector3 p0, Vector3 p1, Vector3 p2)
	{
		// Absolute turn from segment p0→p1 to segment p1→p2 about the up axis; 0 means straight
		// on.
		Vector3 vectorA = (p1 - p0).normalized;
		Vector3 vectorB = (p2 - p1).normalized;

		return Mathf.Abs(UsefulMath.angleAroundAxis(vectorA, vectorB, Vector3.up));
	}
	
	/// <summary>
	/// 计算夹角(-180 - 180)
	/// </summary>
	public float CalcArgFA(Vector3 p0, Vector3 p1, Vector3 p2)
	{
		// Signed version of CalcArgF; CalcNeedTime uses its sign to pick which way to turn.
		Vector3 vectorA = (p1 - p0).normalized;
		Vector3 vectorB = (p2 - p1).normalized;
		
		return UsefulMath.angleAroundAxis(vectorA, vectorB, Vector3.up);
	}

	/// <summary>
	/// 判断是否需要开始计时
	/// </summary>
	public float CalcNeedTime(ArrayList array, Vector3 secPoint, float v, float rT)
	{
		// Total time to follow the points: each corner adds turn time (angle / 180) × rT and each
		// segment adds distance / v. The first corner is measured from the heading secPoint→p0, or
		// from the ship's forward when secPoint is zero. With v = 0.7 and rT = 8, a straight
		// 1.4-unit segment costs 2 s and a 90° turn costs 4 s.
		float needTime = 0;
		
		int count = array.Count;
		for (int i = 0; i < count; i++)
		{
			if (i == 0)
			{
				// 不理会
			}
			else if (i == 1)
			{
				Vector3 p0 = (Vector3)array[i - 1];
				Vector3 p1 = (Vector3)array[i];
				
				if (secPoint == Vector3.zero)
				{
					float arg = UsefulMath.angleAroundAxis(currentShipController.transform.forward, (p1 - p0).normalized, Vector3.up);
					arg = Mathf.Abs(arg);
					float turnTime = (arg / 180f) * rT;
					needTime += turnTime;
				}
				else
				{
					float arg = CalcArgF(secPoint, p0, p1);
					float turnTime = (arg / 180f) * rT;
					needTime += turnTime;
				}

				float moveTime = (Vector3.Distance(p0, p1) / v);
				needTime += moveTime;
			}
			else
			{
				Vector3 p0 = (Vector3)array[i - 2];
				Vector3 p1 = (Vector3)array[i - 1];
				Vector3 p2 = (Vector3)array[i];
				
				float arg = CalcArgF(p0, p1, p2);
				float turnTime = (arg / 180) * rT;
				needTime += turnTime;
				
				float moveTime = (Vector3.Distance(p1, p2) / v);
				needTime += moveTime;
			}
		}

		return needTime;
	}

	/// <summary>
	/// 判断是否需要开始计时
	/// 线到达指定时间后切断线点
	/// </summary>
	public bool CalcNeedTime(ArrayList array, Vector3 secPoint, float v, float rT, float keytime)
	{
		// Adds up time like the four-parameter overload, but stops where the keytime budget runs
		// out: it trims array in place and returns true, or returns false if the whole path fits.
		// The first segment (i == 1) is only added, never checked against the budget.
		float ntime = keytime;// 预计时间
		
		float needTime = 0;
		
		int count = array.Count;
		for (int i = 0; i < count; i++)
		{
			if (i == 0)
			{
				// 不理会
			}
			else if (i == 1)
			{
				Vector3 p0 = (Vector3)array[i - 1];
				Vector3 p1 = (Vector3)array[i];

				if (secPoint == Vector3.zero)
				{
					float arg = UsefulMath.angleAroundAxis(currentShipController.transform.forward, (p1 - p0).normalized, Vector3.up);
					arg = Mathf.Abs(arg);
					float turnTime = (arg / 180f) * rT;
					needTime += turnTime;
				}
				else
				{
					float arg = CalcArgF(secPoint, p0, p1);
					float turnTime = (arg / 180f) * rT;
					needTime += turnTime;
				}
				
				float moveTime = (Vector3.Distance(p0, p1) / v);
				needTime += moveTime;
			}
			else
			{
				Vector3 p0 = (Vector3)array[i - 2];
				Vector3 p1 = (Vector3)array[i - 1];
				Vector3 p2 = (Vector3)array[i];
				
				float arg = CalcArgF(p0, p1, p2);
				float turnTime = (arg / 180) * rT;

				// An exact match on the turn keeps p2 and removes only the points after it.
				if (needTime + turnTime == ntime)
				{
					needTime += turnTime;

					for (int j = 0; j < count - i - 1; j++)
					{
						array.RemoveAt(array.Count - 1);
					}

					return true;
				}
				else if (needTime + turnTime > ntime)
				{
					// With 0.2 s or less left before the turn, p2 and everything after it are
					// removed.
					if (ntime - needTime <= 0.2f)
					{
						for (int j = 0; j < count - i; j++)
						{
							array.RemoveAt(array.Count - 1);
						}
						
						return true;
					}
					
					// 角度计算 有距离要求   转动时间角度 + 靠点的时间
					// 转动时间转向
					float needArg = (((ntime - needTime) * 180) / rT);
					
					if (CalcArgFA(p0, p1, p2) < 0)
					{
						needArg = -needArg;
					}
					
					Vector3 _p1 = p1 + ((p1 - p0).normalized * 0.2f);
					
					// 正负
					Vector3 outPd1 = p1 + Quaternion.AngleAxis(needArg, Vector3.up) * (_p1 - p1);
					
					// Whenever the turn at p1 goes over budget, the points from p2 onward are
					// removed, so the line ends at the corner p1.
					for (int j = 0; j < count - i; j++)
					{
						array.RemoveAt(array.Count - 1);
					}

					float argD = CalcArgF(p0, p1, outPd1);
					float partTurnTime = (argD / 180f) * rT;
					needTime += partTurnTime;
	                
					return true;
				}
				
				needTime += turnTime;
				
				float moveTime = (Vector3.Distance(p1, p2) / v);
				
				// An exact match on the travel time keeps p2 and removes only the points after it.
				if (needTime + moveTime == ntime)
				{
					needTime += moveTime;
					
					for (int j = 0; j < count - i - 1; j++)
					{
						array.RemoveAt(array.Count - 1);
					}
					
					return true;
				}
				else if (needTime + moveTime > ntime)
				{
					// With 0.2 s or less left for the segment, p2 and everything after it are
					// removed, so the line ends at p1.
					if (ntime - needTime <= 0.2f)
					{
						for (int j = 0; j < count - i; j++)
						{
							array.RemoveAt(array.Count - 1);
						}
						
						return true;
					}
					
					// 时间转直线
					float needD = (ntime - needTime - 0.2f) * v; // 距离暂时写避免0.2f碰撞
					
					Vector3 outPd1 = p1 + needD * (p2 - p1).normalized;
					
					for (int j = 0; j < count - i; j++)
					{
						array.RemoveAt(array.Count - 1);
					}
					
					//都是估算值
					array.Add(outPd1);

					needTime += (Vector3.Distance(p1, outPd1) / v);

					return true;
				}
				else
				{
					needTime += moveTime;
				}
			}
		}

		return false;
	}

	void OnEnable()
	{
		// Subscribing here and unsubscribing in OnDisable stops a disabled component from getting
		// finger events; removing a fresh delegate works because C# delegates compare equal when
		// they wrap the same method on the same instance.
		FingerGestures.OnFingerDown += new FingerGestures.FingerDownEventHandler(OnFingerDown);    // 委托，给事件的Ondown赋值！
		FingerGestures.OnFingerUp += new FingerGestures.FingerUpEventHandler(OnFingerUp);          //委托，给事件的onUp赋值！
		FingerGestures.OnFingerDragMove += new FingerGestures.FingerDragMoveEventHandler(OnFingerDragMove);  //委托，给事件的onDargMove赋值
	}

	void OnDisable()
	{
		FingerGestures.OnFingerDown -= new FingerGestures.FingerDownEventHandler(OnFingerDown);
		FingerGestures.OnFingerUp -= new FingerGestures.FingerUpEventHandler(OnFingerUp);
		FingerGestures.OnFingerDragMove -= new FingerGestures.FingerDragMoveEventHandler(OnFingerDragMove);
	}

	/// <summary>
	/// 手指按下-用来点击判断划线逻辑
	/// </summary>
	void OnFingerDown(int fingerIndex, Vector2 fingerPos)
	{
		// A press is taken only if no other finger owns the drag, input is allowed, and the key
		// limit is not reached. It must also land within the pick radius of the handle's screen
		// position, which is 40 px at 130 dpi. A successful pick hides the handle while dragging.
		if (_fingerIndex >= 0 && _fingerIndex != fingerIndex)
		{
			return;
		}

		if (!_canMove) return;

		if (frameMgr.keyFrameCount() >= Game.getGame().getKeyNum())
		{
			//水滴不能超过三个
			//如果超过让河蟹回家
			linePoints.Clear();
			
			isOn = false;
			
			return;
		}
		
		Vector3 wp = finalPos();
		
		Vector2 flatScreenPos = new Vector2(wp.x, wp.y);
		
		if ((flatScreenPos - fingerPos).sqrMagnitude < PICK_RANGE_SQRD)
		{
			isOn = true;
			isMoveing = true;
			_fingerIndex = fingerIndex;

			_fingerTracking = true;

			EnabledControlPoint(false);
		}
	}

	/// <summary>
	/// 手指抬起
	/// </summary>
	void OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
	{
		// Ownership and tracking are released before the _canMove check, so turning input off
		// cannot leave a finger holding the drag.
		if (_fingerIndex >= 0 && _fingerIndex != fingerIndex)
		{
			return;
		}

		_fingerTracking = false;

		isMoveing = false;
		
		_fingerIndex = -1;
		
		if (!_canMove) return;

		ready = false;

		isOn = false;

		//屏障播出
		EnabledBarrierObj(false, Vector3.zero, Vector3.zero);

		// The handle is shown again only while more key frames may be added, and it then snaps to
		// the end of the unfinished line.
		if (frameMgr.keyFrameCount() < Game.getGame().getKeyNum())
		{
			EnabledControlPoint(true);
		}

		if (linePoints == null) return;

		// 控制点
		if (linePoints.Count > 0)
		{
			setControlPosition((Vector3)linePoints[linePoints.Count - 1]);
		}
	}
	
	/// <summary>
	/// 手指拖动
	/// </summary>
	void OnFingerDragMove(int fingerIndex, Vector2 fingerPos,Vector2 delta)
	{
		// When no line is being moved but the barrier is showing, only the barrier's free end
		// follows the finger; the rest runs only during a drag picked in OnFingerDown.
		if (_fingerIndex >= 0 && _fingerIndex != fingerIndex)
		{
			return;
		}

		if (!_canMove) return;

		if (!isMoveing && _isBarrier)
		{
			//屏障效果
			Vector3 planePoint = UsefulMath.ScreenPointToWorldPointOnPlane((Vector3)fingerPos, planeToDrawOn, opCam);
			EnabledBarrierObj(true, Vector3.zero, planePoint);
		}

		if (!isMoveing) return;

		Vector3 wp = finalPos();
		Vector2 flatScreenPos = new Vector2(wp.x, wp.y);
		
		// 如果没有太大位移的话 return;
		if ((flatScreenPos - fingerPos).sqrMagnitude < MIN_STEP_SQRD)
			return;

		//alpha效果
		EnabledControlPoint(false);
		
		Vector3 fingerWorldPos = (Vector3)fingerPos;
		Vector3 planePostion = UsefulMath.ScreenPointToWorldPointOnPlane(fingerWorldPos, planeToDrawOn, opCam);
		
		// 有障碍的情况想
		bool isOverBarrier = Game.getGame().VerifyMoveBarrier(planePostion);

		// A point on a barrier ends the drag at once and releases the finger without a finger-up,
		// anchoring the red feedback at the blocked position; otherwise the point goes to
		// VerifyKey.
		if (!isOverBarrier)
		{
			setControlPosition(planePostion);

			VerifyKey(planePostion);
		}
		else
		{
			isMoveing = false;

			_fingerIndex = -1;

			//屏障播出
			EnabledBarrierObj(true, planePostion, planePostion);
		}
	}

	/// <summary>
	/// eitor_isShow toggles the four offset lines in DrawOtherLine; eitor_isAllShow toggles the
	/// saved-line previews and starts true, so the first click on showAllline hides them and the
	/// second shows them.
	/// </summary>
	private bool eitor_isShow = true;
	private bool eitor_isAllShow = true;
	/// <summary>
	/// Start and end of the editor's straight test line from the p_begin and p_end fields;
	/// businessP is also where the ship and the spawn point are placed.
	/// </summary>
	private Vector3 businessP = new Vector3(34.0f, 0.0f, 322.0f);
	private Vector3 businessP2 = new Vector3(0.0f, 0.0f, 0.0f);
	private bool eitor_init = true;
	/// <summary>
	/// Centre and spacing for up to five merchant ships in EitorUpdateMerShip; eitor_offset also
	/// spaces the offset lines in DrawOtherLine.
	/// </summary>
	private Vector3 eitor_businessP = new Vector3(34.0f, 0.0f, 322.0f);
	private Vector3 eitor_offset = new Vector3(12.0f, 0.0f, 12.0f);
	/// <summary>
	/// UpdateSplineAllPos accepts a re-shaped spline only if it yields fewer key frames than this;
	/// loading a line sets it to that line's frame count.
	/// </summary>
	private int eitor_keyTotal = 20;
	/// <summary>
	/// eitor_curline is the id a save writes to; eitor_lineIndex is the id typed into the "line Id"
	/// field for loading.
	/// </summary>
	private int eitor_curline = 0;
	private int eitor_lineIndex = 0;
	private ArrayList eitor_warShipList;
	private ArrayList eitor_subShipList;
	private ArrayList eitor_merShipList;
	/// <summary>
	/// Preview renderers created by showAllLine, kept so that hiding can destroy them.
	/// </summary>
	private List<GameObject> allLineList;

	void Update()
	{
		if (Game.ISEDITOR)
		{
			if (!_IninFinsh) return;

			// On the first editor frame after setUpValues, the ship moves to businessP and the
			// editor lists are created; drawArray must exist before the GUI buttons use it.
			if (eitor_init == true)
			{
				initDrawLineTest();
				drawArray = new ArrayList();
				eitor_init = false;
				eitor_warShipList = new ArrayList();
				eitor_subShipList = new ArrayList();
				eitor_merShipList = new ArrayList();
			}

			// Dragging spline nodes rebuilds the frames while moving; the frame display is
			// refreshed only when the mouse is released.
			if (sPlineTool.SceneChanged())
			{
				sPlineTool.SetSceneChanged(false);
				UpdateSplineAllPos();
			}

			if (sPlineTool.SceneChangedMouseUp())
			{
				sPlineTool.SetSceneChangedMouseUp(false);
				//抬起时刷新关键帧数据
				DrawKeyTest();
			}
		}
	}

	/// <summary>
	/// 初始军船在视图中的位置
	/// </summary>
	private void initDrawLineTest()
	{
		// Moves the ship and the spawn point to businessP together, so new lines start where the
		// ship stands.
		currentShipController.transform.position = businessP;
		originalPosition = businessP;
	}

	void OnGUI()
	{
		if (Game.ISEDITOR)
		{
			if (!_IninFinsh) return;

			// Saving captures the current ship positions into infoEitorData and then calls
			// EitorData.Export.
			if (GUI.Button(new Rect(130, 100, 100, 40), "SaveShips"))
			{
				EitorSaveShips();
				
				EitorData.Export();
			}
			
			if (GUI.Button(new Rect(130, 150, 100, 40), "loadShips"))
			{
				EitorLoadShips();
			}
			
			if (GUI.Button(new Rect(20, 200, 100, 40), "AddWarship"))
			{
				EitorAddShip(0, Vector3.zero);
			}
			
			if (GUI.Button(new Rect(130, 200, 100, 40), "AddSubmarine"))
			{
				EitorAddShip(1, Vector3.zero);
			}
			
			if (GUI.Button(new Rect(20, 250, 100, 40), "AddMerchant"))
			{
				EitorAddShip(2, Vector3.zero);
			}
			
			if (GUI.Button(new Rect(130, 250, 100, 40), "showMer"))
			{
				EitorUpdateMerShip();
			}
			
			GUI.Label(new Rect(20, 300, 80, 30), "MerP:");
			GUI.Label(new Rect(20, 340, 80, 30), "MerOffset:");
			
			// Replaces everything with a straight line from businessP to businessP2, sampled at
			// Distance / 2 points (a 100-unit line gives 50), and splits it into timed frames with
			// ChangeDrawArray.
			if (GUI.Button(new Rect(860, 180, 130, 40), "Goto"))
			{
				linePoints.Clear();
				drawArray.Clear();
				
				initDrawLineTest();
				
				originalPosition.x = businessP.x;
				originalPosition.z = businessP.z;
				
				ArrayList points = new ArrayList();
				
				points.Add(businessP);
				points.Add(businessP2);
				
				sPlineTool.UpdataSpline(points);
				
				// The cast truncates toward zero, so a 7.9-unit line gives 7 and then 3 samples.
				int _tmp = (int)Vector3.Distance(businessP, businessP2);
				ArrayList aryTmp = sPlineTool.GetSplineAllPos(_tmp / 2);
				
				ChangeDrawArray(aryTmp);
				
				DrawKeyTest();
			}
			
			// Clears the unfinished line and all editor frames, then refreshes both the frame
			// display and the offset lines.
			if (GUI.Button(new Rect(860, 270, 70, 40), "AllCanel"))
			{
				CancelCurrentLine();
				drawArray.Clear();
				DrawKeyTest();
				DrawOtherLine();
			}
			
			if (GUI.Button(new Rect(950, 270, 80, 40), "show"))
			{
				eitor_isShow = !eitor_isShow;
				
				DrawOtherLine();
			}
			
			if (GUI.Button(new Rect(950, 320, 80, 30), "loadLine"))
			{
				EitorLoadLines(eitor_lineIndex);
				DrawKeyTest();
			}
			
			// Points the next save at id = number of saved lines; if a saved line already has that
			// id, SaveLine replaces it.
			if (GUI.Button(new Rect(860, 360, 80, 40), "AddNewline"))
			{
				if (Game.getGame().infoEitorData._eitorLines == null || Game.getGame().infoEitorData._eitorLines.Count <= 0)
				{
					eitor_curline = 0;
				}
				else
				{
					eitor_curline = Game.getGame().infoEitorData._eitorLines.Count;
				}
			}
			
			// Saving is skipped for fewer than two frames, but the line is still cleared,
			// exported, and the target id moved to the next free count.
			if (GUI.Button(new Rect(950, 360, 80, 40), "SaveLine"))
			{
				EitorSaveLines();
				
				CancelCurrentLine();
				drawArray.Clear();
				DrawKeyTest();
				
				EitorData.Export();
				
				if (Game.getGame().infoEitorData._eitorLines == null || Game.getGame().infoEitorData._eitorLines.Count <= 0)
				{
					eitor_curline = 0;
				}
				else
				{
					eitor_curline = Game.getGame().infoEitorData._eitorLines.Count;
				}
			}
			
			if (GUI.Button(new Rect(860, 410, 80, 40), "showAllline"))
			{
				eitor_isAllShow = !eitor_isAllShow;
				showAllLine(eitor_isAllShow);
			}
			
			if (GUI.Button(new Rect(950, 410, 80, 40), "DeleteLine"))
			{
				EitorDeleteLine(eitor_curline);
			}
			
			// Counts the key frame points frameMgr holds.
			GUI.Label(new Rect(500, 100, 200, 30), "keyNum: " + frameMgr.keyFramePoints.Count);
			GUI.Label(new Rect(500, 120, 200, 30), "curLineId: " + eitor_curline);
			
			// The fields are rebuilt from the stored values on every OnGUI call; an edit is kept
			// only by writing it back in the GUI.changed block below.
			string strEitor_warshipPx = eitor_businessP.x.ToString();
			string strEitor_warshipPz = eitor_businessP.z.ToString();
			
			// Each field accepts at most 6 characters.
			strEitor_warshipPx = GUI.TextField(new Rect(100, 300, 60, 30), strEitor_warshipPx, 6);
			strEitor_warshipPz = GUI.TextField(new Rect(170, 300, 60, 30), strEitor_warshipPz, 6);
			
			// 舰队编组的偏移量
			string strEitor_offsetx = eitor_offset.x.ToString();
			string strEitor_offsetz = eitor_offset.z.ToString();
			
			strEitor_offsetx = GUI.TextField(new Rect(100, 340, 60, 30), strEitor_offsetx, 6);
			strEitor_offsetz = GUI.TextField(new Rect(170, 340, 60, 30), strEitor_offsetz, 6);

			
			GUI.Label(new Rect(800, 100, 60, 30), "p_begin:");
			GUI.Label(new Rect(800, 140, 60, 30), "p_end:");
			
			string strPbeginx = businessP.x.ToString();
			string strPbeginz = businessP.z.ToString();
			string strPendx = businessP2.x.ToString();
			string strPendz = businessP2.z.ToString();
			
			strPbeginx = GUI.TextField(new Rect(860, 100, 60, 30), strPbeginx, 6);
			
			strPbeginz = GUI.TextField(new Rect(930, 100, 60, 30), strPbeginz, 6);
			
			strPendx = GUI.TextField(new Rect(860, 140, 60, 30), strPendx, 6);
			strPendz = GUI.TextField(new Rect(930, 140, 60, 30), strPendz, 6);
			
			GUI.Label(new Rect(800, 230, 60, 30), "keyTotal:");
			
			string strkeyTotal = eitor_keyTotal.ToString();
			strkeyTotal = GUI.TextField(new Rect(860, 230, 60, 30), strkeyTotal, 6);
			
			GUI.Label(new Rect(800, 320, 60, 30), "line Id:");
			string strLineId = eitor_lineIndex.ToString();
			strLineId = GUI.TextField(new Rect(860, 320, 60, 30), strLineId, 6);
			
			if (GUI.changed)
			{
				// 数字检验
				strPbeginx = System.Text.RegularExpressions.Regex.Replace(strPbeginx, "[^0-9]", string.Empty);
				strPbeginz = System.Text.RegularExpressions.Regex.Replace(strPbeginz, "[^0-9]", string.Empty);
				strPendx = System.Text.RegularExpressions.Regex.Replace(strPendx, "[^0-9]", string.Empty);
				strPendz = System.Text.RegularExpressions.Regex.Replace(strPendz, "[^0-9]", string.Empty);
				
				strEitor_offsetx = System.Text.RegularExpressions.Regex.Replace(strEitor_offsetx, "[^0-9]", string.Empty);
				strEitor_offsetz = System.Text.RegularExpressions.Regex.Replace(strEitor_offsetz, "[^0-9]", string.Empty);
				
				strEitor_warshipPx = System.Text.RegularExpressions.Regex.Replace(strEitor_warshipPx, "[^0-9]", string.Empty);
				strEitor_warshipPz = System.Text.RegularExpressions.Regex.Replace(strEitor_warshipPz, "[^0-9]", string.Empty);
				
				strkeyTotal = System.Text.RegularExpressions.Regex.Replace(strkeyTotal, "[^0-9]", string.Empty);
				
				strLineId = System.Text.RegularExpressions.Regex.Replace(strLineId, "[^0-9]", string.Empty);
				
				// A field emptied by the filtering leaves its stored value unchanged.
				if (strPbeginx != string.Empty)
				{
					businessP.x = float.Parse(strPbeginx);
				}
				
				if (strPbeginz != string.Empty)
				{
					businessP.z = float.Parse(strPbeginz);
				}
				
				if (strPendx != string.Empty)
				{
					businessP2.x = float.Parse(strPendx);
				}
				
				if (strPendz != string.Empty)
				{
					businessP2.z = float.Parse(strPendz);
				}
				
				if (strEitor_offsetx != string.Empty)
				{
					eitor_offset.x = float.Parse(strEitor_offsetx);
				}
				
				if (strEitor_offsetz != string.Empty)
				{
					eitor_offset.z = float.Parse(strEitor_offsetz);
				}
				
				if (strEitor_warshipPx != string.Empty)
				{
					eitor_businessP.x = float.Parse(strEitor_warshipPx);
				}
				
				if (strEitor_warshipPz != string.Empty)
				{
					eitor_businessP.z = float.Parse(strEitor_warshipPz);
				}
				
				if (strkeyTotal != string.Empty)
				{
					// Six digits at most, so int.Parse cannot overflow here.
					eitor_keyTotal = int.Parse(strkeyTotal);
				}
				
				if (strLineId != string.Empty)
				{
					eitor_lineIndex = int.Parse(strLineId);
				}
			}
		}
	}

	//刷新点 
	// 手动移动更新线点和关键帧数数据
	private void UpdateSplineAllPos()
	{
		//检查node的位置是否有变化
		//如果有立刻更新线
		if (drawArray != null && drawArray.Count > 2)
		{
			// 得到线点的集合数据
			ArrayList _keyPoints = sPlineTool.GetSplineAllPos(drawArray.Count * 5);

			// 计算关键帧数
			int key = caclkeyNum(_keyPoints);

			// Samples the moved spline at five points per existing frame and counts how many timed
			// frames those samples would make, without changing anything yet.
			Debug.Log("keynum===" + key);

			// If the moved spline would need eitor_keyTotal frames or more, drawArray keeps its
			// previous frames even though the nodes have moved.
			if (key < eitor_keyTotal)
			{
				// 设置线数据
				ChangeDrawArray(_keyPoints);
			}
		}
	}
	
	/// <summary>
	/// 计算关键帧数量
	/// </summary>
	/// <param name="ary">线条点</param>
	/// <returns></returns>
	public int caclkeyNum(ArrayList ary)
	{
		// 关键帧集合
		ArrayList keyFrames = new ArrayList();
		// 关键帧里的点集合
		ArrayList keyPos = new ArrayList();

		// Replays the ChangeDrawArray split without keeping anything. Each time CalcNeedTime cuts
		// the collected points, a frame is closed and collecting restarts from the cut end; input
		// points past the cut are dropped. A leftover of two or more points counts as one more
		// frame, so 3 closed frames plus 4 leftover points gives 4.
		Vector3 _last = Vector3.zero;
		Vector3 _secondLast = Vector3.zero;

		foreach (Vector3 v in ary)
		{
			keyPos.Add(v);
			
			//如果时间大于等于关键帧预测时间的话则切开线的时间
			bool isOverTime = CalcNeedTime(keyPos, _secondLast, eitor_shipmove, eitor_shiptime, Game.getGame().info5104._keyTime);

			if (isOverTime)
			{
				// 关键帧数据
				FrameInf frameInf = new FrameInf(true, enumKeyType.KeyType_Move, (Vector3)keyPos[0]);
				
				frameInf.skillID = Game.getGame().getSkillInfoType(0)._skillId;
				
				sProt5110SkillItem info = Game.getGame().getSkillInfo(frameInf.skillID);
				
				if (info == null)
				{
					// Without skill info the frame is not closed, so keyPos keeps growing and the
					// points stay in the current count.
					continue; // 一般不会出现
				}
				
				frameInf.keyType = (enumKeyType)info._skillWay;
				frameInf.addition["shipState"] = currentShipController.getState();

				for (int i = 0; i < keyPos.Count; i++)
				{
					Vector3 _point = (Vector3)keyPos[i];
					
					frameInf.AddPoint(_point);
				}
				
				// 记录最后一个关键帧的数据
				_last = (Vector3)keyPos[keyPos.Count - 1];

				if (keyPos.Count > 1)
				{
					_secondLast = (Vector3)keyPos[keyPos.Count - 2];
				}

				//清空数据
				keyPos.Clear();
				
				//保存关键帧
				keyFrames.Add(frameInf);

				// 添加最后一个点
				keyPos.Add(_last);
			}
		}
		
		// 收尾工作，剩余的点也算一个关键帧
		if (keyPos.Count >= 2)
		{
			return keyFrames.Count + 1;
		}

		return keyFrames.Count;
	}
	
	// 设置划线的数组  ary分离得到的向量点
	public void ChangeDrawArray(ArrayList ary)
	{
		// Same split as caclkeyNum, but closed frames go into drawArray, and a leftover of two or
		// more points becomes the unfinished line. With a shorter leftover, linePoints keeps its
		// previous contents.
		drawArray.Clear();
		// 关键帧里的点集合
		ArrayList keyPos = new ArrayList();

		// With a zero heading, the first frame's first turn is measured from the ship's forward
		// direction.
		lastSecposition = Vector3.zero;

		foreach (Vector3 v in ary)
		{
			keyPos.Add(v);
			
			//如果时间大于等于关键帧预测时间的话则切开线的时间
			bool isOverTime = CalcNeedTime(keyPos, lastSecposition, eitor_shipmove, eitor_shiptime, Game.getGame().info5104._keyTime);

			if (isOverTime)
			{
				// 关键帧数据
				FrameInf frameInf = new FrameInf(true, enumKeyType.KeyType_Move, (Vector3)keyPos[0]);

				frameInf.skillID = Game.getGame().getSkillInfoType(0)._skillId;

				sProt5110SkillItem info = Game.getGame().getSkillInfo(frameInf.skillID);

				frameInf.keyType = (enumKeyType)info._skillWay;
				frameInf.addition["shipState"] = currentShipController.getState();

				for (int i = 0; i < keyPos.Count; i++)
				{
					Vector3 _point = (Vector3)keyPos[i];
					
					frameInf.AddPoint(_point);
				}

				//draw框的位置移动
				lastPosition = (Vector3)keyPos[keyPos.Count - 1];
				
				if (keyPos.Count > 1)
				{
					lastSecposition = (Vector3)keyPos[keyPos.Count - 2];
				}
				
					
				//清空数据
				keyPos.Clear();
				
				//保存关键帧
				drawArray.Add(frameInf);

				//添加最后一个点
				keyPos.Add(lastPosition);
			}
		}

		//收尾工作，剩余的点作为当前线条
		if (keyPos.Count >= 2)
		{
			//将最后的关键帧和 点线划分到其他集合
			linePoints.Clear();

			foreach (Vector3 v in keyPos)
			{
				linePoints.Add(v);
			}

			lastPosition = (Vector3)keyPos[keyPos.Count - 1];
			lastSecposition = (Vector3)keyPos[keyPos.Count - 2];

			//清空数据
			keyPos.Clear();
		}

		// 修改移动模块位置
		// 这是所有点的最后一个位置
		setControlPosition(lastPosition);
	}

	/// <summary>
	/// 编辑器绘制线条逻辑
	/// </summary>
	public void DrawLineReady_Eitor(bool isReady)
	{
		// Polls the mouse, so it must be called every frame to see the press and release frames. A
		// press within 1 world unit of the handle on the plane starts a line. While the button is
		// held, points go to VerifyKeyTest once the mouse is 1 unit from the last sent point;
		// after that first step, every held frame sends a point. Release snaps the handle to the
		// line end.
		if (Input.GetMouseButtonDown(0))
		{
			Vector3 contlPos = controlPoint.transform.position;

			Vector3 mousePostion = Input.mousePosition;
			
			Vector3 planePostion = UsefulMath.ScreenPointToWorldPointOnPlane(mousePostion, planeToDrawOn, opCam);
			float disTmp = Vector3.Distance(contlPos, planePostion);
			
			// 点到什么位置
			if (disTmp <= 1f)
			{
				isOn = true;
				
				movePoint = contlPos;
				
				// The press itself sends the handle's position, which seeds the line if it is
				// empty.
				VerifyKeyTest(contlPos);
			}
		}
		
		if (Input.GetMouseButtonUp(0))
		{
			// draw框的位置移动
			if (linePoints != null && linePoints.Count > 0)
			{
				Vector3 lastP = (Vector3)linePoints[linePoints.Count - 1];
				
				setControlPosition(lastP);
			}
			
			isOn = false;
			
			isMoveing = false;
		}

		if (Input.GetMouseButton(0))
		{
			Vector3 mousePostion = Input.mousePosition;
			
			Vector3 planePostion = UsefulMath.ScreenPointToWorldPointOnPlane(mousePostion, planeToDrawOn, opCam);
			
			if (isOn)
			{
				//判定不能点到工程城市，点到设置不可点击
				bool isOverBarrier = Game.getGame().VerifyMoveBarrier(planePostion);
				
				if (!isOverBarrier)
				{
					setControlPosition(planePostion);
					
					if (Vector3.Distance(movePoint, planePostion) >= 1f || isMoveing)
					{
						isMoveing = true;
						movePoint = planePostion;
						
						VerifyKeyTest(planePostion);
					}
				}
			}
		}
	}

	/// <summary>
	/// 编辑器整理点
	/// </summary>
	public void VerifyKeyTest(Vector3 dropPos)
	{
		// Editor version of VerifyKey with no key limit. It uses a 1-unit step, resamples to about
		// 0.5-unit spacing with splitPoint(5), uses the editor timing values, and builds the frame
		// inline into drawArray. The display is redrawn after every added point.
		if (drawArray == null)
		{
			drawArray = new ArrayList();
		}

		// 如果数据线数据为空的话
		if (linePoints.Count == 0)
		{
			if (drawArray.Count == 0)
			{
				linePoints.Add(originalPosition);
				lastSecposition = Vector3.zero;
				lastPosition = originalPosition;
			}
			else
			{
				FrameInf frameInfs = (FrameInf)drawArray[drawArray.Count - 1];

				if (frameInfs != null)
				{
					if (frameInfs.frames.Count > 0)
					{
						lastPosition = (Vector3)frameInfs.frames[frameInfs.frames.Count - 1];
					}
					
					if (frameInfs.frames.Count > 1)
					{
						lastSecposition = (Vector3)frameInfs.frames[frameInfs.frames.Count - 2];
					}
					
					linePoints.Add(lastPosition);
				}
			}
		}
		
		//设置控制点的位置
		setControlPosition(dropPos);
		
		//如果距离大于最小值的话
		if (Vector3.Distance(lastPosition, dropPos) >= 1f)
		{
			//线集合添加新的点
			linePoints.Add(dropPos);
			
			ArrayList aryTmp2 = splitPoint(5, linePoints);

			bool isOverTime = CalcNeedTime(aryTmp2, lastSecposition, eitor_shipmove, eitor_shiptime, Game.getGame().info5104._keyTime);

			linePoints = aryTmp2;
			
			// 当时间超过预计时间后专关键帧的数据
			if (isOverTime)
			{
				// aryTmp2 has already been trimmed by CalcNeedTime, so the frame ends where the
				// key time ran out.
				FrameInf frameInf = new FrameInf(true, enumKeyType.KeyType_Move, (Vector3)aryTmp2[0]);
				
				frameInf.skillID = skillID;
				
				sProt5110SkillItem info = Game.getGame().getSkillInfo(frameInf.skillID);
				
				if (info == null)
				{
					return; // 一般不会出现
				}
				
				frameInf.keyType = (enumKeyType)info._skillWay;
				frameInf.addition["shipState"] = currentShipController.getState();

				for (int i = 0; i < aryTmp2.Count; i++)
				{
					Vector3 _point = (Vector3)aryTmp2[i];
					frameInf.AddPoint(_point);
				}
				
				// linePoints is the same list as aryTmp2 here, so these are the trimmed end
				// points.
				lastPosition = (Vector3)linePoints[linePoints.Count - 1];
				
				if (linePoints.Count > 1)
				{
					lastSecposition = (Vector3)linePoints[linePoints.Count - 2];
				}
				
				// draw框的位置移动
				setControlPosition(lastPosition);
				
				//clear线数据
				linePoints.Clear();
				
				// 保存一个关键帧
				drawArray.Add(frameInf);
				linePoints.Add(lastPosition);
			}
			
			DrawKeyTest();
		}
	}

	/// <summary>
	/// 打印集合
	/// </summary>
	public void printDrawArray()
	{
	}
	
	/// <summary>
	/// 绘制除自己的线条
	/// </summary>
	public void DrawOtherLine()
	{
		// Draws four cyan lines through the key frame start positions, shifted by ±eitor_offset
		// and ±xOffset, where xOffset mirrors z. With offset (12,0,12) and a frame at (34,0,322),
		// the four vertices are (46,0,334), (22,0,310), (46,0,310) and (22,0,334).
		float lineWidth = 0.5f;
		Vector3 xOffset = new Vector3(eitor_offset.x, eitor_offset.y, -eitor_offset.z);

		// With nothing drawn, the lines are emptied rather than destroyed, so later calls can
		// reuse them.
		if (linePoints.Count <= 0 && drawArray.Count <= 0)
		{
			//销毁
			if (roadLine)		roadLine.SetVertexCount(0);
			if (roadLine1)		roadLine1.SetVertexCount(0);
			if (roadLine2)		roadLine2.SetVertexCount(0);
			if (roadLine3)		roadLine3.SetVertexCount(0);
			
			return;
		}
		
		if (roadLine == null)
		{
			GameObject line = (GameObject)Instantiate(linePrefab);
			line.renderer.material.color = Color.cyan;
			roadLine = line.GetComponent<LineRenderer>();
			roadLine.SetWidth(lineWidth, lineWidth);
		}
		
		if (roadLine1 == null)
		{
			GameObject line = (GameObject)Instantiate(linePrefab);
			line.renderer.material.color = Color.cyan;
			roadLine1 = line.GetComponent<LineRenderer>();
			roadLine1.SetWidth(lineWidth, lineWidth);
		}

		if (roadLine2 == null)
		{
			GameObject line = (GameObject)Instantiate(linePrefab);
			line.renderer.material.color = Color.cyan;
			roadLine2 = line.GetComponent<LineRenderer>();
			roadLine2.SetWidth(lineWidth, lineWidth);
		}

		if (roadLine3 == null)
		{
			GameObject line = (GameObject)Instantiate(linePrefab);
			line.renderer.material.color = Color.cyan;
			roadLine3 = line.GetComponent<LineRenderer>();
			roadLine3.SetWidth(lineWidth, lineWidth);
		}

		if (!eitor_isShow)
		{
			roadLine.SetVertexCount(0);
			roadLine1.SetVertexCount(0);
			roadLine2.SetVertexCount(0);
			roadLine3.SetVertexCount(0);

			return;
		}

		
		// An unfinished line adds one more vertex, its last point, after the frame starts.
		if (linePoints.Count > 0)
		{
			// 画线点
			roadLine.SetVertexCount(drawArray.Count + 1);
			roadLine1.SetVertexCount(drawArray.Count + 1);
			roadLine2.SetVertexCount(drawArray.Count + 1);
			roadLine3.SetVertexCount(drawArray.Count + 1);

			for (int i = 0; i < drawArray.Count; i++)
			{
				FrameInf frameInf = (FrameInf)drawArray[i];

				roadLine.SetPosition(i, frameInf.framePos + eitor_offset);
				
				roadLine1.SetPosition(i, frameInf.framePos - eitor_offset);

				roadLine2.SetPosition(i, frameInf.framePos + xOffset);

				roadLine3.SetPosition(i, frameInf.framePos - xOffset);
			}

			roadLine.SetPosition(drawArray.Count, (Vector3)linePoints[linePoints.Count - 1] + eitor_offset);
			roadLine1.SetPosition(drawArray.Count, (Vector3)linePoints[linePoints.Count - 1] - eitor_offset);
			roadLine2.SetPosition(drawArray.Count, (Vector3)linePoints[linePoints.Count - 1] + xOffset);
			roadLine3.SetPosition(drawArray.Count, (Vector3)linePoints[linePoints.Count - 1] - xOffset);
		}
		else
		{
			roadLine.SetVertexCount(drawArray.Count);
			roadLine1.SetVertexCount(drawArray.Count);
			roadLine2.SetVertexCount(drawArray.Count);
			roadLine3.SetVertexCount(drawArray.Count);

			for (int i = 0; i < drawArray.Count; i++)
			{
				FrameInf frameInf = (FrameInf)drawArray[i];
				
				roadLine.SetPosition(i, frameInf.framePos + eitor_offset);

				roadLine1.SetPosition(i, frameInf.framePos - eitor_offset);

				roadLine2.SetPosition(i, frameInf.framePos - xOffset);

				roadLine3.SetPosition(i, frameInf.framePos + xOffset);
			}
		}
		
	}

	/// <summary>
	/// 绘制关键点
	/// </summary>
	public void DrawKeyTest()  // 重新绘关键点
	{
		// Rebuilds frameMgr's key frame list and markers from drawArray on every call, so
		// drawArray is the editor's only source of truth.
		frameMgr.getKeyframes().Clear();
		
		frameMgr.PopAllKeyFrame();
		
		// 计算路线
		ArrayList arrList = new ArrayList();
		
		for (int i = 0; i < drawArray.Count; i++)
		{
			FrameInf fi = (FrameInf)drawArray[i];
			
			for (int j = 0; j < fi.frames.Count; j++)
			{
				Vector3 v = (Vector3)fi.frames[j];
			}

			// Only every 4th frame start goes into the spline, plus the last frame's end when its
			// index is not a multiple of 4. With 6 frames, the starts of frames 0 and 4 and the
			// end of frame 5 are used; with 5 frames, only the starts of 0 and 4.
			if (i % 4 == 0)
			{
				arrList.Add(fi.framePos);
			}
			
			if (i == drawArray.Count - 1 && i % 4 != 0)
			{
				arrList.Add(fi.frames[fi.frames.Count - 1]);
			}
			
			frameMgr.PushKeyFrame(fi.framePos);

			// 关键帧需要的参数 移动
			frameMgr.getKeyframes().Add(fi);
		}

				
		if (linePoints.Count > 0)
		{
			arrList.Add((Vector3)linePoints[linePoints.Count - 1]);
		}

		if (arrList.Count > 0)
		{
			sPlineTool.UpdataSpline(arrList);
		}
		else
		{
			sPlineTool.ClearSpline();
		}
		
		// 绘制关键帧
		frameMgr.DrawKeyFrame();
		
		// The unfinished line's start is pushed as a marker after DrawKeyFrame has run on the
		// stored frames.
		if (linePoints.Count > 0)
		{
			frameMgr.PushKeyFrame((Vector3)linePoints[0]);
		}
		
		// 绘制控制点
		DrawControlPointTest();
		
		DrawOtherLine();
	}
	
	/// <summary>
	/// 绘制控制点
	/// </summary>
	public void DrawControlPointTest()
	{
		// Finds the newest frame whose key type is Move, puts the handle at its last point and
		// takes the heading from its last two points. Without such a frame, the handle returns to
		// the spawn point and the heading is cleared.
		bool isShow = false;

		// 在最后是操作阶段的关键帧上绘制控制点
		ArrayList list = drawArray;
		for (int i = list.Count - 1; i >= 0; i--)
		{
			FrameInf frameInfs = (FrameInf)list[i];
			
			if (frameInfs.keyType == enumKeyType.KeyType_Move)
			{
				isShow = true;
				
				if (frameInfs.frames.Count > 0)
				{
					setControlPosition((Vector3)frameInfs.frames[frameInfs.frames.Count - 1]);
					
					lastPosition = (Vector3)frameInfs.frames[frameInfs.frames.Count - 1];
				}
				
				if (frameInfs.frames.Count > 1)
				{
					lastSecposition = (Vector3)frameInfs.frames[frameInfs.frames.Count - 2];
				}

				break;
			}
		}
		
		if (!isShow)
		{
			setControlPosition(originalPosition);
			
			lastPosition = Vector3.zero;
			lastSecposition = Vector3.zero;
		}
	}
	
	/// <summary>
	/// 导出舰队数据
	/// </summary>
	private void EitorExportShips()
	{

	}

	/// <summary>
	/// 添加舰船
	/// </summary>
	/// <param name="shiptype">舰船类型</param>
	/// <param name="pos"></param>
	private void EitorAddShip(int shiptype, Vector3 pos)
	{
		// Type 0 is capped at 4 ships, type 1 at 4 and type 2 at 5; other types add nothing. A
		// zero pos puts a ship 3 units along x and z from the last ship of its type, or at the
		// origin if it is the first.
		GameObject go = null;
		
		if (shiptype == 0)
		{
			if (eitor_warShipList.Count >= 4)
			{
				return;
			}
			
			go = (GameObject)Resources.Load("Ships/WarShip/WarshipEitor");
			
			Vector3 position = pos;
			
			// 没有指定位置时放在上一艘船的旁边
			if (pos == Vector3.zero && eitor_warShipList.Count > 0)
			{
				GameObject b = (GameObject)eitor_warShipList[eitor_warShipList.Count - 1];
				position = b.transform.position + new Vector3(3f, 0f, 3f);
			}

			GameObject ship = (GameObject)Instantiate(go, position, Quaternion.identity);
			
			eitor_warShipList.Add(ship);
		}
		else if (shiptype == 1)
		{
			if (eitor_subShipList.Count >= 4)
			{
				return;
			}
			
			go = (GameObject)Resources.Load("Ships/Submarine/SubmarineEitor");
			
			Vector3 position = pos;
			
			if (pos == Vector3.zero && eitor_subShipList.Count > 0)
			{
				GameObject b = (GameObject)eitor_subShipList[eitor_subShipList.Count - 1];
				position = b.transform.position + new Vector3(3f, 0f, 3f);
			}

			GameObject ship = (GameObject)Instantiate(go, position, Quaternion.identity);
			
			eitor_subShipList.Add(ship);
		}
		else if (shiptype == 2)
		{
			if (eitor_merShipList.Count >= 5)
			{
				return;
			}
			
			go = (GameObject)Resources.Load("Ships/Merchantman/MerchantmanEitor");
			
			Vector3 position = pos;
			
			if (pos == Vector3.zero && eitor_merShipList.Count > 0)
			{
				GameObject b = (GameObject)eitor_merShipList[eitor_merShipList.Count - 1];
				position = b.transform.position + new Vector3(3f, 0f, 3f);
			}

			GameObject ship = (GameObject)Instantiate(go, position, Quaternion.identity);
			
			eitor_merShipList.Add(ship);
		}
	}
	
	/// <summary>
	/// 更新卡车位置
	/// </summary>
	private void EitorUpdateMerShip()
	{
		// Arranges up to five merchant ships around eitor_businessP: the centre, ±eitor_offset,
		// and ±xOffset (z mirrored). Any ship past index 4 keeps its position.
		int index = 0;

		Vector3 xOffset = new Vector3(eitor_offset.x, eitor_offset.y, -eitor_offset.z);

		if (eitor_merShipList == null)
		{
			return;
		}

		foreach (GameObject go in eitor_merShipList)
		{
			if (index == 0)
			{
				go.transform.position = eitor_businessP;
			}
			else if (index == 1)
			{
				go.transform.position = eitor_businessP + eitor_offset;
			}
			else if (index == 2)
			{
				go.transform.position = eitor_businessP - eitor_offset;
			}
			else if (index == 3)
			{
				go.transform.position = eitor_businessP + xOffset;
			}
			else if (index == 4)
			{
				go.transform.position = eitor_businessP - xOffset;
			}

			index++;
		}
	}
	
	/// <summary>
	/// 读取军船
	/// </summary>
	private void EitorLoadShips()
	{
		// Removes every placed ship and recreates the saved ones through EitorAddShip, so the
		// per-type caps also apply when loading.
		if (Game.getGame().infoEitorData._eitorShips == null)
		{
			return;
		}

		while (eitor_warShipList.Count > 0)
		{
			GameObject go = (GameObject)eitor_warShipList[0];
			eitor_warShipList.Remove(go);

			if (go != null)
			{
				Destroy(go);
			}
		}

		while (eitor_subShipList.Count > 0)
		{
			GameObject go = (GameObject)eitor_subShipList[0];
			eitor_subShipList.Remove(go);

			if (go != null)
			{
				Destroy(go);
			}
		}

		while (eitor_merShipList.Count > 0)
		{
			GameObject go = (GameObject)eitor_merShipList[0];
			eitor_merShipList.Remove(go);

			if (go != null)
			{
				Destroy(go);
			}
		}

		// fleets
		foreach (sProtEitorShip fleet in Game.getGame().infoEitorData._eitorShips)
		{
			// 舰队里的舰船遍历
			foreach (Vector2 ship in fleet._ShipPs)
			{
				// A saved Vector2's y holds world z; ships are placed at height 0.
				Vector3 shipPoint = new Vector3(ship.x, 0, ship.y);
				EitorAddShip(fleet._shipType, shipPoint);
			}
		}

	}

	/// <summary>
	/// 导出军船
	/// </summary>
	private void EitorSaveShips()
	{
		// 成员了
		List<sProtEitorShip> ships = new List<sProtEitorShip>(3);
		
		// Writes three groups with types 0, 1 and 2 and stores each ship's x and z; entries that
		// are already destroyed are skipped.
		sProtEitorShip ss = new sProtEitorShip();
		ss._shipType = 0;
		ss._ShipPs = new List<Vector2>(eitor_warShipList.Count);
		
		foreach (GameObject g in eitor_warShipList)
		{
			if (g != null)
			{
				Vector2 pp = new Vector2(g.transform.position.x, g.transform.position.z);
				ss._ShipPs.Add(pp);
			}
		}

		ships.Add(ss);

		sProtEitorShip sss = new sProtEitorShip();
		sss._shipType = 1;
		sss._ShipPs = new List<Vector2>(eitor_subShipList.Count);
		foreach (GameObject g in eitor_subShipList)
		{
			if (g != null)
			{
				Vector2 spp = new Vector2(g.transform.position.x, g.transform.position.z);
				sss._ShipPs.Add(spp);
			}
		}
		
		ships.Add(sss);


		sProtEitorShip ssss = new sProtEitorShip();
		ssss._shipType = 2;
		ssss._ShipPs = new List<Vector2>(eitor_merShipList.Count);
		foreach (GameObject g in eitor_merShipList)
		{
			if (g != null)
			{
				Vector2 spp = new Vector2(g.transform.position.x, g.transform.position.z);
				ssss._ShipPs.Add(spp);
			}
		}

		ships.Add(ssss);
		
		Game.getGame().infoEitorData._eitorShips = ships;
	}
	
	private void EitorDeleteLine(int lineId)
	{
		// Removes the line with this id, then loads the line that moved into its index. If the
		// removed line was last, or no id matched, it loads id 0 instead. With ids [0,1,2],
		// deleting 1 loads 2 and deleting 2 loads 0.
		int index = 0;

		if (Game.getGame().infoEitorData._eitorLines == null)
		{
			return;
		}

		foreach (sProtEitorLine ssl in Game.getGame().infoEitorData._eitorLines)
		{
			if (ssl._id == lineId)
			{
				// The break right after Remove ends the foreach before the changed list is
				// enumerated again.
				Game.getGame().infoEitorData._eitorLines.Remove(ssl);
				break;
			}
			
			index++;
		}

		if (index < Game.getGame().infoEitorData._eitorLines.Count)
		{
			sProtEitorLine newLine = Game.getGame().infoEitorData._eitorLines[index];

			eitor_lineIndex = newLine._id;

			Debug.Log("delete line id = " + eitor_lineIndex);

			EitorLoadLines(eitor_lineIndex);
		}
		else if (index >= Game.getGame().infoEitorData._eitorLines.Count && Game.getGame().infoEitorData._eitorLines.Count > 0)
		{
			eitor_lineIndex = 0;

			Debug.Log("delete line id = " + eitor_lineIndex);

			EitorLoadLines(eitor_lineIndex);
		}
	}

	/// <summary>
	/// 从本地数据里读取到需要的数据
	/// </summary>
	private void EitorLoadLines(int lineId)
	{
		// Finds the saved line by id, clears the current work, and rebuilds drawArray from its
		// items; an item whose skill info is missing is skipped. If no line matches, the typed id
		// is reset to eitor_curline.
		bool isLoad = false;
		
		foreach (sProtEitorLine ssl in Game.getGame().infoEitorData._eitorLines)
		{
			if (ssl._id == lineId)
			{
				eitor_curline = lineId;
				
				CancelCurrentLine();
				drawArray.Clear();
				DrawKeyTest();
				DrawOtherLine();
				isLoad = true;
				foreach (sProtEitorLineItem item in ssl._KeyframeList)
				{
					FrameInf frameInf = new FrameInf(true, enumKeyType.KeyType_Move, new Vector3(item._pointX, 0, item._pointY));
					frameInf.skillID = item._skillId;
					sProt5110SkillItem info = Game.getGame().getSkillInfo(frameInf.skillID);

					if (info == null)
					{
						continue;
					}

					frameInf.keyType = (enumKeyType)info._skillWay;
					frameInf.addition["shipState"] = currentShipController.getState();

					foreach (Vector2 ps in item._Points)
					{
						frameInf.AddPoint(new Vector3(ps.x, 0, ps.y));
					}

					// 得到的指值
					drawArray.Add(frameInf); //drawArray 保存起点位置 
				}
				
				break;
			}
		}
		
		if (isLoad)
		{
			//keyTotal 根据关键帧数据来设置
			
			eitor_keyTotal = drawArray.Count;

			// 获得开始点的位置信息
			if (drawArray.Count > 0)
			{
				FrameInf _first = (FrameInf)drawArray[0];

				if (_first.frames.Count > 0)
				{
					Vector3 vv = (Vector3)_first.frames[0];

					// The begin and end fields take the truncated coordinates, so 34.7 shows as
					// 34.
					businessP = new Vector3((int)vv.x, (int)vv.y, (int)vv.z);
				}

				FrameInf _last = (FrameInf)drawArray[drawArray.Count - 1];

				if (_last.frames.Count > 0)
				{
					Vector3 vv2 = (Vector3)_last.frames[_last.frames.Count - 1];

					businessP2 = new Vector3((int)vv2.x, (int)vv2.y, (int)vv2.z);
				}
			}
		}
		else
		{
			// 非常有可能会load一个新的线数据，这个时候需要修改LineId
			eitor_lineIndex = eitor_curline;
		}
	}
	
	/// <summary>
	/// 从最头开始保存，一直保存道最后一个点，这样是不是每个点都要从本地读取信息，进行拼接，然后保存呢？其实关键帧只是向量点，因为用不到速度等属性
	/// </summary>
	private void EitorSaveLines()
	{
		// 如果线段小于一小段的话，就不能保存了

		if (drawArray.Count < 2)
		{
			// Each frame becomes one item with its skill, start x and z, all points, and a
			// direction from the third-last to the last point when it has more than three points.
			// An unfinished line of more than two points is saved as an extra item with the type-0
			// skill. The result replaces the saved line with the same id or is appended.
			return;
		}

		sProtEitorLine ssl = new sProtEitorLine();
		ssl._id = eitor_curline;
		ssl._Keynum = drawArray.Count;
		ssl._KeyframeList = new List<sProtEitorLineItem>(ssl._Keynum);

		for (int i = 0; i < ssl._Keynum; i++)
		{
			FrameInf fi = (FrameInf)drawArray[i];
			sProtEitorLineItem li = new sProtEitorLineItem();
			li._skillId = fi.skillID;
			li._pointX = fi.framePos.x;
			li._pointY = fi.framePos.z;
			li._pointNum = fi.frames.Count;
			li._Points = new List<Vector2>(li._pointNum);

			// 遍历关键帧操作
			for (int j = 0; j < fi.frames.Count; j++)
			{
				Vector3 v = (Vector3)fi.frames[j];
				li._Points.Add(new Vector2(v.x, v.z));
			}

			// For points ending (10,0,0), (11,0,0), (12,0,1), the stored direction is (2, 1): x
			// difference and z difference.
			if (fi.frames.Count > 3) //倒数第一个点与倒数第三个点的向量可以表示关键帧的方向，当每个关键帧有大于3个点时
			{
				Vector3 v0 = (Vector3)fi.frames[fi.frames.Count - 1];
				Vector3 v2 = (Vector3)fi.frames[fi.frames.Count - 3];

				Vector3 xiangliang = v0 - v2;
				li._directionX = xiangliang.x;
				li._directionY = xiangliang.z;
			}

			ssl._KeyframeList.Add(li);
		}

		// 控制点 最后一个点
		if (linePoints.Count > 2)
		{
			sProtEitorLineItem li = new sProtEitorLineItem();
			li._skillId = Game.getGame().getSkillInfoType(0)._skillId;

			Vector3 ft = (Vector3)linePoints[0];
			li._pointX = ft.x;
			li._pointY = ft.z;
			li._pointNum = linePoints.Count;
			li._Points = new List<Vector2>(li._pointNum);

			for (int j = 0; j < li._pointNum; j++)
			{
				Vector3 v = (Vector3)linePoints[j];
				li._Points.Add(new Vector2(v.x, v.z));
			}
			
			if (linePoints.Count > 3)
			{
				Vector3 v0 = (Vector3)linePoints[linePoints.Count - 1];
				Vector3 v2 = (Vector3)linePoints[linePoints.Count - 3];
				
				Vector3 xiangliang = v0 - v2;
				li._directionX = xiangliang.x;
				li._directionY = xiangliang.z;
			}

			ssl._KeyframeList.Add(li);
		}
		
		// Stays false when no saved line shares the id, so the new line is appended instead of
		// replacing one at index.
		bool isExecuteNumber = false; // 是否已在list中

		int index = 0;
		
		if (Game.getGame().infoEitorData._eitorLines == null)
		{
			Game.getGame().infoEitorData._eitorLines = new List<sProtEitorLine>();
		}

		//找替换id
		foreach (sProtEitorLine kk in Game.getGame().infoEitorData._eitorLines)
		{
			//替换相同的
			if (ssl._id == kk._id)
			{
				isExecuteNumber = true;
				break;
			}

			index++;
		}
		
		//没发现列表中有相同的id，执行添加命令，否则执行修改命令
		if (isExecuteNumber == false)
		{
			Debug.Log("add new line data ");
			Game.getGame().infoEitorData._eitorLines.Add(ssl);  // 添加一个新的存储数据
		}
		else
		{
			Game.getGame().infoEitorData._eitorLines[index] = ssl;  // 修改之前的数据存储

			Debug.Log("make line data ");
		}
	}
	
	/// <summary>
	/// 显示所有线条
	/// </summary>
	/// <param name="show"></param>
	private void showAllLine(bool show)
	{
		// 实例化集合
		if (allLineList == null)
		{
			// Hiding destroys every preview; showing creates one magenta line per saved line
			// through its items' start points, named by the line id.
			allLineList = new List<GameObject>();
		}

		// 如果为隐藏 则销毁
		if (!show)
		{
			while (0 < allLineList.Count)
			{
				GameObject line = allLineList[0];

				allLineList.Remove(line);

				if (line != null)
				{
					Destroy(line);
				}
			}

			return;
		}

		float _width = 0.5f;

		foreach (sProtEitorLine kkk in Game.getGame().infoEitorData._eitorLines)
		{
			GameObject line = (GameObject)Instantiate(linePrefab);
			line.renderer.material.color = Color.magenta;
			line.name = kkk._id.ToString();
			
			LineRenderer _road = line.GetComponent<LineRenderer>();
			_road.SetWidth(_width, _width);

			_road.SetVertexCount(kkk._KeyframeList.Count);

			int index = 0;
			foreach (sProtEitorLineItem e in kkk._KeyframeList)
			{
				Vector3 posFinal = new Vector3(e._pointX, 0, e._pointY);
				_road.SetPosition(index, posFinal);

				index++;
			}

			allLineList.Add(line);
		}
	}
}
