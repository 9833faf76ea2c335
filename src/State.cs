// How deep a ship is, from the surface down.
public enum State
{
	floating = 1,
	underWater = 2,
	shallowDive = 3,
	deepDive = 4
}
