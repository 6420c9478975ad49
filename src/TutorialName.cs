/// <summary>
/// Names of each tutorial.
/// </summary>
public enum TutorialName {
	GAMEPLAY,
	BATTLEFIELD_CONDITIONS,
	PVP,
	PACKS_AND_POWDER,
}
