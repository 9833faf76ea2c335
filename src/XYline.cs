// A line Ax + By + C = 0 in the plane, as UsefulMath.makeLine and DrawLineComponent build it.
public struct XYline
{
	public double A;
	public double B;
	public double C;
}
