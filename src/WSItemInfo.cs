// An item the player holds.
public class WSItemInfo
{
	public int _itemId;
}
