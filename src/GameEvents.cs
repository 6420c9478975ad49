/*
 * Public delegate fields through which game code announces card, turn, round, game, matchup and
 * war events, and to which listeners attach handlers. Most fields start as empty anonymous
 * methods, so they can be invoked before anyone subscribes.
 */
using Common;

//Game events
public class GameEvents
{
    /// <summary>
    /// Has no initializer, so it stays null until a handler is assigned and must be null-checked
    /// before invoking.
    /// </summary>
    public GameEvents.OnAddCardFun on_add_card;
    public delegate void OnAddCardFun(CardModel data);
    public GameEvents.OnRemoveCardFun on_remove_card;
    public delegate void OnRemoveCardFun(CardModel data);

    /// <summary>
    /// The empty default lets += chain handlers onto a non-null delegate, while = replaces every
    /// handler.
    /// </summary>
    public GameEvents.OnGamePlayCardFun on_play_card = delegate (CardModel played, int player_idx)
    {
    };
    public delegate void OnGamePlayCardFun(CardModel played, int player_idx);

    public GameEvents.OnEndTurnFun on_end_turn = delegate (int _)
    {
    };
    public delegate void OnEndTurnFun(int player_idx);

    public GameEvents.OnEndRoundFun on_end_round = delegate (int _)
    {
    };
    public delegate void OnEndRoundFun(int round_idx);

    public GameEvents.OnStartGameFun on_start_game = delegate (int _)
    {
    };
    public delegate void OnStartGameFun(int opener_idx);

    public GameEvents.OnEndGameFun on_end_game = delegate (int _)
    {
    };
    public delegate void OnEndGameFun(int winner_idx);

    public GameEvents.OnTurnTimeoutFun on_turn_timeout = delegate (int _)
    {
    };
    public delegate void OnTurnTimeoutFun(int player_idx);

    public GameEvents.OnMatchupFun on_matchup = delegate (CardModel a, CardModel b)
    {
    };
    public delegate void OnMatchupFun(CardModel a, CardModel b);

    public GameEvents.OnWarFun on_war = delegate (int _)
    {
    };
    public delegate void OnWarFun(int turn_idx);
}
