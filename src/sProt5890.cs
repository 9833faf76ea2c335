using System.Collections;

// The match found (cmd 5890): the two sides and the time left to confirm, in milliseconds.
public class sProt5890
{
	public ArrayList _warShipList = new ArrayList();
	public ArrayList _submarineList = new ArrayList();
	public long _timeLeft;
}
