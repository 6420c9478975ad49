/// <summary>
/// Sort keys: rank, rarity, level, name or colour.
/// </summary>
public enum SortModes {
	RANK,
	RARITY,
	LEVEL,
	NAME,
	COLOR,
}
