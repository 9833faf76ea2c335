using System.Collections.Generic;

// The round's settings from the server (cmd 5104): the key frames, their time and the map's barriers.
public class sProt5104
{
	public int _keyTime;
	public int _keyNum;
	public int _myKeyNum;
	public List<sProt5104Barrier> _barrierList = new List<sProt5104Barrier>();
}
