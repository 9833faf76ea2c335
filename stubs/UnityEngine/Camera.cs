// Stand-in for Unity's UnityEngine.Camera (the engine is not to be had here): a perspective projection from
// its transform onto the whole screen; nothing is rendered.
namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public int cullingMask = -1;

		float HalfHeight() { return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }

		float Aspect() { return (float)Screen.width / Screen.height; }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = HalfHeight() * p.z;
			return new Vector3((p.x / (h * Aspect()) + 1f) * 0.5f * Screen.width, (p.y / h + 1f) * 0.5f * Screen.height, p.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			float x = (position.x / Screen.width * 2f - 1f) * HalfHeight() * Aspect();
			float y = (position.y / Screen.height * 2f - 1f) * HalfHeight();
			return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1f));
		}
	}
}
