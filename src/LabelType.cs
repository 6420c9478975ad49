/// <summary>
/// Label formats: a fraction or a percentage.
/// </summary>
public enum LabelType {
	FRACTION,
	PERCENT,
}
