/*
 * Lets this card trade places with a random card in the opponent's drawn hand just before a
 * matchup, announcing the trade with a flare first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CardSkills {
	public class BaitAndSwitch : Skill {

		public BaitAndSwitch() { }

		public override void Init(CardModel card, int level, string extra = "") {
			base.Init(card, level, string.Empty);
		}

		public override void OnBeforeMatchup(CardModel opponent, IGameModel game, Action on_complete) {
			DrawnModel opponents_drawn;
			PlayedModel opponents_played;
			
			if (opponent.stack_id == StackID.PLAYER_0_PLAYED) {
				opponents_drawn = game.player_0_drawn;
				opponents_played = game.player_1_played;
			} else {
				opponents_drawn = game.player_1_drawn;
				opponents_played = game.player_0_played;
			}
			List<CardModel> drawn_cards = opponents_drawn.GetCards();
			if (drawn_cards.Count > 0) {
				// game.random picks an index in 0..Count-1, so with 3 drawn cards any of indices
				// 0, 1 or 2 can be chosen.
				int idx = game.random.Next(drawn_cards.Count);
				CardModel drawn_card = drawn_cards[idx];
				on_flare(() => {
					opponents_drawn.SwapCards(drawn_card, card, 
					                                           () => { on_complete(); });
				});
			} else {
				// An empty hand gives nothing to trade, so the flare is skipped and the matchup
				// proceeds at once.
				on_complete();
			}
		}
	}
}
