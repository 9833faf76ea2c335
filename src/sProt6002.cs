// The answer to a purchase (cmd 6002): 0 bought, 1 not enough diamonds.
public class sProt6002
{
	public int _result;
}
