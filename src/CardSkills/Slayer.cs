/*
 * Supplies this card as the outcome override of a matchup when the opponent matches any rank,
 * color or rarity filter from the extra string.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CardSkills {
	public class Slayer : Skill {
		public List<Func<CardModel, bool>> conditions = new List<Func<CardModel, bool>>();
		public Slayer() { }

		public override void Init(CardModel card, int level, string extra = "") {
			base.Init(card, level, string.Empty);

			SkillHelpers.ParseExtra(extra, ranks_to_slay => conditions.Add(c => ranks_to_slay.Contains(c.def.rank)),
			                        colors_to_slay => conditions.Add(c => colors_to_slay.Contains(c.def.color)),
			                        rarities_to_slay => conditions.Add(c => rarities_to_slay.Contains(c.def.rarity)),
			                        null);
		}

		public override void OnTestOutcomeOverride(CardModel opponent, IGameModel game, Action<CardModel> on_complete) {
			// On a match it flares and hands this card to on_complete; otherwise it passes null,
			// and with no filters it always passes null.
			if (conditions.Any(condition => condition(opponent))) {
				on_flare(() => { on_complete(card); });
			} else {
				on_complete(null);
			}
		}
	}
}
