using System.Collections.Generic;

// A route of the map editor: its key frames.
public class sProtEitorLine
{
	public int _id;
	public int _Keynum;
	public List<sProtEitorLineItem> _KeyframeList;
}
