/*
 * Orbits a camera in yaw around a point offset from _ship. A one-finger drag that does not start
 * on an NGUI event (see EventHand) stops any running tween and sets the rotation speed from the
 * finger's horizontal movement. On release, an iTween ValueTo eases that speed to zero over one
 * second and calls RotateCamera on each update.
 */
using UnityEngine;

public class ShipRoomCamera : MonoBehaviour {
	public Transform _ship;
	private Transform _myTransfrom;

	public float _horizontalAngle = 20.0f;
	public float _verticalAngle = 10.0f;
	public float _distance = 24.0f;
	public float _rotSpeed = 30.0f;

	private bool _fingerTracking;

	private float _trueRotSpeed;

	public Vector3 _focusOffset = new Vector3(0, 0, 4);

	private bool _nguiEvent;

	void Awake() {
		_myTransfrom = transform;
	}

	void Start () {
		RotateCamera(0);
	}

	void LateUpdate () {
		// Process Input
		if (Input.touchCount==1) {
			Touch touch = Input.touches[0];

			if (touch.phase == TouchPhase.Began && !_nguiEvent) {
				iTween.Stop(gameObject);
				_fingerTracking = true;
			}

			if (_fingerTracking) {
				if (touch.phase == TouchPhase.Moved) {
					// Speed scales with the drag relative to screen width. With _rotSpeed 30, a
					// 10-pixel move on a 1000-pixel screen gives 30 * 10 * 200 / 1000 = 60 degrees
					// per second.
					_trueRotSpeed = _rotSpeed * touch.deltaPosition.x * 200.0f / Screen.width;
					RotateCamera(_trueRotSpeed);
				}

				else if (touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended) {
					_fingerTracking = false;

					StartSmoothStop();
				}
			}
		}
	}

	void RotateCamera(float speed) {
		_horizontalAngle += Time.deltaTime * speed;
		Quaternion rot = Quaternion.Euler(_verticalAngle, _horizontalAngle, 0);
		Vector3 position = rot * new Vector3(0.0f, 0.0f, -_distance);
		_myTransfrom.position = _ship.TransformPoint(_focusOffset) + position;
		_myTransfrom.rotation = rot;
	}

	void StartSmoothStop() {
		iTween.ValueTo(gameObject, iTween.Hash(
			"from", _trueRotSpeed,
			"to", 0,
			"time", 1,
			"easetype", iTween.EaseType.easeInOutQuad,
			"onupdate", "OnSmoothStop",
			"onupdatetarget", gameObject
		));
		_trueRotSpeed = 0;
	}

	void OnSmoothStop(float speed) {
		RotateCamera(speed);
	}

	void EventHand(bool nguiEvent){
		_nguiEvent = nguiEvent;
	}
}
