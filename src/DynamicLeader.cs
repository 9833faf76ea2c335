using UnityEngine;

// The red indicator of a route that runs into a barrier: it draws its path with a line, the head at _headU.
public class DynamicLeader : MonoBehaviour
{
	public Vector3[] _path = new Vector3[0];
	public float _headU;

	public void RebuildMesh()
	{
		LineRenderer line = GetComponent<LineRenderer>() ?? gameObject.AddComponent<LineRenderer>();
		line.SetVertexCount(_path.Length);
		for (int i = 0; i < _path.Length; i++)
			line.SetPosition(i, _path[i]);
	}

	public void Clear()
	{
		_path = new Vector3[0];
		RebuildMesh();
	}
}
