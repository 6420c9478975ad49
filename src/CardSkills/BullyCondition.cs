/*
 * Two choices, HIGHEST or LOWEST, for BullyCondition in the CardSkills namespace.
 */
namespace CardSkills {
	public enum BullyCondition {
		HIGHEST,
		LOWEST,
	}
}
