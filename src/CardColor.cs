/// <summary>
/// Card colours red, blue and white; NONE is set to -1.
/// </summary>
public enum CardColor {
	RED,
	BLUE,
	WHITE,
	NONE = -1,
}
