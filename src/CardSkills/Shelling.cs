/*
 * On play, lowers by level the bonus of each card in the opponent's drawn hand that matches any
 * rank or rarity filter from the extra string. Matches are collected first; the penalty is applied
 * inside the flare through ModifyBonus with the SHELLING reason, and on_complete runs after that.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CardSkills {
	public class Shelling: Skill {
		/// <summary>
		/// One predicate per filter kind given; a card matches if any of them holds, and an empty
		/// list matches nothing.
		/// </summary>
		public List<Func<CardModel, bool>> conditions = new List<Func<CardModel, bool>>();

		public Shelling() { }

		public override void Init(CardModel card, int level, string extra = "") {
			base.Init(card, level, string.Empty);

			SkillHelpers.ParseExtra(extra, ranks_to_proc => conditions.Add(c => ranks_to_proc.Contains(c.def.rank)),
			                        null,
			                        rarities_to_proc => conditions.Add(c => rarities_to_proc.Contains(c.def.rarity)),
			                        null);
		}

		public override void OnPlay(IGameModel game, Action on_complete) {
			DrawnModel opponents_drawn;
			if (card.stack_id == StackID.PLAYER_0_PLAYED) {
				opponents_drawn = game.player_1_drawn;
			} else {
				opponents_drawn = game.player_0_drawn;
			}
			bool has_proc = false;
			List<CardModel> cards = opponents_drawn.GetCards();
			List<CardModel> matched_cards = new List<CardModel>();
			// The targets are the cards in hand when the skill triggers, since the penalty later
			// walks this fixed list.
			foreach (CardModel drawn_card in cards) {
				if (conditions.Any(f => f(drawn_card))) {
					matched_cards.Add(drawn_card);
				}
			}
			
			if (matched_cards.Count > 0) {
				on_flare(() => {
					foreach (CardModel c in matched_cards) {
						c.ModifyBonus(-level, BonusModificationReason.SHELLING);
					}
					on_complete();
				});
			} else {
				// No match means no flare and an immediate completion.
				on_complete();
			}
		}
	}
}
