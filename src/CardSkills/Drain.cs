/*
 * In a matchup, adds level to this card's bonus and subtracts it from the opponent's, then flares
 * and completes.
 */
using System;

namespace CardSkills {
	public class Drain : Skill {
		public Drain() { }

		public override void Init(CardModel card, int level, string extra = "") {
			base.Init(card, level, String.Empty);
		}

		public override void OnMatchup(CardModel opponent, IGameModel game, Action on_complete) {
			card.bonus += level;
			opponent.bonus -= level;
			on_flare(on_complete);

		}
	}
}
