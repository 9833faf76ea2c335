// Stand-in for the FingerGestures library (not to be had here): placed in the scene, it reads Input.touches
// each frame and raises finger down, drag and up for each touch, and a pinch when two fingers move.
using System.Collections.Generic;
using UnityEngine;

public class FingerGestures : MonoBehaviour
{
	public delegate void FingerDownEventHandler(int fingerIndex, Vector2 fingerPos);
	public delegate void FingerDragMoveEventHandler(int fingerIndex, Vector2 fingerPos, Vector2 delta);
	public delegate void FingerUpEventHandler(int fingerIndex, Vector2 fingerPos, float timeHeldDown);
	public delegate void PinchMoveEventHandler(Vector2 fingerPos1, Vector2 fingerPos2, float delta);

	public static FingerDownEventHandler OnFingerDown;
	public static FingerDragMoveEventHandler OnFingerDragMove;
	public static FingerUpEventHandler OnFingerUp;
	public static PinchMoveEventHandler OnPinchMove;

	readonly Dictionary<int, float> downAt = new Dictionary<int, float>();

	void Update()
	{
		Touch[] touches = Input.touches;
		foreach (Touch touch in touches)
		{
			if (touch.phase == TouchPhase.Began)
			{
				downAt[touch.fingerId] = Time.time;
				if (OnFingerDown != null) OnFingerDown(touch.fingerId, touch.position);
			}
			else if (touch.phase == TouchPhase.Moved && touches.Length == 1)
			{
				if (OnFingerDragMove != null) OnFingerDragMove(touch.fingerId, touch.position, touch.deltaPosition);
			}
			else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				float since;
				float held = downAt.TryGetValue(touch.fingerId, out since) ? Time.time - since : 0f;
				downAt.Remove(touch.fingerId);
				if (OnFingerUp != null) OnFingerUp(touch.fingerId, touch.position, held);
			}
		}
		if (touches.Length == 2 && (touches[0].phase == TouchPhase.Moved || touches[1].phase == TouchPhase.Moved) && OnPinchMove != null)
		{
			Vector2 p1 = touches[0].position, p2 = touches[1].position;
			float now = (p1 - p2).magnitude;
			float before = ((p1 - touches[0].deltaPosition) - (p2 - touches[1].deltaPosition)).magnitude;
			OnPinchMove(p1, p2, now - before);
		}
	}
}
