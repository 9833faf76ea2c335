using System.Collections.Generic;

// The player: diamonds, name and items.
public class WSPlayerInfo
{
	public int _diamond;
	public string _nickName;
	public List<WSItemInfo> _itemList = new List<WSItemInfo>();
}
