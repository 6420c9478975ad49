/*
 * When this card wins, gives a bonus of level to every card of the affected colors in its owner's
 * deck, drawn hand and discard pile.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CardSkills {
	public class TeamPlayer : Skill {

		/// <summary>
		/// Set to this card's own color in Init; a color list in the extra string replaces it
		/// rather than adding to it.
		/// </summary>
		List<CardColor> affected_colors;

		public TeamPlayer() { }

		public override void Init(CardModel card, int level, string extra = "") {
			base.Init(card, level, string.Empty);
			affected_colors = new List<CardColor>() { card.def.color };

			SkillHelpers.ParseExtra(extra, null,
			                        (colors) => affected_colors = colors,
			                        null, null);
		}

		public override void OnWin(CardModel opponent, IGameModel game) {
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
			
			IEnumerable<CardModel> all_cards = deck.GetCards().Concat(drawn.GetCards().Concat(discard.GetCards()));
			foreach (CardModel c in all_cards) {
				if (affected_colors.Contains(c.def.color)) {
					c.bonus += level;
				}
			}
			// OnWin takes no completion callback, so the flare is started with an empty one.
			on_flare(() => { });
		}
	}
}
