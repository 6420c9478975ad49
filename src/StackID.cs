/// <summary>
/// Draw, drawn, discard and played stacks for players 0 and 1; NONE is -999.
/// </summary>
public enum StackID {
	PLAYER_0_DRAW,
	PLAYER_1_DRAW,
	PLAYER_0_DRAWN,
	PLAYER_1_DRAWN,
	PLAYER_0_DISCARD,
	PLAYER_1_DISCARD,
	PLAYER_0_PLAYED,
	PLAYER_1_PLAYED,
	NONE = -999,
}
