/// <summary>
/// A named game action by one player, carrying a card definition id, a slot index and the game time
/// it was issued at.
/// </summary>
public class GameCommand {
	public string name;
	public long card_def_id;
	public int slot_idx;
	public float game_time;
	public int player_idx;

	public GameCommand(string name, int player_idx, long card_def_id, int slot_idx, float game_time) {
		this.name = name;
		this.player_idx = player_idx;
		this.card_def_id = card_def_id;
		this.slot_idx = slot_idx;
        this.game_time = game_time;
	}
}
