/*
 * On play, adds level to the bonus of every card currently in its owner's drawn hand, then flares.
 */
using System;

namespace CardSkills {
	public class PreventiveMedicine : Skill {
		public PreventiveMedicine() { }

		public override void Init(CardModel card, int level, string extra = "") {
			base.Init(card, level, string.Empty);
		}

		public override void OnPlay(IGameModel game, Action on_complete) {
			DrawnModel drawn;
			if (card.stack_id == StackID.PLAYER_0_PLAYED) {
				drawn = game.player_0_drawn;
			} else {
				drawn = game.player_1_drawn;
			}
			// An empty hand still gets the flare.
			foreach (CardModel c in drawn.GetCards()) {
				c.bonus += level;
			}
			on_flare(() => { on_complete(); });
		}

		
	}
}
