/*
 * Adds level to this card's bonus in OnUnplayed, then flares and completes.
 */
using System;

namespace CardSkills {
	public class Upstart : Skill {

		public Upstart() { }

		public override void Init(CardModel card, int level, string extra = "") {
			base.Init(card, level, string.Empty);
		}

		public override void OnUnplayed(IGameModel game, Action on_complete) {
			card.bonus += level;
			on_flare(() => { on_complete(); });
		}
	}
}
