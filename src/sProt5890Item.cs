// A player of the match found (cmd 5890).
public class sProt5890Item
{
	public long _playerId;
}
