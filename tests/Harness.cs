using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

/// <summary>
/// Builds games with stacked decks for the rule tests: no shuffle, player 0 opens, and the award
/// happens on the next step.
/// </summary>
static class Harness {
  static long next_def_id = 100000;

  public static CardDef Def(CardRank rank, CardColor color = CardColor.RED, SkillDef skill = null, Rarity rarity = Rarity.COMMON) {
    return new CardDef(next_def_id++, rank, color, CardPersonality.NONE, 1, rarity,
      skill != null ? new List<SkillDef> { skill } : null);
  }

  public static SkillDef Skill(string name, int level = 1, string extra = "") {
    return new SkillDef(name, level, extra);
  }

  /// <summary>
  /// Each deck is listed top first, so its first three cards are the opening hand.
  /// </summary>
  public static LocalGameModel Start(List<CardDef> p0_top_first, List<CardDef> p1_top_first, int num_rounds = 13,
      BattlefieldCondition condition = null) {
    var game = new LocalGameModel(null, 1);
    game.prevent_shuffle = true;
    game.override_starting_player_idx = 0;
    game.award_delay = 0.0f;
    game.Init(Enumerable.Reverse(p0_top_first).ToList(), Enumerable.Reverse(p1_top_first).ToList(), num_rounds, condition);
    game.StartGame();
    return game;
  }

  /// <summary>
  /// The current player plays the drawn card of that rank; the play is then resolved.
  /// </summary>
  public static CardModel Play(LocalGameModel game, CardRank rank) {
    CardModel card = game.current_player_drawn.GetCards().Find(c => c.def.rank == rank);
    bool? result = null;
    game.PlayCard(card, ok => result = ok);
    for (int i = 0; i < 5 && result == null; i++) {
      game.Step(0.01f);
    }
    if (result != true) {
      throw new Exception("play of " + rank + " did not complete");
    }
    return card;
  }

  public static List<CardRank> Ranks(CardStackModel stack) {
    return stack.GetCards().Select(c => c.def.rank).ToList();
  }

  public static string DataPath(string file) {
    var dir = new DirectoryInfo(AppContext.BaseDirectory);
    while (dir != null && !File.Exists(Path.Combine(dir.FullName, "data", file))) {
      dir = dir.Parent;
    }
    return Path.Combine(dir.FullName, "data", file);
  }
}
