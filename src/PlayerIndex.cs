/// <summary>
/// The two seats of a game: ONE is the local player (index 0), TWO the opponent (index 1).
/// </summary>
public enum PlayerIndex {
	ONE = 0,
	TWO = 1,
}
