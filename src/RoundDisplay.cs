/*
 * Shows the round now in progress against the total, updated each time a round ends.
 */
using UnityEngine;
using TMPro;
using I2.Loc;
using DG.Tweening;

public class RoundDisplay : MonoBehaviour {

	public TextMeshProUGUI text;
	
	private IGameModel game;

	public void Init(IGameModel game)
	{
		this.game = game;
		SyncText(1);

		game.events.on_end_round += (int round_idx) => {
			// round_idx counts from 0 and names the round that just ended, so index 2 shows round
			// 4.
			int round_num = round_idx + 1;
			int round_in_prog = round_num + 1;
			SyncText(round_in_prog);
		};
	}

	void SyncText(int round_num)
	{
		// Clamped to the total, so after the final round it shows 13/13, not 14/13.
		text.text = ScriptLocalization.Get("ROUND_DISPLAY_LABEL") + " " + Mathf.Min(round_num, game.num_rounds) + "/" + game.num_rounds;
	}
}
