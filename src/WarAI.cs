using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Plays one player's turns through the game model. After a short think it plays a drawn card:
/// with probability `difficulty` the one Heuristics picks, else a random one. When no drawn card
/// can win or war against the card to beat, a skilled pick discards the lowest card and plays the
/// card drawn in its place.
/// </summary>
public class WarAI {
	public bool is_paused = false;
	public bool can_discard = true;
	// A rank to play whenever a drawn card has it; CardRank.NONE leaves the choice to the AI.
	public CardRank force_card = CardRank.NONE;

	const float min_think_time = 1.0f;
	const float max_think_time = 2.0f;

	int player_idx;
	LocalGameModel game;
	float difficulty;
	Random random = new Random();
	float think_time_left = -1.0f;
	bool is_acting = false;

	public WarAI(int player_idx, LocalGameModel game, float difficulty) {
		this.player_idx = player_idx;
		this.game = game;
		this.difficulty = difficulty;
	}

	public void Step(float dt) {
		if (is_paused || is_acting || game.is_game_over || game.current_player_idx != player_idx
		    || game.current_player_drawn.GetNumCards() == 0) {
			return;
		}

		if (think_time_left < 0.0f) {
			think_time_left = min_think_time + (float)random.NextDouble() * (max_think_time - min_think_time);
		}
		think_time_left -= dt * game.timer_scale;
		if (think_time_left > 0.0f) {
			return;
		}

		is_acting = true;
		ChooseMove().Execute(game, () => {
			think_time_left = -1.0f;
			is_acting = false;
		});
	}

	GameMove ChooseMove() {
		List<CardModel> drawn = game.current_player_drawn.GetCards();
		// The card to beat is the opponent's newest played card, when it was played this turn.
		List<CardModel> to_beat = game.other_player_played.GetNumCards() > game.current_player_played.GetNumCards()
			? game.other_player_played.GetCards() : new List<CardModel>();

		int forced_idx = drawn.FindIndex(card => card.def.rank == force_card);
		if (force_card != CardRank.NONE && forced_idx != -1) {
			return new GameMove(forced_idx);
		}

		bool is_skilled = random.NextDouble() < difficulty;
		if (!is_skilled) {
			return new GameMove(drawn.IndexOf(Util.Choose(drawn)));
		}

		if (can_discard && !game.prevent_draw && to_beat.Count > 0 && game.IsPlayerEligibleForDiscard(player_idx)) {
			CardModel card_to_beat = to_beat.GetLast();
			int target = (int)card_to_beat.def.rank + card_to_beat.bonus;
			if (!card_to_beat.is_hiding_identity && drawn.All(card => (int)card.def.rank + card.bonus < target)) {
				CardModel lowest = drawn.OrderBy(card => (int)card.def.rank + card.bonus).First();
				// The replacement is drawn on top of the cards that stay.
				return new GameMove(drawn.IndexOf(lowest), drawn.Count - 1);
			}
		}
		return new GameMove(drawn.IndexOf(Heuristics.NaiveRankAndAlwaysWar(drawn, to_beat)));
	}
}
