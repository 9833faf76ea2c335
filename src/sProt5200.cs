// The player's profile from the server (cmd 5200).
public class sProt5200
{
	public int _headImageId;
}
