/*
 * Drives a ship along a list of 2D waypoints one leg at a time, turning and moving together.
 * readyForMoving copies the route, puts the ship on the first point and starts the first leg. Each
 * leg gets one duration, its travel time plus a turn time, and MoveBegin and RotatBegin both
 * spread their work evenly over it. Update measures real elapsed seconds and steps the turn and
 * then the move. When a leg's time is used up, MoveEnd calls toNext, which starts the next leg or
 * ends the route in finish. A feature camera may follow the ship and is handed back two seconds
 * after the route ends.
 */
using UnityEngine;
using System.Collections;
using System;

public class ShipMoveComponent : MonoBehaviour
{
	public GameObject staySign2;
	public ParticleEmitter frontSpark;

    private Transform myTransform;
    private bool isMoving;
    private bool isRotating;
    /// <summary>
    /// Position in roadPoints of the point the current leg heads for. toNext advances it and ends
    /// the route once it passes the last point.
    /// </summary>
    private int index;
    /// <summary>
    /// Route points are Vector2 values whose x and y become world x and z; the ship keeps its
    /// current height.
    /// </summary>
    private ArrayList roadPoints;

    private float totalTime;
    private float waveTime;
    
    private float rotatTime;
    private float totalRotatTime;
    private float rotatV;
    private bool isRotat;
    private bool isMove;
    private float totalMoveTime;
    private float moveTime;
    private float moveV;
    private long oldTime;
    private float timestamp;
    
    private ShipController shipCon;

    private bool _isCameraFeatrue = false;
    private CameraFeature _cameraFeature = null;

    // 飘动的幅度
    public float left_rightRange = 1.5F;
    public float up_downRange = 1F;
    // 飘动的初始方向
    private int lr_d = 1;
    private int ud_d = 1;

	private float moveSpeed=15;
	private float rotateSpeed=15;

	private Vector3 moveP=Vector3.zero;

    void Awake()
    {
        myTransform = transform;
        oldTime = DateTime.Now.Ticks;
        roadPoints = new ArrayList();
        isMoving = false;
        isRotating = false;
        shipCon = GetComponent<ShipController>();
    }

    void Update()
    {
		// Wall-clock seconds since the last frame: a DateTime tick is 100 ns, so 10,000,000 ticks
		// make one second. This value is not scaled by Time.timeScale.
		timestamp = (DateTime.Now.Ticks - oldTime)/10000000.0F;
		oldTime = DateTime.Now.Ticks;

		// Both steps read the same timestamp, so turn and move advance by the same time each
		// frame.
		Rotating();
		Moveing();
    }

    public void readyForMoving(ArrayList rps, float moveV, float rotateV, bool isCameraFeatrue = false)
    {
        if (shipCon.isFindType)
        {
			if(staySign2!=null){
					staySign2.GetComponent<Visibility>().setVisible(false, 2f);
			}   
            //行动开始，位置指示cocos和cocosu动画
			if(frontSpark!=null && Game.IsTegra){
				frontSpark.emit = true;
			}
        }
		moveSpeed = moveV;
		rotateSpeed = rotateV;
        // The route is copied, so later changes to the caller's list do not change a move in
        // progress.
        roadPoints = (ArrayList)rps.Clone();
        totalTime = 0;
        // With fewer than two points the ship neither moves nor turns; only the markers above and
        // the camera below react.
        if (roadPoints.Count > 1)
        {
            Vector2 firP = (Vector2)roadPoints[0];
            Vector2 secP = (Vector2)roadPoints[1];
            float ySet = myTransform.position.y;
            Vector3 p0 = new Vector3(firP.x, ySet, firP.y);
            Vector3 p1 = new Vector3(secP.x, ySet, secP.y);
            index = 1;
            myTransform.position = p0;

            float distance = Vector3.Distance(p0, p1);
            // rotateSpeed is used as seconds per 180 degrees, not as a rate. For example, a
            // 30-unit leg at moveSpeed 15 takes 2 s and a 90-degree turn with rotateSpeed 2 adds 1
            // s, so the 3 s leg moves at 10 units/s while turning at 30 degrees/s.
            float time = distance / moveSpeed;
                        
            // The first turn is measured from the ship's current facing to the first leg's
            // direction.
            float angle = UsefulMath.angleAroundAxis(myTransform.forward, (p1 - p0).normalized, Vector3.up);
            float rotatTime = Mathf.Abs(angle) / 180 * rotateSpeed;

			MoveBegin(time + rotatTime, myTransform.position, p1);
            RotatBegin(time + rotatTime, angle);
            totalTime += (time + rotatTime);
            isMoving = true;
            // A feature camera that an earlier move would hand back stays with this one, which hands
            // it back when it ends.
            StopAllCoroutines();
        }

        //加载摄像机
        if (isCameraFeatrue && !_isCameraFeatrue)
        {
            CameraSwitcher cameraSwitcher = Game.getGame().gameGUI.gameObject.GetComponent<CameraSwitcher>();
            if (cameraSwitcher != null)
            {
                cameraSwitcher.SetFeatureCam(true);
            }
            if (cameraSwitcher != null && cameraSwitcher.cam_FeatureCtrl != null)
            {
                _isCameraFeatrue = isCameraFeatrue;
                _cameraFeature = cameraSwitcher.cam_FeatureCtrl;
                _cameraFeature.CameraFeatureReady(gameObject.transform.position, 0.0f);
            }
        }
        // This runs on every call while the camera is held, so a held camera that is not showing
        // starts following this ship.
        if (_isCameraFeatrue && !_cameraFeature._isCameraFeature)
        {
            _cameraFeature.CameraFeatureBegin(gameObject.transform);
        }
    }

