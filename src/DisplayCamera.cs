/*
 * Orbits a camera around a focus transform at pitch y and yaw x, placing it distance units behind
 * the focus. Each frame, Update either turns it in a full circle when enableTurn is on, or sweeps
 * yaw back and forth between xMinLimit and xMaxLimit. A one-finger drag sets the yaw and pauses
 * the sweep. Pinch gestures, hooked up in OnEnable, change the distance only in turning mode.
 * setFocusTransform must be called before the camera moves.
 */
using UnityEngine;

public class DisplayCamera : MonoBehaviour {
	private Transform myTransform;
	private Transform focusTransform;
	/// <summary>
	/// Set by a one-finger drag and cleared when a touch ends. While it is set the automatic sweep
	/// is skipped.
	/// </summary>
	private bool controlling = false;
	private bool turnning = false;

	public float cameraSpeed;

	public float yMaxLimit = 45f;
	public float xMinLimit = 165f;
	public float xMaxLimit = 195f;
	public float yMinLimit;//最小行高
	public float distance = 16f;
	public float minD = 20f;
	public float maxD = 30f;

	private float x = 165f; //initial angle
	private float y = 18.5f;
	private int direction = 1;

	private bool isDraggable = true;
	private bool spinning = true;

	void Awake(){
		myTransform = transform;
	}

	// Use this for initialization
	void Start () {

	}
	
	void OnApplicationQuit() {
		spinning = false;
	}

	void OnApplicationPause(bool pause) {
		// Stops the sweep while the app is paused and resumes it on return.
		spinning = !pause;
	}

	public void setFocusTransform(Transform trans)
	{
		focusTransform = trans;
		// Set camera orientation
		Quaternion rotation = Quaternion.Euler(y, x, 0);
		Vector3 position = rotation * new Vector3(0.0f, 0.0f, -distance) + focusTransform.position;

		myTransform.rotation = rotation;
		myTransform.position = position;
	}

	public void enableDrag(bool enabled)
	{
		isDraggable = enabled;
	}

	public void enableTurn(bool turn)
	{
		turnning = turn;
	}

	// Update is called once per frame
	void Update () {
		if (turnning) {
			turn();
			return ;
		}

		if(!controlling)
		{
			spin();
		}

		if (!isDraggable)
			return ;

		Touch touch = new Touch();
		if(Input.touches.Length>0){
			touch=Input.touches[0];
		}
		
		if(Input.touchCount == 1 && touch.phase == TouchPhase.Moved ){
			controlling = true;
			if(focusTransform){
				float cameraSpeed2 = cameraSpeed*4;
				// For example, cameraSpeed 5 and a 50-pixel drag give 50 * 20 * 0.001 = 1 degree
				// of yaw, clamped to the x limits.
				x+=touch.deltaPosition.x*cameraSpeed2*0.001f;
				
				x = UsefulMath.ClampAngle(x, xMinLimit, xMaxLimit);
				
				Quaternion rotation = Quaternion.Euler(y, x, 0);
				Vector3 position = rotation * new Vector3(0.0f, 0.0f, -distance) + focusTransform.position;
				
				myTransform.rotation = rotation;
				myTransform.position = position;
			}
		}

		if (touch.phase == TouchPhase.Ended ){
		   controlling=false;
		}
	}

	void spin()
	{
		if (!spinning)
			return;

		if (focusTransform != null)
		{
			float ctime = CTimer.getDeltaTime();
			float speed = ctime * 0.25f;

			// Direction flips only after x has passed a limit, so x can overshoot by one step
			// before it turns back.
			if (x > xMaxLimit && direction == 1)
				direction = -1;
			else if (x < xMinLimit && direction == -1)
				direction = 1;

			x += speed * direction;

			Quaternion rotation = Quaternion.Euler(y, x, 0);
			Vector3 position = rotation * new Vector3(0.0f, 0.0f, -distance) + focusTransform.position;

			myTransform.rotation = rotation;
			myTransform.position = position;
		}
	}

	void turn()
	{
		if (focusTransform != null)
		{
			// Turning mode ignores the yaw limits and wraps x back below 360.
			x += CTimer.getDeltaTime() * 2.0f;

			if (x >= 360)
				x -= 360;

			Quaternion rotation = Quaternion.Euler(y, x, 0);

			// Distance is held within minD..maxD. With the defaults, distance 16 is below minD 20,
			// so the first turn pulls the camera out to 20.
			if (distance > maxD)
				distance = maxD;
			if (distance < minD)
				distance = minD;

			Vector3 position = rotation * new Vector3(0.0f, 0.0f, -distance) + focusTransform.position;

			myTransform.rotation = rotation;
			myTransform.position = position;
		}
	}
	
	void OnEnable(){
		FingerGestures.OnPinchMove += cameraScale;
	}
	
	void OnDisable(){
		FingerGestures.OnPinchMove -= cameraScale;
	}
	
	void cameraScale (Vector2 fingerPos1, Vector2 fingerPos2, float delta)
	{
		if (focusTransform == null || turnning == false)
			return;

		// Steps along the camera's local forward axis by an amount scaled by the pinch delta. The
		// step is dropped if it would leave the minD..maxD range or go below y 0.
		Vector3 pos = myTransform.position + this.transform.localToWorldMatrix.MultiplyVector(new Vector3(0,0,cameraSpeed * Time.deltaTime * delta * 0.1f));
		distance = Vector3.Distance(pos, focusTransform.position);
		if(distance > maxD || distance < minD || pos.y < 0)
			pos = myTransform.position;

		myTransform.position = pos;
	}
}
