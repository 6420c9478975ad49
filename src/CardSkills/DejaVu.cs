/*
 * Before a matchup, replaces the opposing played card with the card at index 0 of the opponent's
 * discard pile, inside a flare.
 */
using System;
using System.Collections.Generic;

namespace CardSkills {
	public class DejaVu : Skill {
		public DejaVu() { }

		public override void Init(CardModel card, int level, string extra = "") {
			base.Init(card, level, string.Empty);
		}
		
		public override void OnBeforeMatchup(CardModel opponent, IGameModel game, Action on_complete) {
			PlayedModel opponents_played;
			DiscardModel opponents_discard;

			// Sides come from this card's own played stack: if it is player 0's, the opponent is
			// player 1.
			if (card.stack_id == StackID.PLAYER_0_PLAYED) {
				opponents_discard = game.player_1_discard;
				opponents_played = game.player_1_played;
			} else {
				opponents_discard = game.player_0_discard;
				opponents_played = game.player_0_played;
			}
			// The list is read before the flare, but its element is taken inside the flare
			// callback.
			List<CardModel> opponents_discarded_cards = opponents_discard.GetCards();
			if (opponents_discarded_cards.Count > 0) {

				on_flare(() => {
					CardModel last_discarded_card = opponents_discarded_cards[0];
					opponents_played.SwapCards(opponent, last_discarded_card, 
					                      () => { on_complete(); });
				});
			} else {
				// An empty discard pile means no swap and no flare.
				on_complete();
			}
		}
	}
}
