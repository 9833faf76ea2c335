using System.Collections.Generic;
using UnityEngine;

// A key frame of a map editor route.
public class sProtEitorLineItem
{
	public int _skillId;
	public float _pointX;
	public float _pointY;
	public int _pointNum;
	public List<Vector2> _Points;
	public float _directionX;
	public float _directionY;
}
