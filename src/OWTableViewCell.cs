/*
 * Base class for table rows. OWTableView sets the index and the owning table each time it rebuilds
 * its cells.
 */
using UnityEngine;

public class OWTableViewCell : MonoBehaviour
{
	protected int mIndex;
	public int index
	{
		get
		{
			return mIndex;
		}
		set
		{
			mIndex = value;
		}
	}
	
	protected bool _selected;
	public bool Selected
	{
		get
		{
			return _selected;
		}
	}
	
	protected OWTableView targetTable;
	
	public void setTargetTable(OWTableView table)
	{
		targetTable = table;
	}
}
