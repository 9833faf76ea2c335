// A player's confirmation (cmd 5891): state 1 is confirmed.
public class sProt5891Item
{
	public long _playerId;
	public int _state;
}
