using UnityEngine;

// The main battle camera: when it takes over from another camera it starts at that camera's pose and eases
// back to its own over a second; pulled by the angled camera, it stays put.
public class CameraController : MonoBehaviour
{
	public bool pulledBy45d;

	private Vector3 _fromPos;
	private Quaternion _fromRot;
	private Vector3 _ownPos;
	private Quaternion _ownRot;
	private float _turn = 1;

	/// <summary>
	/// Nothing is rendered here, so there is no screen to fade; the fade is logged.
	/// </summary>
	public static void FadeToBlack(Transform cam, bool fadeIn, float time)
	{
		Debug.Log((fadeIn ? "Fade in " : "Fade out ") + cam.name + " over " + time + " s");
	}

	public void setPullBy45d(bool pulled)
	{
		pulledBy45d = pulled;
	}

	public void turnFrom(Transform from)
	{
		_ownPos = transform.position;
		_ownRot = transform.rotation;
		_fromPos = from.position;
		_fromRot = from.rotation;
		_turn = 0;
		transform.position = _fromPos;
		transform.rotation = _fromRot;
	}

	void Update()
	{
		if (_turn >= 1)
			return;
		_turn = Mathf.Min(1, _turn + Time.deltaTime);
		transform.position = Vector3.Lerp(_fromPos, _ownPos, _turn);
		transform.rotation = Quaternion.Lerp(_fromRot, _ownRot, _turn);
	}
}