    private void toNext()
    {
		index ++;
		if(index>=roadPoints.Count){
			finish();
			return;
		}
		
        // The turn for the next leg is the signed angle between the leg just finished (the
        // previous two points) and the next one. It assumes the ship already faces along the
        // finished leg.
        Vector2 firP = (Vector2)roadPoints[index - 2];
        Vector2 secP = (Vector2)roadPoints[index - 1];
        Vector2 trdP = (Vector2)roadPoints[index];
        float ySet = myTransform.position.y;
        Vector3 p0 = new Vector3(firP.x, ySet, firP.y);
        Vector3 p1 = new Vector3(secP.x, ySet, secP.y);
        Vector3 p2 = new Vector3(trdP.x, ySet, trdP.y);

        float distance = Vector3.Distance(p1, p2);
        float time = distance / moveSpeed;
        float angle = CalcArgFF(p0, p1, p2);
        float rotatTime = Mathf.Abs(angle) / 180f * rotateSpeed;

		// The leg starts from the ship's actual position rather than the stored point, so the
		// speed is worked out from where the ship really is.
		MoveBegin(time + rotatTime, myTransform.position, p2);
        RotatBegin(time + rotatTime, angle);
        totalTime += (time + rotatTime);
    }

    private void finish()
    {
        isMoving = false;
        if (shipCon.isFindType)
        {
			if( staySign2 != null){
                sProt5106KeyList key;
                // After the move, the stay marker is shown if there is no next key, or if the next
                // key's skill is not a move.
                if (shipCon.NextProt5106Key(out key))
                {
                    sProt5110SkillItem item = Game.getGame().getSkillInfo(key._keyType);
				    if(item!=null && item._skillWay != (int)enumKeyType.KeyType_Move){
						staySign2.GetComponent<Visibility>().setVisible(true, 2f);
				    }
                }
                else 
                {
                    staySign2.GetComponent<Visibility>().setVisible(true, 2f);
                }
			}
			//行动结束，位置指示cocos和cocosu动画消失
			if(frontSpark!=null && Game.IsTegra){
				frontSpark.emit = false;
			}
        }

        // The camera is handed back 2 s after the route ends.
        StartCoroutine("CameraFeatureEnd", 2f);
    }

    private IEnumerator CameraFeatureEnd(float time)
    {
        yield return new WaitForSeconds(time);
        if (_isCameraFeatrue)
        {
            _cameraFeature.CameraFeatureEnd();
            _isCameraFeatrue = false;
            _cameraFeature = null;
        }
    }
    private void Rotating()
    {
        if (isRotat)
        {
            // The last step is cut to what is left of the turn, and none is taken once it has ended.
            if (rotatTime >= totalRotatTime)
            {
                RotatEnd();
                return;
            }
            float ro = rotatV * Mathf.Min(timestamp, totalRotatTime - rotatTime);
            rotatTime += timestamp;
            myTransform.Rotate(Vector3.up, ro);
        }
        else
        {
            isRotating = false;
        }
    }
    private void Moveing()
    {
        if (isMove)
        {
			
            // When the leg's time is used up, MoveEnd starts any next leg at once, and the step
            // below already heads for its target.
            if (moveTime >= totalMoveTime)
            {
                MoveEnd();
            }
            moveTime += timestamp;
			float delta = timestamp * moveV;
			// The direction is taken afresh toward moveP each frame, so the path bends back onto
			// the target. The step length is moveV times the elapsed seconds.
			Vector3 mo = (moveP - myTransform.position).normalized * delta;
			base.transform.Translate(mo,Space.World) ;
        }
        else
        {
            isMove = false;
        }
    }
    private void MoveBegin(float time, Vector3 p1, Vector3 p2)
    {   
        isMove = true;
        totalMoveTime = time;
        moveTime = 0;
        // The speed is chosen so the leg takes exactly time seconds, which includes the turn time;
        // a leg of no time (a repeated point with no turn) does not move.
        moveV = time > 0 ? Vector3.Distance(p1, p2) / time : 0;
		moveP = p2;

        isMoving = true;
        // ShipController is notified at the start of every leg, the first included.
        shipCon.ShipMoveNode();
    }
    private void MoveEnd()
    {
        isMove = false;
        moveTime = 0;
        isMoving = false;
        toNext();
    }
    private void RotatBegin(float time, float angle)
    {
        isRotat = true;
        totalRotatTime = time;
        rotatTime = 0;
        // Signed degrees per second, so the sign of the angle sets the turn direction. For
        // example, 90 degrees over 3 s gives 30 per second.
        rotatV = time > 0 ? angle / time : 0;
        isRotating = true;
    }

