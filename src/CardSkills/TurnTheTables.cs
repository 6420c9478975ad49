/*
 * On play, makes the opponent of the current player open the following rounds by setting
 * next_round_opening_player_idx at each round end, for three rounds.
 */
using System;

namespace CardSkills {
	public class TurnTheTables : Skill {
		IGameModel game;
		int opponent_idx;
		int proc_round_idx = -1;
		int duration = 3;

		public TurnTheTables() { }

		public override void Init(CardModel card, int level, string extra = "") {
			base.Init(card, level, string.Empty);
		}

		public override void OnPlay(IGameModel game, Action on_complete) {
			on_flare(() => { 
				// Playing it again while active drops the old subscription first, so the listener
				// is not registered twice.
				if (proc_round_idx != -1) {
					game.events.on_end_round -= OnEndRoundListener;
				}
				this.game = game;
				proc_round_idx = game.round_idx;
				opponent_idx = (game.current_player_idx == 0 ? 1 : 0);

				game.events.on_end_round += OnEndRoundListener;
				on_complete();
			});
		}

		void OnEndRoundListener(int round_idx) {
			// Played in round 4: the ends of rounds 4, 5 and 6 each set the opener, and at 6 (6 -
			// 4 = 2) the listener removes itself.
			if (round_idx - proc_round_idx >= duration - 1) {
				game.events.on_end_round -= OnEndRoundListener;
				proc_round_idx = -1;
			}
			game.next_round_opening_player_idx = opponent_idx;
		}
	}
}
