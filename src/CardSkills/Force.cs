/*
 * Before a matchup, replaces the last card in the opponent's played stack with the top card of the
 * opponent's deck, inside a flare.
 */
using System;
using System.Collections.Generic;

namespace CardSkills {
	public class Force : Skill {
		bool has_activated = false;
		CardModel card_to_force;

		public Force() {
		}

		public override void Init(CardModel card, int level, string extra = "") {
			base.Init(card, level, string.Empty);
		}

		public override void OnBeforeMatchup(CardModel opponent, IGameModel game, Action on_complete) {
			PlayedModel opponent_played;
			DeckModel opponents_deck;

			if (card.stack_id == StackID.PLAYER_0_PLAYED) {
				opponent_played = game.player_1_played;
				opponents_deck = game.player_1_deck;
			} else {
				opponent_played = game.player_0_played;
				opponents_deck = game.player_0_deck;
			}
			List<CardModel> opponents_deck_cards = opponents_deck.GetCards();
			if (opponents_deck_cards.Count > 0) {
				// The deck's last element is its top, the same end DeckModel.DrawImpl draws from.
				CardModel top_card = opponents_deck_cards.GetLast();
				on_flare(() => {
					// The played card to replace is looked up when the flare runs, not when the
					// skill triggers.
					opponent_played.SwapCardsSerial(opponent_played.GetCards().GetLast(), top_card,
					                                                   () => { on_complete(); });
				});
			} else {
				// An empty deck gives nothing to force, so no flare plays.
				on_complete();
			}
		}
	}
}
