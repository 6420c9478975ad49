/// <summary>
/// Gameplay tutorial steps, declared in order from START through DISCARD.
/// </summary>
public enum GameplayTutorialStep {
	START,
	PLAY_CARD,
	CLASH_WIN,
	INFO_MODULE,
	WAR,
	DISCARD,
}
