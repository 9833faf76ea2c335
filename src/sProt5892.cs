// The end of the match confirmation (cmd 5892), and the time left in milliseconds.
public class sProt5892
{
	public Prot5892Result _result;
	public long _timeLeft;
}
