using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// A Hermite spline through the planned route's nodes: it keeps the nodes, samples points along them and draws
// the route with a line.
public class SplineTool : MonoBehaviour
{
	public enum SplineType
	{
		HERMITE = 0
	}

	private List<Vector3> _nodes = new List<Vector3>();
	private Vector3 _offset;
	private float _scale = 1;
	private LineRenderer _line;
	private bool _sceneChanged;
	private bool _sceneChangedMouseUp;

	public void CreateSpline(SplineType type, Vector3 offset, float scale)
	{
		_offset = offset;
		_scale = scale;
		_line = new GameObject("Spline").AddComponent<LineRenderer>();
		_line.SetWidth(0.5f * scale, 0.5f * scale);
	}

	public void CreateDynamicLeader(Vector3 offset)
	{
		CreateSpline(SplineType.HERMITE, offset, 1);
	}

	public void UpdataSpline(ArrayList points)
	{
		List<Vector3> nodes = new List<Vector3>();
		foreach (Vector3 p in points)
			nodes.Add(p + _offset);
		SetNodes(nodes);
	}

	/// <summary>
	/// One array of points for each move key, joined into one route.
	/// </summary>
	public void UpdataSplineList(ArrayList pointArrays)
	{
		List<Vector3> nodes = new List<Vector3>();
		foreach (Vector3[] points in pointArrays)
			foreach (Vector3 p in points)
				nodes.Add(p + _offset);
		SetNodes(nodes);
	}

	// Nodes set from code are not a node moved by hand: SceneChanged and SceneChangedMouseUp stay as they are.
	private void SetNodes(List<Vector3> nodes)
	{
		_nodes = nodes;
		Draw();
	}

	public void ReMoveLastChild()
	{
		if (_nodes.Count > 0)
			_nodes.RemoveAt(_nodes.Count - 1);
		Draw();
	}

	public void ClearSpline()
	{
		_nodes.Clear();
		Draw();
	}

	/// <summary>
	/// count points spread evenly along the spline, from the first node to the last.
	/// </summary>
	public ArrayList GetSplineAllPos(int count)
	{
		ArrayList result = new ArrayList();
		if (_nodes.Count < 2 || count < 2)
		{
			foreach (Vector3 p in _nodes)
				result.Add(p - _offset);
			return result;
		}
		int segments = _nodes.Count - 1;
		for (int i = 0; i < count; i++)
		{
			float u = (float)i / (count - 1) * segments;
			int k = System.Math.Min((int)u, segments - 1);
			result.Add(Hermite(k, u - k) - _offset);
		}
		return result;
	}

	private Vector3 Hermite(int k, float t)
	{
		Vector3 p0 = _nodes[k], p1 = _nodes[k + 1];
		Vector3 m0 = (p1 - _nodes[k > 0 ? k - 1 : 0]) * 0.5f;
		Vector3 m1 = (_nodes[k + 2 < _nodes.Count ? k + 2 : k + 1] - p0) * 0.5f;
		float t2 = t * t, t3 = t2 * t;
		return p0 * (2 * t3 - 3 * t2 + 1) + m0 * (t3 - 2 * t2 + t) + p1 * (-2 * t3 + 3 * t2) + m1 * (t3 - t2);
	}

	private void Draw()
	{
		if (_line == null)
			return;
		ArrayList points = GetSplineAllPos(_nodes.Count * 5);
		_line.SetVertexCount(points.Count);
		for (int i = 0; i < points.Count; i++)
			_line.SetPosition(i, (Vector3)points[i] + _offset);
	}

	public bool SceneChanged()
	{
		return _sceneChanged;
	}

	public void SetSceneChanged(bool changed)
	{
		_sceneChanged = changed;
	}

	public bool SceneChangedMouseUp()
	{
		return _sceneChangedMouseUp;
	}

	public void SetSceneChangedMouseUp(bool changed)
	{
		_sceneChangedMouseUp = changed;
	}
}
