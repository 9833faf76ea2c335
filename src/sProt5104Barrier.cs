// A barrier circle of the map (cmd 5104).
public class sProt5104Barrier
{
	public float _pointX;
	public float _pointY;
	public float _radius;
}
