// What an OWTableView asks of whoever fills it: how many cells, and each cell.
public interface OWTableViewDelegate
{
	int numberOfCellInTableView(UITable table);
	OWTableViewCell configCellAtIndex(UITable table, int index);
}
