using UnityEngine;

// The feature camera: made ready at a point, it follows its target between Begin and End, then hands back
// to the CameraSwitcher. Its callers turn it on with the switcher before Begin, while the camera that was showing
// is still on, so that the switcher records that one.
public class CameraFeature : MonoBehaviour
{
	public bool _isCameraFeature;
	public Vector3 followOffset = new Vector3(0, 10, -10);

	private Transform _target;

	private CameraSwitcher Switcher()
	{
		return Game.getGame().gameGUI.GetComponent<CameraSwitcher>();
	}

	public void CameraFeatureReady(Vector3 position, float delay)
	{
		transform.position = position + followOffset;
	}

	public void CameraFeatureBegin(Transform target)
	{
		_target = target;
		_isCameraFeature = true;
	}

	public void CameraFeatureEnd()
	{
		_target = null;
		_isCameraFeature = false;
		Switcher().SetFeatureCam(false);
	}

	void LateUpdate()
	{
		if (_target != null)
			transform.position = _target.position + followOffset;
	}
}
