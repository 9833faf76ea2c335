using System.Collections.Generic;

// The players' confirmations of the match (cmd 5891), side by side.
public class sProt5891
{
	public List<sProt5891Item> _shipList = new List<sProt5891Item>();
	public List<sProt5891Item> _submarineList = new List<sProt5891Item>();
}
