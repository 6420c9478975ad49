/*
 * Checks the rules of LocalGameModel on stacked decks built by Harness: matchups and scoring, ties
 * going to war, the end of the game, discards, turn timeouts and battlefield conditions. Since
 * Harness reverses each list before Init, the first rank listed is drawn first, and the first
 * three make the opening hand. Each test plays cards by rank with Harness.Play, which steps the
 * game until the play resolves, and then inspects piles, scores and counters.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using static Harness;

public class RulesTests {
  static List<CardDef> Deck(params CardRank[] ranks) {
    // Each rank becomes a red common card with no skill and a fresh def id.
    return ranks.Select(r => Def(r)).ToList();
  }

  static List<CardDef> Colored(CardColor first, CardColor second) {
    // The two TWOs carry the colors under test and fill hand slots 0 and 1; the red THREEs behind
    // them are only filler.
    return new List<CardDef> { Def(CardRank.TWO, first), Def(CardRank.TWO, second), Def(CardRank.THREE, CardColor.RED), Def(CardRank.THREE, CardColor.RED) };
  }

  [Fact]
  public void HigherRankPlusBonusWinsAndTheWinnerScoresTheLosersRanks() {
    var game = Start(Deck(CardRank.FIVE, CardRank.TWO, CardRank.TWO, CardRank.TWO, CardRank.TWO),
                     Deck(CardRank.THREE, CardRank.TWO, CardRank.TWO, CardRank.TWO, CardRank.TWO));
    Play(game, CardRank.FIVE);
    Play(game, CardRank.THREE);

    // FIVE beats THREE, and the winner scores the loser's rank, 3, not their own 5.
    Assert.Equal(3, game.GetScore(0));
    Assert.Equal(0, game.GetScore(1));
    Assert.Equal(0, game.player_0_played.GetNumCards() + game.player_1_played.GetNumCards());
    // Both cards go to the winner's discard pile, the winner's own card first.
    Assert.Equal(new List<CardRank> { CardRank.FIVE, CardRank.THREE }, Ranks(game.player_0_discard));
    Assert.Equal(1, game.round_idx);
    // The second round is opened by the other player.
    Assert.Equal(1, game.current_player_idx);

    var low = new CardModel(game.GetCards()[0]) { bonus = 0 };
    var high = new CardModel(game.GetCards()[0]) { bonus = 1 };
    // Two copies of the same def differ only in bonus, so the bonus of 1 decides the matchup.
    Assert.Same(high, LocalGameModel.TestMatchup(low, high));
    // Equal cards give null, the tie case.
    Assert.Null(LocalGameModel.TestMatchup(low, new CardModel(low)));
  }

  [Fact]
  public void ATieGoesToWarAndTheNextMatchupTakesEveryPlayedCard() {
    var game = Start(Deck(CardRank.SEVEN, CardRank.TWO, CardRank.FOUR, CardRank.FOUR, CardRank.FOUR, CardRank.FOUR),
                     Deck(CardRank.SEVEN, CardRank.NINE, CardRank.FOUR, CardRank.FOUR, CardRank.FOUR, CardRank.FOUR));
    var wars = new List<int>();
    game.events.on_war += t => wars.Add(t);
    Play(game, CardRank.SEVEN);
    Play(game, CardRank.SEVEN);

    // The SEVENs tie, so on_war fires once with the argument 1, the round does not advance and
    // both cards stay on the table.
    Assert.Equal(new List<int> { 1 }, wars);
    Assert.True(game.is_war);
    Assert.Equal(0, game.round_idx);
    Assert.Equal(2, game.player_0_played.GetNumCards() + game.player_1_played.GetNumCards());

    Play(game, CardRank.TWO);
    Play(game, CardRank.NINE);
    Assert.False(game.is_war);
    // NINE beats TWO, and player 1 scores the loser's ranks from both matchups: 7 + 2 = 9, taking
    // all four cards.
    Assert.Equal(7 + 2, game.GetScore(1));
    Assert.Equal(4, game.player_1_discard.GetNumCards());
    Assert.Equal(1, game.round_idx);
  }

  [Fact]
  public void TheGameEndsAfterTheLastRoundOrWhenAPlayerRunsOutOfCards() {
    // With one round, the game is over as soon as the first matchup is resolved.
    var game = Start(Deck(CardRank.FIVE, CardRank.TWO, CardRank.TWO), Deck(CardRank.THREE, CardRank.TWO, CardRank.TWO), 1);
    int? winner = null;
    game.events.on_end_game += w => winner = w;
    Play(game, CardRank.FIVE);
    Play(game, CardRank.THREE);
    Assert.True(game.is_game_over);
    Assert.Equal(0, winner);

    // Player 1's deck holds only THREE, so after the first matchup that player has no cards left
    // and the game ends there.
    var out_of_cards = Start(Deck(CardRank.FIVE, CardRank.TWO, CardRank.TWO), Deck(CardRank.THREE));
    winner = null;
    out_of_cards.events.on_end_game += w => winner = w;
    Play(out_of_cards, CardRank.FIVE);
    Play(out_of_cards, CardRank.THREE);
    Assert.True(out_of_cards.is_game_over);
    Assert.Equal(0, winner);

    var even = Start(Deck(CardRank.FIVE), Deck(CardRank.FIVE));
    even.events.on_end_game += w => winner = w;
    even.EndGame();
    // Ending at 0 to 0 reports -1 as the winner.
    Assert.Equal(-1, winner);
  }

  [Fact]
  public void OnlyTheCurrentPlayerDiscardsOncePerTurnAndTheHandIsRefilled() {
    // Player 0 opens with TWO, KING (veteran at level 2) and FOUR; NINE is the next card to draw.
    var game = Start(new List<CardDef> { Def(CardRank.TWO), Def(CardRank.KING, CardColor.RED, Skill("veteran", 2)), Def(CardRank.FOUR), Def(CardRank.NINE), Def(CardRank.TWO) },
                     Deck(CardRank.THREE, CardRank.FOUR, CardRank.FIVE, CardRank.SIX));
    CardModel two = game.player_0_drawn.GetCards()[0];
    CardModel king = game.player_0_drawn.GetCards()[1];
    bool? refused = null;
    game.DiscardFromPlayer(game.player_1_drawn.GetCards()[0], 1, ok => refused = ok);
    // It is player 0's turn, so player 1's discard is refused through the callback.
    Assert.False(refused);

    bool? discarded = null;
    Assert.True(game.IsPlayerEligibleForDiscard(0));
    game.DiscardFromPlayer(two, 0, ok => discarded = ok);
    Assert.True(discarded);
    Assert.Equal(new List<CardRank> { CardRank.TWO }, Ranks(game.player_0_discard));
    // The discarded TWO is replaced from the top of the deck, so the hand becomes KING, FOUR,
    // NINE.
    Assert.Equal(new List<CardRank> { CardRank.KING, CardRank.FOUR, CardRank.NINE }, Ranks(game.player_0_drawn));
    // After the discard, the KING with veteran at level 2 has a bonus of 2.
    Assert.Equal(2, king.bonus);
    // One discard per turn: the same player is no longer eligible.
    Assert.False(game.IsPlayerEligibleForDiscard(0));
  }

  [Fact]
  public void ATimedOutTurnPlaysADrawnCardForThePlayer() {
    var game = Start(Deck(CardRank.FIVE, CardRank.SIX, CardRank.SEVEN, CardRank.EIGHT), Deck(CardRank.TWO, CardRank.THREE, CardRank.FOUR));
    var timeouts = new List<int>();
    game.events.on_turn_timeout += p => timeouts.Add(p);
    game.Step(6.9f);
    Assert.Equal(0, game.player_0_played.GetNumCards());
    // The turn time lies between 6.9 and 7.1 seconds; the next short step resolves the card played
    // for the player.
    game.Step(0.2f);
    game.Step(0.01f);

    Assert.Equal(new List<int> { 0 }, timeouts);
    Assert.Equal(1, game.player_0_played.GetNumCards());
    Assert.Equal(3, game.player_0_drawn.GetNumCards());
    Assert.Equal(1, game.current_player_idx);
    // The turn passed to player 1, whose timer was started again and has counted down only a
    // little.
    Assert.InRange(game.turn_timer.time, 6.5f, 7.0f);
  }

  [Fact]
  public void BattlefieldConditionsChangeTheDecksAtTheStart() {
    var muddy = Start(Deck(CardRank.TEN, CardRank.NINE, CardRank.TWO, CardRank.TWO), Deck(CardRank.JACK, CardRank.TWO, CardRank.TWO, CardRank.TWO), 13, new Muddy(2, CardRank.TEN));
    // Muddy(2, TEN) gives -2 to the TEN and to player 1's higher JACK, while the NINE keeps 0.
    Assert.Equal(new[] { -2, 0 }, muddy.player_0_drawn.GetCards().Take(2).Select(c => c.bonus));
    Assert.Equal(-2, muddy.player_1_drawn.GetCards()[0].bonus);

    var fog = Start(Deck(CardRank.TWO, CardRank.TWO, CardRank.TWO, CardRank.TWO), Deck(CardRank.SIX, CardRank.SEVEN, CardRank.TWO, CardRank.TWO), 13, new Fog(CardRank.SIX));
    // Under Fog(SIX), the SIX is given SecretsAndLies and the SEVEN is not.
    Assert.Equal(new[] { true, false }, fog.player_1_drawn.GetCards().Take(2).Select(c => c.skills.Any(s => s is CardSkills.SecretsAndLies)));

    var plague = Start(Deck(CardRank.QUEEN, CardRank.TWO, CardRank.TWO, CardRank.TWO), Deck(CardRank.QUEEN, CardRank.TWO, CardRank.TWO, CardRank.TWO), 13, new Plague(CardRank.QUEEN, 3));
    // Plague(QUEEN, 3) gives player 0's QUEEN -3 but leaves player 1's QUEEN at 0.
    Assert.Equal(new[] { -3, 0 }, plague.player_0_drawn.GetCards().Take(2).Select(c => c.bonus));
    Assert.Equal(0, plague.player_1_drawn.GetCards()[0].bonus);

    var darkness = Start(Deck(CardRank.TWO, CardRank.TWO, CardRank.TWO, CardRank.TWO), Colored(CardColor.BLUE, CardColor.RED), 13, new Darkness(2));
    // Darkness(2) raises the BLUE TWO by 2 and leaves the RED one at 0.
    Assert.Equal(new[] { 2, 0 }, darkness.player_1_drawn.GetCards().Take(2).Select(c => c.bonus));

    var bright = Start(Deck(CardRank.TWO, CardRank.TWO, CardRank.TWO, CardRank.TWO), Colored(CardColor.WHITE, CardColor.BLUE), 13, new Bright(1));
    // Bright(1) raises the WHITE TWO by 1 and leaves the BLUE one at 0.
    Assert.Equal(new[] { 1, 0 }, bright.player_1_drawn.GetCards().Take(2).Select(c => c.bonus));

    var advantage = Start(Deck(CardRank.TWO, CardRank.TWO, CardRank.TWO, CardRank.TWO), Deck(CardRank.FOUR, CardRank.FIVE, CardRank.SIX, CardRank.SIX), 13, new Advantage(CardRank.FOUR, 2));
    // Advantage(FOUR, 2) raises player 1's FOUR by 2 and leaves the FIVE at 0.
    Assert.Equal(new[] { 2, 0 }, advantage.player_1_drawn.GetCards().Take(2).Select(c => c.bonus));
  }
}
