/// <summary>
/// Up or down; IGameModel.AddCard places new cards DOWN by default.
/// </summary>
public enum Facing {
	UP,
	DOWN,
}
