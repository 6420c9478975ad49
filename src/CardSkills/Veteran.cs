/*
 * Adds level to this card's bonus in OnDiscardCompanion, then flares and completes.
 */
using System;

namespace CardSkills {
	public class Veteran : Skill {

		public Veteran() { }

		public override void Init(CardModel card, int level, string extra = "") {
			base.Init(card, level, string.Empty);
		}

		public override void OnDiscardCompanion(IGameModel game, Action on_complete) {
			card.bonus += level;
			on_flare(() => { on_complete(); });
		}
	}
}
