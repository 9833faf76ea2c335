// Stand-in for Unity's UnityEngine.Plane (the engine is not to be had here).
namespace UnityEngine
{
	public struct Plane
	{
		Vector3 normal;
		float distance;

		public Plane(Vector3 inNormal, float d) { normal = inNormal.normalized; distance = d; }

		public bool Raycast(Ray ray, out float enter)
		{
			float along = Vector3.Dot(ray.direction, normal);
			float from = -Vector3.Dot(ray.origin, normal) - distance;
			if (Mathf.Abs(along) < 1e-6f)
			{
				enter = 0f;
				return false;
			}
			enter = from / along;
			return enter > 0f;
		}
	}
}
