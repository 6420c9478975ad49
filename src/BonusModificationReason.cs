/// <summary>
/// Reasons a bonus can be modified: a normal change or shelling.
/// </summary>
public enum BonusModificationReason {
	NORMAL,
	SHELLING,
}
