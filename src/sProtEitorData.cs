using System.Collections.Generic;

// The map editor's data: the routes and the ships placed.
public class sProtEitorData
{
	public List<sProtEitorLine> _eitorLines = new List<sProtEitorLine>();
	public List<sProtEitorShip> _eitorShips = new List<sProtEitorShip>();
}
