// A practice invite (cmd 5839): who invites, to which room.
public class sProt5839
{
	public long _playerId;
	public int _teamId;
	public string _nickName;
}
