namespace CardSkills {
	/// <summary>
	/// Whether Dominant triggers on this player's lead or on how far it is behind.
	/// </summary>
	public enum DominantCondition {
		WINNING = 0,
		LOSING,
	}
}
