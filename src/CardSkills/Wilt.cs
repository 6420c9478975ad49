/*
 * During a matchup, subtracts level from the opponent's bonus if it matches a rarity filter from
 * the extra string or, when none is given, has the opposite color.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CardSkills {
	public class Wilt : Skill {
		public List<Func<CardModel, bool>> conditions = new List<Func<CardModel, bool>>();
		CardColor opposite_color;

		public Wilt() { }

		public override void Init(CardModel card, int level, string extra = "") {
			base.Init(card, level, string.Empty);

			SkillHelpers.ParseExtra(extra, null, null, rarities => conditions.Add(candidate => rarities.Contains(candidate.def.rarity)), null);
			// Fallback: a BLUE card targets RED and any other color targets BLUE.
			if (conditions.Count == 0) {
				CardColor opposite_color = card.def.color == CardColor.BLUE ? CardColor.RED : CardColor.BLUE;
				conditions.Add(candidate => candidate.def.color == opposite_color);
			}
		}

		public override void OnMatchup(CardModel opponent, IGameModel game, Action on_complete) {
			if (conditions.Any(cond => cond(opponent))) {
				opponent.bonus -= level;
				on_flare(() => { on_complete(); });
			} else {
				// A non-matching opponent is left alone and no flare plays.
				on_complete();
			}
		}
	}
}
