// One key of a ship's round from the server (cmd 5106).
public class sProt5106KeyList
{
	public int _keyType;
}
