// A team invite (cmd 5809): who invites, to which team.
public class sProt5809
{
	public long _playerId;
	public int _teamId;
	public string _nickName;
}
