/*
 * On play, gives every card of this card's color in its owner's deck, drawn hand and discard pile
 * a bonus of level, then flares.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CardSkills {
	public class Paragon : Skill {

		public Paragon() { }

		public override void Init(CardModel card, int level, string extra = "") {
			base.Init(card, level, string.Empty);
		}

		public override void OnPlay(IGameModel game, Action on_complete) {
			DeckModel deck;
			DrawnModel drawn;
			DiscardModel discard;

			if (card.stack_id == StackID.PLAYER_0_PLAYED) {
				deck = game.player_0_deck;
				drawn = game.player_0_drawn;
				discard = game.player_0_discard;
			} else {
				deck = game.player_1_deck;
				drawn = game.player_1_drawn;
				discard = game.player_1_discard;
			}
			
			// Cards in the played stack are not searched, so cards already on the table gain
			// nothing here.
			IEnumerable<CardModel> all_cards = deck.GetCards().Concat(drawn.GetCards().Concat(discard.GetCards()));
			foreach (CardModel c in all_cards) {
				if (c.def.color == card.def.color) {
					c.bonus += level;
				}
			}
			on_flare(() => { on_complete(); });
		}
	}
}
