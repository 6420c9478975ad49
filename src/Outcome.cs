/// <summary>
/// Outcomes win, loss, draw and forfeit; NONE is set to -1.
/// </summary>
public enum Outcome {
	WIN,
	LOSS,
	DRAW,
	FORFEIT,
	NONE = -1,
}
