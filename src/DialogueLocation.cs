/// <summary>
/// Where dialogue is placed: at the bottom or on the left.
/// </summary>
public enum DialogueLocation {
	BOTTOM,
	LEFT,
}
