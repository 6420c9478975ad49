using System.Collections.Generic;

namespace PP {
	public static class I18N {
		/// <summary>
		/// Joins items that are already localized into one list for a sentence, e.g. "Jack, Queen,
		/// King". The separator is ", " in every language, so language_code does not change it.
		/// </summary>
		public static string LocalizeEnumeration(List<string> items, string language_code) {
			return string.Join(", ", items);
		}
	}
}
