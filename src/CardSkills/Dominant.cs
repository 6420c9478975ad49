/*
 * On play, boosts cards of chosen ranks across the owner's deck, drawn hand and discard pile when
 * the score gap reaches a threshold. Dominant and Underdog differ only in which way the gap is
 * measured: WINNING uses own score minus the opponent's, LOSING the reverse. Ranks and threshold
 * come from the extra string through SkillHelpers.ParseExtra.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CardSkills {
	public class Dominant : Skill {
		List<CardRank> ranks_to_boost = new List<CardRank>();
		/// <summary>
		/// Stays 0 if the extra string gives no number, so an even score (gap 0) already triggers
		/// the boost.
		/// </summary>
		int proc_threshold;
		DominantCondition condition;

		public Dominant() { }
		public Dominant(DominantCondition cond) {
			condition = cond;
		}

		public override void Init(CardModel card, int level, string extra = "") {
			base.Init(card, level, string.Empty);

			SkillHelpers.ParseExtra(extra, ranks_to_boost => this.ranks_to_boost = ranks_to_boost, null, null,
			                        i => this.proc_threshold = i);
		}

		public override void OnPlay(IGameModel game, Action on_complete) {
			int friend_idx;
			int enemy_idx;
			DeckModel deck;
			DrawnModel drawn;
			DiscardModel discard;
			if (card.stack_id == StackID.PLAYER_0_PLAYED) {
				friend_idx = 0;
				enemy_idx = 1;
				deck = game.player_0_deck;
				drawn = game.player_0_drawn;
				discard = game.player_0_discard;
			} else {
				friend_idx = 1;
				enemy_idx = 0;
				deck = game.player_1_deck;
				drawn = game.player_1_drawn;
				discard = game.player_1_discard;
			}
			
			IEnumerable<CardModel> all_cards = deck.GetCards().Concat(drawn.GetCards().Concat(discard.GetCards()));
			int score_to_check = 0;
			if (condition == DominantCondition.WINNING) {
				score_to_check = game.GetScore(friend_idx) - game.GetScore(enemy_idx);
			} else {
				score_to_check = game.GetScore(enemy_idx) - game.GetScore(friend_idx);
			}
			// Example: threshold 2 and scores 5 to 3; as WINNING the gap is 2 and the boost
			// applies, as LOSING it is -2 and it does not.
			if (score_to_check >= proc_threshold) {
				foreach (CardModel c in all_cards) {
					if (ranks_to_boost.Contains(c.def.rank)) {
						// Each matching card gains level; the played stack is not among the three
						// stacks searched.
						c.bonus += level;
					}
				}
				on_flare(() => { on_complete(); });
			} else {
				on_complete();
			}
		}
	}

	public class Underdog: Dominant {
		public Underdog(): base(DominantCondition.LOSING) {
		}
	}
}
