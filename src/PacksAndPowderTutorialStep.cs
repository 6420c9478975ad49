/// <summary>
/// Packs-and-powder tutorial steps, declared in order from START through UPGRADE_CARD.
/// </summary>
public enum PacksAndPowderTutorialStep {
	START,
	BUY_PACK,
	EQUIP_CARD,
	DECOMMISSION_CARD,
	UPGRADE_CARD,
}
