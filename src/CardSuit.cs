/// <summary>
/// The four card suits; NONE is set to -1 for no suit.
/// </summary>
public enum CardSuit {
	HEARTS,
	DIAMONDS,
	CLUBS,
	SPADES,
	NONE = -1,
}
