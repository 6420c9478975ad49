/// <summary>
/// Rarities common, uncommon and rare; NONE is -1. UILevelStars picks its star sprite from this.
/// </summary>
public enum Rarity {
	COMMON,
	UNCOMMON,
	RARE,
	NONE = -1,
}