    private void RotatEnd()
    {
        isRotat = false;
        rotatTime = 0;
        isRotating = false;
    }

    public bool shipIsMoving()
    {
        // Stays true from the first leg until finish. MoveEnd clears it, but toNext sets it again
        // in the same call when another leg follows, so callers see false only once the route is
        // done.
        return isMoving;
    }

    public bool shipIsRotating()
    {
        return isRotating;
    }

    // 计算p0 p1 p2三点构成的verctor的夹角角度
    private float CalcArgF(Vector3 p0, Vector3 p1, Vector3 p2)
    {
        // Gives the unsigned turn in degrees between leg p0→p1 and leg p1→p2. CalcArgFF below does
        // the same with the sign kept.
        Vector3 v0 = (p1 - p0).normalized;
        Vector3 v1 = (p2 - p1).normalized;
        float angle = Mathf.Abs(UsefulMath.angleAroundAxis(v0, v1, Vector3.up));
        return angle;
    }

    private float CalcArgFF(Vector3 p0, Vector3 p1, Vector3 p2)
    {
        Vector3 v0 = (p1 - p0).normalized;
        Vector3 v1 = (p2 - p1).normalized;
        float angle = UsefulMath.angleAroundAxis(v0, v1, Vector3.up);
        return angle;
    }

    /// <summary>
    /// Estimates a route's duration the way a move spends it: for each leg, the turn time
    /// |angle|/180 × rT plus distance / v, and fewer than two points give 0. The first turn is
    /// measured from secPoint to the first point, and a zero secPoint is taken as 10 units in -z,
    /// meaning a ship facing +z. For example, points (0,0),(0,10),(10,10) with v 5, rT 2 and a zero
    /// secPoint give a 0 s turn and 2 s of travel, then a 1 s turn of 90 degrees and 2 s of travel,
    /// 5 s in total.
    /// </summary>
    private float CalcNeedTime(ArrayList array, Vector3 secPoint, float v, float rT)
    {
        float totalTime = 0;
        int count = array.Count;
        for (int i = 0; i < count; i++)
        {
            if (i == 0)
            {
                continue;
            }
            if (i == 1)
            {
                //计算同起点的转向时间
                Vector2 tp0 = (Vector2)array[i - 1];
                Vector3 point0 = new Vector3(tp0.x, 0, tp0.y);
                Vector2 tp1 = (Vector2)array[i];
                Vector3 point1 = new Vector3(tp1.x, 0, tp1.y);
                if (secPoint == Vector3.zero)
                {
                    secPoint = new Vector3(point0.x, 0, point0.z - 10);
                }
                float angle = CalcArgF(secPoint, point0, point1);
                float rotatTime = (angle) / 180 * rT;
                totalTime += rotatTime;
                //计算同起点的移动时间
                totalTime += Vector3.Distance(point0, point1) / v;
            }
            else
            {
                Vector2 tp0 = (Vector2)array[i - 2];
                Vector2 tp1 = (Vector2)array[i - 1];
                Vector2 tp2 = (Vector2)array[i];
                Vector3 point0 = new Vector3(tp0.x, 0, tp0.y);
                Vector3 point1 = new Vector3(tp1.x, 0, tp1.y);
                Vector3 point2 = new Vector3(tp2.x, 0, tp2.y);
                float angle = CalcArgF(point0, point1, point2);
                float rotatTime = (angle) / 180 * rT;
                totalTime += rotatTime;
                float movetime = Vector3.Distance(point1, point2) / v;
                totalTime += movetime;
            }
        }
        return totalTime;
    }

    private void wave()
    {
    }
}
