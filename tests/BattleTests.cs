/*
 * Checks that a whole game between two AIs runs to its end and leaves a consistent state. Two
 * decks are built from the card database, a seeded LocalGameModel is started under a muddy
 * condition, and two WarAI players are stepped with the game at a fixed 1/60 s step. Events record
 * the winner and each ended round for the asserts after the loop.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class BattleTests {
  [Fact]
  public void TwoAIsPlayAWholeGameOverTheCardDatabase() {
    var store = new CardDefStore(Harness.DataPath("cards.db"));
    List<CardDef> player_deck = WarProfileModel.starting_deck_card_ids.Select(id => store.Get(id)).ToList();
    List<CardDef> grunt_deck = new[] { "2B_MCNALLYS_GRUNT_1", "3B_MCNALLYS_GRUNT_1", "4B_MCNALLYS_GRUNT_1", "5B_MCNALLYS_GRUNT_1",
      "6B_MCNALLYS_GRUNT_1", "7B_MCNALLYS_GRUNT_1", "8B_MCNALLYS_GRUNT_1", "9B_MCNALLYS_GRUNT_1", "10B_MCNALLYS_GRUNT_1",
      "11B_ALBION_STAFF_SERGEANT_1", "12B_ALBION_SERGEANT_FIRST_CLASS_1", "13B_ALBION_MASTER_SERGEANT_1",
      "14B_MASTER_SERGEANT_MCNALLY_1" }.Select(store.Get).ToList();

    var game = new LocalGameModel(store, 1234);
    game.Init(player_deck, grunt_deck, 13, new Muddy(1, CardRank.TEN));
    var ai_0 = new WarAI(0, game, 1.0f);
    var ai_1 = new WarAI(1, game, 0.5f);
    int? winner = null;
    var rounds_ended = new List<int>();
    game.events.on_end_game += w => winner = w;
    game.events.on_end_round += r => rounds_ended.Add(r);

    game.StartGame();
    // 60 * 60 * 20 = 72000 frames of 1/60 s each, which is 20 minutes of game time; the loop also
    // stops as soon as the game reports it is over.
    for (int frame = 0; frame < 60 * 60 * 20 && !game.is_game_over; frame++) {
      ai_0.Step(1 / 60f);
      ai_1.Step(1 / 60f);
      game.Step(1 / 60f);
    }

    Assert.True(game.is_game_over);
    // The expected winner is -1 when the scores are level, so on a tie the on_end_game event must
    // pass -1.
    int expected = game.GetScore(0) > game.GetScore(1) ? 0 : game.GetScore(1) > game.GetScore(0) ? 1 : -1;
    Assert.Equal(expected, winner);
    // Rounds must end in order, numbered 0, 1, 2 and on with no gaps or repeats.
    Assert.Equal(Enumerable.Range(0, rounds_ended.Count), rounds_ended);
    Assert.Equal(26, game.GetCards().Count);
    // Every card must still be in one of the eight stacks, so none is lost or counted twice.
    int in_stacks = new CardStackModel[] { game.player_0_deck, game.player_1_deck, game.player_0_drawn, game.player_1_drawn,
      game.player_0_played, game.player_1_played, game.player_0_discard, game.player_1_discard }.Sum(s => s.GetNumCards());
    Assert.Equal(26, in_stacks);
    Assert.Contains(game.move_list, m => m.player_idx == 0 && m.name == "play");
    Assert.Contains(game.move_list, m => m.player_idx == 1 && m.name == "play");
  }
}
