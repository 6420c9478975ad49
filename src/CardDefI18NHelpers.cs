using I2.Loc;

/// <summary>
/// A card's name and description, from the terms named after its personality.
/// </summary>
public static class CardDefI18NHelpers {
	public static string GetName(CardDef def) {
		return ScriptLocalization.Get(def.personality + "_NAME");
	}

	/// <summary>
	/// Personalities that span many ranks have one description per rank (ALBION_PAGE_DESCRIPTION_ACE),
	/// those that grow have one per level (NURSE_DESCRIPTION_2); the others have just one.
	/// </summary>
	public static string GetDescription(CardDef def) {
		string term = def.personality + "_DESCRIPTION";
		foreach (string candidate in new[] { term + "_" + def.rank, term + "_" + def.level }) {
			var property = typeof(ScriptLocalization).GetProperty(candidate);
			if (property != null) {
				return (string)property.GetValue(null);
			}
		}
		return ScriptLocalization.Get(term);
	}
}
