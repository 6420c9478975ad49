/*
 * On play, raises this card's bonus by level for each card in its owner's discard pile that meets
 * a condition built from the extra string.
 */
using System;

namespace CardSkills {
	public class Morbid : Skill {
		/// <summary>
		/// Matches nothing until Init replaces it; each ParseExtra callback overwrites it, so only
		/// the last filter set takes effect.
		/// </summary>
		public Func<CardModel, bool> condition = (a) => false;

		public Morbid() { }

		public override void Init(CardModel card, int level, string extra = "") {
			base.Init(card, level, string.Empty);

			SkillHelpers.ParseExtra(extra, ranks_to_proc => { condition = c => ranks_to_proc.Contains(c.def.rank); },
			                        colors_to_proc => { condition = c => colors_to_proc.Contains(c.def.color); },
			                        rarities_to_proc => { condition = c => rarities_to_proc.Contains(c.def.rarity); },
			                        null);
		}

		public override void OnPlay(IGameModel game, Action on_complete) {
			DiscardModel discard;
			if (card.stack_id == StackID.PLAYER_0_PLAYED) {
				discard = game.player_0_discard;
			} else {
				discard =  game.player_1_discard;
			}
			int num_valid = discard.GetCards().FindAll(candidate => condition(candidate)).Count;
			// Level 2 with 3 matching discards adds 6; with none it adds 0, but the flare still
			// runs.
			card.bonus += level * num_valid;

			on_flare(() => { on_complete(); });
		}
	}
}
