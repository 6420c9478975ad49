/// <summary>
/// Card ranks valued 2 to 14, with jack to ace at 11–14; NONE is -1.
/// </summary>
public enum CardRank {
	TWO = 2,
	THREE = 3,
	FOUR = 4,
	FIVE = 5,
	SIX = 6,
	SEVEN = 7,
	EIGHT = 8,
	NINE = 9,
	TEN = 10,
	JACK = 11,
	QUEEN = 12,
	KING = 13,
	ACE = 14,
	NONE = -1,
}
