/*
 * Before a matchup, swaps the opposing card for a card from the opposing player's drawn hand,
 * chosen by effective rank (def.rank plus bonus). Bully checks the lowest candidate, and Coerce,
 * through BullyCondition.HIGHEST, the highest. An optional color list from the extra string
 * narrows the candidates. The swap runs inside a flare and on_complete fires after it, or at once
 * if no card qualifies.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace CardSkills {
	public class Bully : Skill {
		public Bully() { }

		public Bully(BullyCondition cond) {
			this.cond = cond;
		}

		/// <summary>
		/// Defaults to LOWEST, which the parameterless constructor keeps.
		/// </summary>
		BullyCondition cond = BullyCondition.LOWEST;
		/// <summary>
		/// Stays null unless the extra string lists colors; null means every drawn card is a
		/// candidate and the color clause in the tests below never applies.
		/// </summary>
		List<CardColor> color_preferences;

		public override void Init(CardModel card, int level, string extra = "") {
			base.Init(card, level, string.Empty);

			SkillHelpers.ParseExtra(extra, null,
			                        colors => color_preferences = colors,
			                        null, null);
		}

		public override void OnBeforeMatchup(CardModel opponent, IGameModel game, Action on_complete) {
			DrawnModel opponents_drawn;
			PlayedModel opponents_played;

			// The opponent's own drawn and played stacks are picked from the stack the opponent
			// currently sits in.
			if (opponent.stack_id == StackID.PLAYER_0_PLAYED) {
				opponents_drawn = game.player_0_drawn;
				opponents_played = game.player_0_played;
			} else {
				opponents_drawn = game.player_1_drawn;
				opponents_played = game.player_1_played;
			}
			List<CardModel> candidates = new List<CardModel>(opponents_drawn.GetCards());
			if (color_preferences != null) {
				candidates = candidates.FindAll(card => color_preferences.Contains(card.def.color)).ToList();
			}
			// Sorted ascending by effective rank; equal ranks keep the order the cards have in the
			// drawn stack, looked up by id, so the choice is deterministic.
			candidates.Sort(delegate(CardModel a, CardModel b) {
				CardRank r_a = a.def.rank + a.bonus;
				CardRank r_b = b.def.rank + b.bonus;
				if (r_a > r_b) {
					return 1;
				} else if (r_a < r_b) {
					return -1;
				} else {
					List<CardModel> opponents_drawn_cards = opponents_drawn.GetCards();
					int idx_a = opponents_drawn_cards.FindIndex(x => x.id == a.id);
					int idx_b = opponents_drawn_cards.FindIndex(x => x.id == b.id);
					return idx_a.CompareTo(idx_b);
				}
			});

			CardModel qualified_card = null;

			int num_candidates = candidates.Count;
			// The list is ascending, so LOWEST uses the first element and HIGHEST the last.
			if (num_candidates > 0 && cond == BullyCondition.LOWEST) {
				CardModel lowest = candidates[0];
				// && binds tighter than ||, so the lowest card qualifies if the opponent's color
				// is outside a set preference list, or if even the lowest card outranks the
				// opponent; ranks 3, 5, 9 against an opponent of 4 give 3 > 4, false, so no swap.
				if (color_preferences != null && !color_preferences.Contains(opponent.def.color) || lowest.bonus + lowest.def.rank > opponent.bonus + opponent.def.rank) {
					qualified_card = lowest;
				}
			} else if (num_candidates > 0) {
				CardModel highest = candidates[num_candidates - 1];
				// Mirror of the LOWEST test: with ranks 3, 5, 9 against an opponent of 10, 9 < 10
				// holds and the 9 is swapped in.
				if (color_preferences != null && !color_preferences.Contains(opponent.def.color) || highest.bonus + highest.def.rank < opponent.bonus + opponent.def.rank) {
					qualified_card = highest;
				}
			}

			if (qualified_card != null) {
				on_flare(() => {
					opponents_drawn.SwapCards(qualified_card, opponent,
					                                                   () => { on_complete(); });
				});
			} else {
				on_complete();
			}
		}
	}

	/// <summary>
	/// Behaves like Bully but checks the highest candidate.
	/// </summary>
	public class Coerce : Bully {
		public Coerce(): base(BullyCondition.HIGHEST) { }
	}
}
