// What a ship is doing.
public enum enumActionState
{
	shipActionState_Dead = 0,
	shipActionState_Alive = 1
}
