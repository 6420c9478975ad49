/*
 * Checks each card skill by playing short two-player games and asserting scores, bonuses, skill
 * lists or card positions. Each case builds player 0's and player 1's decks with Fill, Deck or
 * Deck3, starts a game, then plays cards by rank. The order of Play calls must match whose turn it
 * is, and turns do not strictly alternate: in the dominant case player 1 plays twice in a row. In
 * every traced round here, the winner's score grows by the rank of the losing card.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using static Harness;

/// <summary>
/// Each skill where it changes a result, grouped by the moment it acts.
/// </summary>
public class SkillTests {
  /// <summary>
  /// The skilled card goes first in the list, and each remaining rank becomes a plain card from
  /// Def's defaults. With no extra ranks, the deck holds only that card.
  /// </summary>
  static List<CardDef> Fill(CardDef top, params CardRank[] rest) {
    var deck = new List<CardDef> { top };
    deck.AddRange(rest.Select(r => Def(r)));
    return deck;
  }

  [Fact]
  public void MatchupSkillsTurnTheOutcome() {
    // Drain: 5 + 2 beats 6 - 2.
    var drain = Start(Fill(Def(CardRank.FIVE, CardColor.RED, Skill("drain", 2)), CardRank.TWO, CardRank.TWO), Fill(Def(CardRank.SIX), CardRank.TWO, CardRank.TWO));
    Play(drain, CardRank.FIVE);
    Play(drain, CardRank.SIX);
    // 5 + 2 = 7 beats 6 - 2 = 4, so player 0 wins and scores the losing six's rank, 6.
    Assert.Equal(6, drain.GetScore(0));

    // Nemesis: +2 against a blue card only.
    var nemesis = Start(Fill(Def(CardRank.FIVE, CardColor.RED, Skill("nemesis", 2, "BLUE")), CardRank.TWO, CardRank.TWO), Fill(Def(CardRank.SIX, CardColor.BLUE), CardRank.TWO, CardRank.TWO));
    Play(nemesis, CardRank.FIVE);
    Play(nemesis, CardRank.SIX);
    // The blue six turns the bonus on, so 7 beats 6 and player 0 again scores 6.
    Assert.Equal(6, nemesis.GetScore(0));

    // Wilt: the opposite colour loses 2.
    var wilt = Start(Fill(Def(CardRank.FIVE, CardColor.RED, Skill("wilt", 2)), CardRank.TWO, CardRank.TWO), Fill(Def(CardRank.SIX, CardColor.BLUE), CardRank.TWO, CardRank.TWO));
    Play(wilt, CardRank.FIVE);
    Play(wilt, CardRank.SIX);
    // The blue six drops to 4 under the red card's wilt, so the five wins and player 0 scores 6.
    Assert.Equal(6, wilt.GetScore(0));

    // Disenchant strips the drain that would have won.
    var disenchant = Start(Fill(Def(CardRank.SIX, CardColor.RED, Skill("disenchant")), CardRank.TWO, CardRank.TWO), Fill(Def(CardRank.FIVE, CardColor.RED, Skill("drain", 2)), CardRank.TWO, CardRank.TWO));
    Play(disenchant, CardRank.SIX);
    // Play returns the card just played, here the opponent's five, so its emptied skill list can
    // be checked directly.
    CardModel drained = Play(disenchant, CardRank.FIVE);
    Assert.Empty(drained.skills);
    // Without drain the five stays 5 and loses to the six, so player 0 scores the five's rank.
    Assert.Equal(5, disenchant.GetScore(0));

    // Slayer: a two slays an ace.
    var slayer = Start(Fill(Def(CardRank.TWO, CardColor.RED, Skill("slayer", 0, "ACE")), CardRank.THREE, CardRank.THREE), Fill(Def(CardRank.ACE), CardRank.THREE, CardRank.THREE));
    Play(slayer, CardRank.TWO);
    Play(slayer, CardRank.ACE);
    // The two wins despite its rank, and the score takes the ace's value, 14.
    Assert.Equal(14, slayer.GetScore(0));
  }

  [Fact]
  public void PlaySkillsChangeBonuses() {
    // Morbid counts matching cards in the own discard pile.
    var morbid = Start(new List<CardDef> { Def(CardRank.TWO), Def(CardRank.NINE, CardColor.RED, Skill("morbid", 1, "TWO")), Def(CardRank.THREE), Def(CardRank.THREE), Def(CardRank.THREE) },
                       Fill(Def(CardRank.FOUR), CardRank.FOUR, CardRank.FOUR));
    // This discards player 0's first drawn card, the two, with an empty callback, so morbid then
    // finds one matching two: 1 per match times one card gives bonus 1.
    morbid.DiscardFromPlayer(morbid.player_0_drawn.GetCards()[0], 0, _ => { });
    CardModel morbid_card = Play(morbid, CardRank.NINE);
    Assert.Equal(1, morbid_card.bonus);

    // Paragon lifts the same colour across deck, hand and discard; PreventiveMedicine the hand.
    var paragon = Start(new List<CardDef> { Def(CardRank.FIVE, CardColor.BLUE, Skill("paragon", 1)), Def(CardRank.TWO, CardColor.BLUE), Def(CardRank.TWO, CardColor.RED), Def(CardRank.THREE, CardColor.BLUE) },
                        Fill(Def(CardRank.TWO), CardRank.TWO, CardRank.TWO));
    Play(paragon, CardRank.FIVE);
    // Take(2) covers the blue and red twos, so only the blue one gains 1.
    Assert.Equal(new[] { 1, 0 }, paragon.player_0_drawn.GetCards().Take(2).Select(c => c.bonus));
    // Index 2 holds the blue three, which also gains 1.
    Assert.Equal(1, paragon.player_0_drawn.GetCards()[2].bonus);

    var medicine = Start(Fill(Def(CardRank.FIVE, CardColor.RED, Skill("preventivemedicine", 3)), CardRank.TWO, CardRank.TWO, CardRank.TWO), Fill(Def(CardRank.TWO), CardRank.TWO, CardRank.TWO));
    Play(medicine, CardRank.FIVE);
    // The two twos in hand when the five is played gain 3, and the third card stays at 0.
    Assert.Equal(new[] { 3, 3, 0 }, medicine.player_0_drawn.GetCards().Select(c => c.bonus));

    // Shelling lowers the opponent's matching drawn cards.
    var shelling = Start(Fill(Def(CardRank.FIVE, CardColor.RED, Skill("shelling", 2, "QUEEN")), CardRank.TWO, CardRank.TWO), Deck3(CardRank.QUEEN, CardRank.KING, CardRank.QUEEN));
    Play(shelling, CardRank.FIVE);
    // The opponent's hand is queen, king, queen, so both queens lose 2 and the king keeps 0.
    Assert.Equal(new[] { -2, 0, -2 }, shelling.player_1_drawn.GetCards().Select(c => c.bonus));

    // Dominant triggers on a lead of at least its threshold, Underdog on a deficit.
    var dominant = Start(new List<CardDef> { Def(CardRank.KING), Def(CardRank.FIVE, CardColor.RED, Skill("dominant", 2, "TWO;5")), Def(CardRank.TWO), Def(CardRank.TWO) },
                         Fill(Def(CardRank.SIX), CardRank.THREE, CardRank.THREE));
    Play(dominant, CardRank.KING);
    Play(dominant, CardRank.SIX);
    Play(dominant, CardRank.THREE);
    // The king beat the six for 6 points, so the lead is 6 ≥ 5 when the five is played, and every
    // two in the hand gets +2.
    Play(dominant, CardRank.FIVE);
    Assert.All(dominant.player_0_drawn.GetCards().Where(c => c.def.rank == CardRank.TWO), c => Assert.Equal(2, c.bonus));

    var underdog = Start(new List<CardDef> { Def(CardRank.KING), Def(CardRank.FIVE, CardColor.RED, Skill("underdog", 2, "TWO;5")), Def(CardRank.TWO), Def(CardRank.TWO) },
                         Fill(Def(CardRank.SIX), CardRank.THREE, CardRank.THREE));
    Play(underdog, CardRank.KING);
    Play(underdog, CardRank.SIX);
    Play(underdog, CardRank.THREE);
    Play(underdog, CardRank.FIVE);
    // With the same 6-point lead there is no deficit, so the twos stay at 0.
    Assert.All(underdog.player_0_drawn.GetCards().Where(c => c.def.rank == CardRank.TWO), c => Assert.Equal(0, c.bonus));
  }

  [Fact]
  public void SwapSkillsReplaceThePlayedCards() {
    // Bully takes the lowest card of the preferred colour from the opponent's hand, Coerce the
    // highest.
    var bully = Start(Deck3(CardRank.TEN, CardRank.SIX, CardRank.NINE, CardColor.RED, CardColor.BLUE, CardColor.BLUE),
                      Fill(Def(CardRank.EIGHT, CardColor.RED, Skill("bully", 0, "BLUE")), CardRank.TWO, CardRank.TWO));
    Play(bully, CardRank.TEN);
    // Bully swaps player 0's played ten for its lowest blue card, the six, and returns the ten to
    // the hand. The eight then beats the six, and player 1 scores 6.
    Play(bully, CardRank.EIGHT);
    Assert.Equal(6, bully.GetScore(1));
    Assert.Contains(CardRank.TEN, Ranks(bully.player_0_drawn));

    var coerce = Start(Deck3(CardRank.TEN, CardRank.SIX, CardRank.NINE, CardColor.RED, CardColor.BLUE, CardColor.BLUE),
                       Fill(Def(CardRank.EIGHT, CardColor.RED, Skill("coerce", 0, "BLUE")), CardRank.TWO, CardRank.TWO));
    Play(coerce, CardRank.TEN);
    // Coerce swaps in the highest blue, the nine, so the nine beats the eight and player 0 scores
    // 8.
    Play(coerce, CardRank.EIGHT);
    Assert.Equal(8, coerce.GetScore(0));

    // Force swaps the opponent's played card for the top of its deck.
    var force = Start(Deck(CardRank.TEN, CardRank.TEN, CardRank.TEN, CardRank.THREE, CardRank.TWO),
                      Fill(Def(CardRank.FIVE, CardColor.RED, Skill("force")), CardRank.THREE, CardRank.THREE));
    Play(force, CardRank.TEN);
    Play(force, CardRank.FIVE);
    // A score of 2 for player 1 shows the ten was replaced by the two.
    Assert.Equal(2, force.GetScore(1));

    // DejaVu brings back the bottom card of the opponent's discard pile.
    var deja_vu = Start(Deck(CardRank.FOUR, CardRank.KING, CardRank.EIGHT, CardRank.THREE, CardRank.THREE, CardRank.THREE),
                        new List<CardDef> { Def(CardRank.TWO), Def(CardRank.SEVEN, CardColor.RED, Skill("dejavu")), Def(CardRank.EIGHT), Def(CardRank.THREE), Def(CardRank.THREE), Def(CardRank.THREE) });
    Play(deja_vu, CardRank.FOUR);
    Play(deja_vu, CardRank.TWO);
    // Player 0 won the first round 4 against 2, so its discard pile starts with the four.
    Play(deja_vu, CardRank.SEVEN);
    Play(deja_vu, CardRank.KING);
    // Dejavu puts the four in place of the king, so the seven wins and player 1 scores 4. The king
    // lands in player 0's discard.
    Assert.Equal(4, deja_vu.GetScore(1));
    Assert.Contains(CardRank.KING, Ranks(deja_vu.player_0_discard));

    // BaitAndSwitch trades itself for a card of the opponent's hand.
    var bait = Start(Deck(CardRank.NINE, CardRank.ACE, CardRank.ACE),
                     Fill(Def(CardRank.TWO, CardColor.RED, Skill("baitandswitch")), CardRank.THREE, CardRank.THREE));
    Play(bait, CardRank.NINE);
    Play(bait, CardRank.TWO);
    Assert.Contains(CardRank.TWO, Ranks(bait.player_0_drawn));
    // The two moves to player 0's hand and an ace is played in its place, so it beats the nine and
    // player 1 scores 9.
    Assert.Equal(9, bait.GetScore(1));
  }

  [Fact]
  public void TurnSkillsActOnWinsUnplayedCardsAndLaterTurns() {
    // Victory gains on a win; TeamPlayer lifts its colour in deck, hand and discard.
    var victory = Start(Fill(Def(CardRank.FIVE, CardColor.RED, Skill("victory", 2)), CardRank.TWO, CardRank.TWO), Fill(Def(CardRank.THREE), CardRank.TWO, CardRank.TWO));
    CardModel victor = Play(victory, CardRank.FIVE);
    Play(victory, CardRank.THREE);
    // The five beats the three, so the winning card itself gains 2.
    Assert.Equal(2, victor.bonus);

    var team = Start(new List<CardDef> { Def(CardRank.FIVE, CardColor.BLUE, Skill("teamplayer", 1)), Def(CardRank.TWO, CardColor.BLUE), Def(CardRank.TWO, CardColor.RED), Def(CardRank.TWO, CardColor.BLUE) },
                     Fill(Def(CardRank.THREE), CardRank.TWO, CardRank.TWO));
    Play(team, CardRank.FIVE);
    Play(team, CardRank.THREE);
    // Colours in hand are blue, red and blue, so only the blue cards gain 1.
    Assert.Equal(new[] { 1, 0, 1 }, team.player_0_drawn.GetCards().Select(c => c.bonus));

    // Upstart grows while it stays in the hand at the end of its player's turn.
    var upstart = Start(new List<CardDef> { Def(CardRank.FIVE), Def(CardRank.TWO, CardColor.RED, Skill("upstart", 1)), Def(CardRank.TWO) }, Fill(Def(CardRank.THREE), CardRank.TWO, CardRank.TWO));
    Play(upstart, CardRank.FIVE);
    // Only the upstart card has skills, which is how the check finds it after player 0's turn
    // ends.
    Assert.Equal(1, upstart.player_0_drawn.GetCards().First(c => c.skills.Count > 0).bonus);

    // RichUncle buffs its player's next play after the matchup.
    var uncle = Start(new List<CardDef> { Def(CardRank.FIVE, CardColor.RED, Skill("richuncle", 3)), Def(CardRank.TWO), Def(CardRank.TWO), Def(CardRank.TWO) },
                      Fill(Def(CardRank.THREE), CardRank.TWO, CardRank.TWO, CardRank.TWO));
    Play(uncle, CardRank.FIVE);
    Play(uncle, CardRank.THREE);
    Play(uncle, CardRank.TWO);
    // After the five wins, player 1 opens with a two, and player 0's reply is the card that
    // carries the +3.
    CardModel buffed = Play(uncle, CardRank.TWO);
    Assert.Equal(3, buffed.bonus);

    // SecretsAndLies hides a card played first.
    var secret = Start(Fill(Def(CardRank.FIVE, CardColor.RED, Skill("secretsandlies")), CardRank.TWO, CardRank.TWO), Fill(Def(CardRank.THREE), CardRank.TWO, CardRank.TWO));
    CardModel hidden = Play(secret, CardRank.FIVE);
    // Only the first play of a round is tested here.
    Assert.True(hidden.is_hiding_identity);

    // TurnTheTables makes the opponent open the next rounds.
    var tables = Start(Fill(Def(CardRank.FIVE, CardColor.RED, Skill("turnthetables")), CardRank.THREE, CardRank.THREE, CardRank.THREE), Fill(Def(CardRank.THREE), CardRank.TWO, CardRank.TWO, CardRank.TWO));
    Play(tables, CardRank.FIVE);
    Play(tables, CardRank.THREE);
    Play(tables, CardRank.TWO);
    Play(tables, CardRank.THREE);
    // Player 0 wins both rounds (five over three, then three over two), yet player 1 is the one to
    // act next.
    Assert.Equal(1, tables.current_player_idx);
  }

  /// <summary>
  /// Each rank becomes a plain card from Def's defaults, in the order given.
  /// </summary>
  static List<CardDef> Deck(params CardRank[] ranks) {
    return ranks.Select(r => Def(r)).ToList();
  }

  /// <summary>
  /// Colours default to red, so callers pass colours only when a skill checks them.
  /// </summary>
  static List<CardDef> Deck3(CardRank a, CardRank b, CardRank c, CardColor ca = CardColor.RED, CardColor cb = CardColor.RED, CardColor cc = CardColor.RED) {
    return new List<CardDef> { Def(a, ca), Def(b, cb), Def(c, cc) };
  }
}
