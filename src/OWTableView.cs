/*
 * Builds a table by asking a delegate for a row count and then for one cell per row. It destroys
 * and recreates every cell on each reloadData. A scroll request can be held until the NGUI table
 * finishes its layout, because reloading resets the drag position.
 */
using UnityEngine;
using System.Collections.Generic;

public class OWTableView : MonoBehaviour
{
	public float tableWidth;
	public float tableHeight;
	public UITable table;
	public Transform dragBackTrans;
	public UIDraggablePanel dragPanel;
	public UIPanel tablePanel;
	private UIScrollBar _scrollBar;
	public UIScrollBar scrollBar
	{
		get
		{
			return _scrollBar;
		}
		set
		{
			_scrollBar = value;
		}
	}
	
	private OWTableViewDelegate tvDelegate;
	private List<OWTableViewCell> tvCells;
	private float scrollValue = -1;

	// Use this for initialization
	void Awake ()
	{
		tvCells = new List<OWTableViewCell>();
		if (_scrollBar == null)
		{
			_scrollBar = GetComponentInChildren<UIScrollBar>();
		}
	}
	 
	void Start()
	{
		if (tablePanel != null)
		{
			// The clip centre sits half a size right of and below the origin, so the visible area
			// starts at the top-left. For example, a 400 by 300 table clips x from 0 to 400 and y
			// from -300 to 0.
			tablePanel.clipRange = new Vector4(tableWidth / 2, -tableHeight / 2, tableWidth, tableHeight);
		}
		table.onReposition = OnReposition;
	}
	
	public void setDelegate(OWTableViewDelegate del)
	{
		tvDelegate = del;
	}
	
	public void reloadData()
	{
		if (tvDelegate == null)
		{
			Debug.LogError("TableView delegate has not been set yet!!!!");
			return;
		}
		
		if (tvCells != null && tvCells.Count > 0)
		{
			foreach (OWTableViewCell cell in tvCells)
			{
				GameObject tempGo = cell.gameObject;
				NGUITools.SetActive(tempGo, false);
				if (tempGo != null)
				{
					Destroy(tempGo);
				}
			}
		}

		tvCells.Clear();
		// The count is asked for again on each pass, so it must not change while cells are being
		// built.
		for (int i = 0; i < tvDelegate.numberOfCellInTableView(table); i ++)
		{
			OWTableViewCell temp = tvDelegate.configCellAtIndex(table, i);
			temp.index = i;
			temp.setTargetTable(this);
			tvCells.Add(temp);
		}
		if (dragBackTrans != null)
		{
			dragBackTrans.localScale = new Vector3(tableWidth, tableHeight, 1);
		}
		if (dragPanel != null)
		{
			dragPanel.SetDragAmount(0f ,0f, true);
		}
		if (tablePanel != null)
		{
			tablePanel.transform.localPosition = new Vector3(0f, 0f, tablePanel.transform.localPosition.z);
			tablePanel.clipRange = new Vector4(tableWidth / 2, -tableHeight / 2, tableWidth, tableHeight);
		}
		// The table lays itself out on its next update and then calls OnReposition, which applies
		// any queued scroll.
		table.repositionNow = true;
	}
	
	/// <summary>
	/// With afterReload the value waits for OnReposition. Otherwise it is applied now and any
	/// queued value is dropped.
	/// </summary>
	public void setScroll(float val, bool afterReload = false)
	{
		if (_scrollBar == null)
		{
			_scrollBar = GetComponentInChildren<UIScrollBar>();
		}
		if (_scrollBar != null)
		{
			if (afterReload)
			{
				scrollValue = val;
			}
			else
			{
				_scrollBar.scrollValue = val;
				scrollValue = -1;
			}
		}
	}
	
	public List<OWTableViewCell> getCells()
	{
		return tvCells;
	}
	
	private void OnReposition()
	{
		// A value of -1 means nothing is pending; with a drag panel, the scroll is applied only if
		// the content is taller than the panel.
		if (scrollValue > 0 && (dragPanel == null || dragPanel.shouldMoveVertically))
		{
			_scrollBar.scrollValue = scrollValue;
			scrollValue = -1;
		}
	}
}
