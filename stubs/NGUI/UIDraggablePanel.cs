// Stand-in for NGUI's UIDraggablePanel (the NGUI library is not to be had here): it keeps the drag amount, and
// moves vertically when the rows of its table are taller than its panel's clip range.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
	public Vector2 dragAmount;

	public bool shouldMoveVertically
	{
		get
		{
			UIPanel panel = GetComponent<UIPanel>();
			UITable table = GetComponentInChildren<UITable>();
			return panel != null && table != null && table.Rows() * table.cellHeight > panel.clipRange.w;
		}
	}

	public void SetDragAmount(float x, float y, bool updateScrollbars) { dragAmount = new Vector2(x, y); }
}
