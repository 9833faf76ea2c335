// Stand-in for NGUI's UITable (the NGUI library is not to be had here): on the frame after repositionNow is set
// it lays its active children out in a column, cellHeight apart, then calls onReposition.
using UnityEngine;

public class UITable : MonoBehaviour
{
	public delegate void OnReposition();

	public bool repositionNow;
	public float cellHeight = 100f;
	public OnReposition onReposition;

	internal int Rows()
	{
		int rows = 0;
		foreach (Transform child in GetComponentsInChildren<Transform>())
			if (child.parent == transform) rows++;
		return rows;
	}

	void LateUpdate()
	{
		if (!repositionNow) return;
		repositionNow = false;
		int row = 0;
		foreach (Transform child in GetComponentsInChildren<Transform>())
			if (child.parent == transform) child.localPosition = new Vector3(0f, -cellHeight * row++, child.localPosition.z);
		if (onReposition != null) onReposition();
	}
}
