// Stand-in for NGUI's UIAnchor (the NGUI library is not to be had here): each frame it places its object at
// the screen's centre plus relativeOffset times the screen's size.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	public Vector2 relativeOffset = Vector2.zero;

	void Update()
	{
		transform.localPosition = new Vector3(relativeOffset.x * Screen.width, relativeOffset.y * Screen.height, transform.localPosition.z);
	}
}
