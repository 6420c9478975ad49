/*
 * During a matchup, strips every skill from the opposing card after a flare, or completes at once
 * if it has none.
 */
using System;

namespace CardSkills {
	public class Disenchant : Skill {
		public Disenchant() { }

		public override void Init(CardModel card, int level, string extra = "") {
			base.Init(card, level, string.Empty);
		}

		public override void OnMatchup(CardModel opponent, IGameModel game, Action on_complete) {
			if (opponent.skills.Count > 0) {
				on_flare(() => { 
					opponent.ClearSkills();
					on_complete();
				});
			} else {
				on_complete();
			}
		}
	}
}
