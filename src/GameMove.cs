/*
 * Stores a move as slot indices into the current player's drawn cards and runs it against a
 * LocalGameModel: an optional discard, then a play, then on_complete.
 */
using System;

public class GameMove
{
	/// <summary>
	/// -1 means no discard, as left by the one-argument constructor.
	/// </summary>
	public readonly int discard_slot_idx = -1;
	public readonly int play_slot_idx = -1;

	public GameMove (int play_slot_idx)
	{
		this.play_slot_idx = play_slot_idx;
	}

	public GameMove (int discard_slot_idx, int play_slot_idx)
	{
		this.discard_slot_idx = discard_slot_idx;
		this.play_slot_idx = play_slot_idx;
	}

	public void Execute (LocalGameModel game, Action on_complete = null)
	{
		// uses the indices to figure out the actual cards to act on .... 
		if (discard_slot_idx != -1) {
			game.DiscardFromPlayer (game.current_player_drawn.GetCards () [discard_slot_idx], game.current_player_idx, (bool is_discard_success) => {
				// The play card is looked up only inside the discard callback, after the discard
				// has run.
				game.PlayCard (game.current_player_drawn.GetCards () [play_slot_idx], (bool is_success) => {
					if (on_complete != null)
					on_complete ();
				});
			});
		} else {
			game.PlayCard (game.current_player_drawn.GetCards () [play_slot_idx], (bool is_success) => {
				if (on_complete != null)
				on_complete ();
			});
		}
	}
}
