/// <summary>
/// Card style identifiers: only DEFAULT, plus NONE set to -1.
/// </summary>
public enum CardStyleID {
	DEFAULT,
	NONE = -1,
}
