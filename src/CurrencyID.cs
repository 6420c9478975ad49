/// <summary>
/// Currencies gold, gems, gunpowder and cash; NONE is set to -1.
/// </summary>
public enum CurrencyID {
	GOLD,
	GEMS,
	GUNPOWDER,
	CASH,
	NONE = -1,
}
