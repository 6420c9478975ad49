using System;
using System.Collections.Generic;
using System.Linq;

namespace CardSkills {
  /// <summary>
  /// This is the base skill, where every hook does nothing and async hooks complete at once, so
  /// subclasses override only what they need.
  /// </summary>
  public class Skill {
    public string name;
    protected int level = 1;

    protected CardModel card;

    public delegate void OnFlareFun(Action on_complete);
    /// <summary>
    /// By default the flare completes at once, and a view layer may replace it to play an effect
    /// before the chain continues.
    /// </summary>
    public OnFlareFun on_flare = (on_complete) => { on_complete(); };

    public Skill() { }

    public virtual void Init(CardModel card, int level, string extra = "") {
      this.card = card;
      this.level = level;
    }
    // occurs before the play loop for a set of cards
    public virtual void OnBeforePlay(IGameModel game) { }
    // occurs after the manager has animated clearing played (in over play) and put the card down
    public virtual void OnPlay(IGameModel game, Action on_complete) { on_complete(); }
    // occurs when a card is undone for any reason (swap for now, maybe discards in future)
    public virtual void OnUnplayed(IGameModel game, Action on_complete) { on_complete(); }
    // occurs after both cards for a round have been laid down, but before the matchup determination - this happens for
    // both cards, meaning this card's OnBeforeMatch gets invoked twice
    public virtual void OnBeforeMatchup(CardModel opponent, IGameModel game, Action on_complete) { on_complete(); }
    // occurs inbetween(after) networking for a turn (matchup script), but before logic of evaluating cards - happens
    // for both cards meaning this card's OnMatchup gets invoked twice
    public virtual void OnMatchup(CardModel opponent, IGameModel game, Action on_complete) { on_complete(); }
    /// <summary>
    /// This hook reports a forced winner, and null means no override.
    /// </summary>
    public virtual void OnTestOutcomeOverride(CardModel opponent, IGameModel game, Action<CardModel> on_complete) {
      on_complete(null);
    }
    // occurs when the card wins a matchup (aka the other card loses) - occurs after on_flare
    public virtual void OnWin(CardModel opponent, IGameModel game) { }

    /// <summary>
    /// Like the other async hooks, this must call on_complete exactly once or the series stops.
    /// </summary>
    public virtual void OnDiscardCompanion(IGameModel game, Action on_complete) { on_complete(); }

    // runs during this.Update of GameModel, called before game logic
    public virtual void Step(float dt) { }
  }

  public class SkillFactory {
    /// <summary>
    /// Maps serial names to builders. The names must be lowercase, since CardDefStore lowercases
    /// skill names.
    /// </summary>
    private Dictionary<string, Func<CardModel, int, string, Skill>> skill_factory_funs = new Dictionary<string, Func<CardModel, int, string, Skill>>();

    public SkillFactory() {
    }

    public Skill CreateSkill(string skill_name, int level, string extra, CardModel card) {
      if (this.skill_factory_funs.ContainsKey(skill_name)) {
        // An unknown name gives null, and CardModel skips it quietly.
        return this.skill_factory_funs[skill_name](card, level, extra);
      } else {
        return null;
      }
    }

    public void Register<T>(string serial_name) where T : Skill, new() {
      // Registering the same name again replaces the earlier builder.
      this.skill_factory_funs[serial_name] = (card, level, extra) => {
        var result = new T();
        result.name = serial_name;
        result.Init(card, level, extra);
        return result;
      };
    }
  }

