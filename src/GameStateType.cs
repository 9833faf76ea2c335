// The phase of a battle round.
public enum GameStateType
{
	GAME_STATE_TYPE_OPERATE = 0,
	GAME_STATE_TYPE_PLAY = 1
}
