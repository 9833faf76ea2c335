// Stand-in for Unity's UnityEngine.Matrix4x4 (the engine is not to be had here): a rotation-and-scale basis,
// the part MultiplyVector reads.
namespace UnityEngine
{
	public struct Matrix4x4
	{
		Vector3 column0, column1, column2;

		internal Matrix4x4(Quaternion rotation, Vector3 scale)
		{
			column0 = rotation * new Vector3(scale.x, 0f, 0f);
			column1 = rotation * new Vector3(0f, scale.y, 0f);
			column2 = rotation * new Vector3(0f, 0f, scale.z);
		}

		public Vector3 MultiplyVector(Vector3 v) { return column0 * v.x + column1 * v.y + column2 * v.z; }
	}
}
