// The battle (cmd 5900).
public class sProt5900
{
	public long _battleId;
}
