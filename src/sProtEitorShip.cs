using System.Collections.Generic;
using UnityEngine;

// Ships of one type placed in the map editor.
public class sProtEitorShip
{
	public int _shipType;
	public List<Vector2> _ShipPs;
}
