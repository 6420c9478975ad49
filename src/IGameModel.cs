/*
 * Contract for a two-player card game model. Init takes each player's card definitions, a round
 * count and a battlefield condition. StartGame and EndGame bracket play, and Step takes a time
 * delta. Players are indexed 0 and 1. Each player has deck, drawn, played and discard stacks,
 * which GetStack also reaches by StackID. Playing, drawing, discarding and timing out a turn
 * report back through callbacks instead of return values. The prevent_* switches, timer_scale and
 * award_delay can be set from outside.
 */
using System.Collections.Generic;
using System;

public interface IGameModel {
	GameEvents events { get; }
	Random random { get; }
	CountdownModel turn_timer { get; }

	bool is_game_over { get; }
	float game_time_elapsed { get; }
	int current_player_score { get; }
	int other_player_score { get; }

	int current_player_idx { get; }
	int next_round_opening_player_idx { get; set; }
	int round_idx { get; }
	int num_rounds { get; }
	int override_starting_player_idx { get; set; }
	bool prevent_discard { get; set; }
	bool prevent_play { get; set; }
	bool prevent_shuffle { get; set; }
	bool prevent_draw { get; set; }
	float timer_scale { get; set; }
	float award_delay { get; set; }

	PlayedModel player_0_played { get; }
	PlayedModel player_1_played { get; }
	PlayedModel current_player_played { get; }
	DeckModel player_0_deck { get; }
	DeckModel player_1_deck { get; }
	DrawnModel player_0_drawn { get; }
	DrawnModel player_1_drawn { get; }
	DiscardModel player_0_discard { get; }
	DiscardModel player_1_discard { get; }

	void Init(List<CardDef> player_0_cards, List<CardDef> player_1_cards, int num_rounds, BattlefieldCondition battlefield_condition);
	
	void StartGame();
	void EndGame();
	CardModel AddCard(CardDef def, Facing facing = Facing.DOWN, CardStyleID cardstyle = CardStyleID.DEFAULT);
	void RemoveCard(int id);
	void PlayCard(CardModel card, Action<bool> on_complete);
	void DrawFromPlayer(int player_idx, Action<List<CardModel>> on_complete);
	void DrawFromCurrentPlayer(Action<List<CardModel>> on_complete);
	List<CardModel> GetCards();
	CardStackModel GetStack(StackID stack_id);
	int GetScore(int player_idx);
	void TimeoutCurrentTurn(Action on_complete);
	void DiscardFromPlayer(CardModel card, int player_idx, Action<bool> on_complete);
	bool IsPlayerEligibleForDiscard(int player_idx);

	void Step(float dt);
}