  public static class SkillHelpers {
    /// <summary>
    /// The extra text is groups split by ';', and each group is a comma list that all shares the
    /// kind of its first item. "RED,BLUE;3" gives colors [RED, BLUE] and then the int 3.
    /// </summary>
    public static void ParseExtra(string extra,
        Action<List<CardRank>> on_rank,
        Action<List<CardColor>> on_color = null,
        Action<List<Rarity>> on_rarity = null,
        Action<int> on_int = null) {
      var extra_parts = extra.Split(';');
      foreach (var extra_part in extra_parts) {
        var extra_part_parts = extra_part.Split(',');
        // Rarity names are checked before colors and ranks, so a name shared with another enum is
        // read as a rarity.
        if (Enum.GetNames(typeof(Rarity)).Contains(extra_part_parts[0])) {
          var rarities = new List<Rarity>();
          foreach (var part in extra_part_parts) {
            // Later items are parsed as the first item's enum, and a mixed group throws.
            rarities.Add((Rarity)Enum.Parse(typeof(Rarity), part));
          }
          on_rarity?.Invoke(rarities);
        } else if (extra_part_parts[0] == "RED" || extra_part_parts[0] == "BLUE") {
          var colors = new List<CardColor>();
          foreach (var part in extra_part_parts) {
            colors.Add((CardColor)Enum.Parse(typeof(CardColor), part));
          }
          on_color?.Invoke(colors);
        } else if (Enum.GetNames(typeof(CardRank)).Contains(extra_part_parts[0])) {
          var ranks = new List<CardRank>();
          foreach (var part in extra_part_parts) {
            ranks.Add((CardRank)Enum.Parse(typeof(CardRank), part));
          }
          on_rank?.Invoke(ranks);
        } else {
          var cnt = 0;
          // A group that matches no enum and no int is ignored, and so is the empty group an empty
          // extra produces.
          if (int.TryParse(extra_part_parts[0], out cnt)) {
            on_int?.Invoke(cnt);
          }
        }
      }
    }
  }

  public class Nemesis : Skill {
    List<CardColor> colors_to_proc = null;
    List<CardRank> ranks_to_proc = new List<CardRank>();

    public Nemesis() { }

    public override void Init(CardModel card, int level, string extra = "") {
      // The base gets an empty extra, since this class parses extra itself.
      base.Init(card, level, string.Empty);
      SkillHelpers.ParseExtra(extra, (ranks) => { this.ranks_to_proc = ranks; }, (colors) => { this.colors_to_proc = colors; });
      // With no color group the field stays null and falls back to the opposite color.
      if (this.colors_to_proc == null) {
        this.colors_to_proc = new List<CardColor> { card.def.color == CardColor.RED ? CardColor.BLUE : CardColor.RED };
      }
    }

    public override void OnMatchup(CardModel opponent, IGameModel game, Action on_complete) {
      // Bonus is added when the opponent matches either a listed color or a listed rank.
      if (this.colors_to_proc.Contains(opponent.def.color) || ranks_to_proc.Contains(opponent.def.rank)) {
        // The bonus goes up by the skill level each time the skill triggers.
        this.card.bonus += this.level;
        this.on_flare(on_complete);
      } else {
        on_complete();
      }
    }
  }

  public class RichUncle : Skill {
    int player_to_buff = -1;

    IGameModel game;

    public RichUncle() { }

    public override void Init(CardModel card, int level, string extra = "") {
      // Extra is ignored.
      base.Init(card, level, string.Empty);
    }

    public override void OnMatchup(CardModel opponent, IGameModel game, Action on_complete) {
      if (card.stack_id == StackID.PLAYER_0_PLAYED) {
        this.player_to_buff = 0;
        this.game = game;
      } else {
        this.player_to_buff = 1;
        this.game = game;
      }
      // This subscribes on each matchup. An earlier subscription is dropped first, so repeated
      // matchups before the handler fires leave one handler.
      game.events.on_play_card -= this.OnGamePlayCard;
      game.events.on_play_card += this.OnGamePlayCard;
      on_complete();
    }

    private void OnGamePlayCard(CardModel played, int player_idx) {
      // Only the owner's next play is buffed, and player_to_buff is reset to -1 so the buff is
      // given once.
      if (this.player_to_buff == player_idx) {
        // buff the card the player just played
        if (this.player_to_buff == 0) {
          var last = Util.GetLast(this.game.player_0_played.GetCards());
          last.bonus += this.level;
          this.player_to_buff = -1;
        } else if (this.player_to_buff == 1) {
          var last = Util.GetLast(this.game.player_1_played.GetCards());
          last.bonus += this.level;
          this.player_to_buff = -1;
        }
        // The flare has no continuation here, since this runs from an event and not inside a skill
        // chain.
        this.on_flare(() => { });
        game.events.on_play_card -= this.OnGamePlayCard;
      }
    }
  }
}
