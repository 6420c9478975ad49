/*
 * Holds the per-match state of one card around its fixed CardDef and CardInstance: facing, stack,
 * bonus, identity hiding and the Skill objects built from the def's SkillDefs. Changes are
 * announced through a CardModelEvents object whose delegates start as no-ops, and setters fire
 * only when the value actually changes. The Exec methods run a skill hook for one game phase; the
 * asynchronous ones chain skills one after another, each calling a callback to start the next.
 * CardDataHelpers maps suits, ranks, personalities, rarities and levels to labels, colors, burn
 * values and costs.
 */
using CardSkills;
using System;
using System.Collections.Generic;

/// <summary>
/// Every delegate defaults to an empty lambda so the model can invoke it without a null check;
/// listeners assign or combine handlers onto these fields.
/// </summary>
public class CardModelEvents {
  public delegate void OnSetStyleFun(CardStyleID cardstyle);
  public OnSetStyleFun on_set_style = (cardstyle) => { };
  public delegate void OnFlipFun(Facing now_facing);
  public OnFlipFun on_flip = (now_facing) => { };
  public delegate void OnChangeBonusFun(int nv, int ov, BonusModificationReason reason = BonusModificationReason.NORMAL);
  public OnChangeBonusFun on_change_bonus = (nv, ov, reason) => { };
  public delegate void OnChangeHidingIdentityFun(bool nv, bool ov);
  public OnChangeHidingIdentityFun on_change_hiding_identity = (nv, ov) => { };
  public delegate void OnAddSkillFun(Skill skill);
  public OnAddSkillFun on_add_skill = skill => { };
  public delegate void OnRemoveSkillFun(Skill skill);
  public OnRemoveSkillFun on_remove_skill = skill => { };
}

public class CardModel {
  // unique per instance of a card model
  public int id;
  public CardInstance instance;
  public CardDef def;
  public List<Skill> skills = new List<Skill>();
  public Facing facing;
  private bool _is_hiding_identity;
  public bool is_hiding_identity {
    get { return this._is_hiding_identity; }
    set {
      var old = this._is_hiding_identity;
      this._is_hiding_identity = value;
      if (old != this._is_hiding_identity) {
        this.events.on_change_hiding_identity(this._is_hiding_identity, old);
      }
    }
  }
  public StackID stack_id;
  private int _bonus = 0;
  /// <summary>
  /// Assignments always report BonusModificationReason.NORMAL; ModifyBonus passes another reason.
  /// </summary>
  public int bonus {
    get { return this._bonus; }
    set {
      var old = this._bonus;
      this._bonus = value;
      if (old != this._bonus) {
        this.events.on_change_bonus(this._bonus, old, BonusModificationReason.NORMAL);
      }
    }
  }

  CardSkills.SkillFactory skill_factory;

  /// <summary>
  /// Counter shared by all models; each main constructor call takes the next value, while the copy
  /// constructor reuses the source's id.
  /// </summary>
  static int next_id = 0;
  public CardModel(CardInstance instance, CardDef def, CardSkills.SkillFactory skill_factory, Facing facing, StackID stack_id, CardStyleID cardstyle_id) {
    this.id = CardModel.next_id++;
    this.instance = instance;
    this.def = def;
    this.facing = facing;
    this.stack_id = stack_id;
    this.skill_factory = skill_factory;
    // Names the factory does not know yield null and are left out, so a model can hold fewer
    // skills than its def lists.
    foreach (var skill_def in def.GetSkills()) {
      var skill = skill_factory.CreateSkill(skill_def.name, skill_def.level, skill_def.extra, this);
      if (skill != null) {
        this.skills.Add(skill);
      }
    }
  }

  /// <summary>
  /// Skills are rebuilt from the def rather than copied, so skills added or removed at runtime and
  /// any skill state are not carried over. The copy has its own events object, so setting
  /// is_hiding_identity and bonus here reaches no listener of the source.
  /// </summary>
  public CardModel(CardModel b) {
    this.id = b.id;
    this.instance = b.instance;
    this.def = b.def;
    this.facing = b.facing;
    this.is_hiding_identity = b.is_hiding_identity;
    this.stack_id = b.stack_id;
    this.skill_factory = b.skill_factory;
    foreach (var skill_def in def.GetSkills()) {
      var skill = skill_factory.CreateSkill(skill_def.name, skill_def.level, skill_def.extra, this);
      if (skill != null) {
        this.skills.Add(skill);
      }
    }
    this.bonus = b.bonus;
  }

  CardModelEvents _events = new CardModelEvents();
  public CardModelEvents events {
    get {
      return this._events;
    }
  }

  public void SetFacing(Facing facing) {
    var old = this.facing;
    this.facing = facing;
    if (old != facing) {
      this.events.on_flip(facing);
    }
  }

  /// <summary>
  /// Works like the bonus setter but with a caller-supplied reason; a delta of 0 raises no event.
  /// </summary>
  public void ModifyBonus(int delta, BonusModificationReason reason) {
    var old = this._bonus;
    this._bonus += delta;
    if (old != this._bonus) {
      this.events.on_change_bonus(this._bonus, old, reason);
    }
  }

  public void ExecOnBeforePlaySkills(IGameModel game) {
    foreach (var skill in this.skills) {
      skill.OnBeforePlay(game);
    }
  }

  /// <summary>
  /// Runs f on each item in order, moving on only when f calls its callback, so an item that never
  /// calls it stalls the chain and on_complete never runs. An empty list completes at once. Count
  /// is rechecked at every step, so items appended mid-run are visited too. proc_item first gets a
  /// no-op so the recursive lambda can refer to itself.
  /// </summary>
  public void foreach_async_series<T>(List<T> l, Action<T, Action> f, Action on_complete) {
    Action<int, Action> proc_item = (i, oc) => { };
    proc_item = (i, oc) => {
      if (i >= l.Count) {
        oc();
        return;
      }
      f(l[i], () => {
        proc_item(i + 1, oc);
      });
    };
    proc_item(0, () => {
      on_complete();
    });
  }

  public void ExecOnPlaySkills(IGameModel game, Action on_complete) {
    this.foreach_async_series(
      this.skills,
      (skill, oc) => {
        skill.OnPlay(game, oc);
      },
      () => {
        on_complete();
      });
  }

  /// <summary>
  /// Runs other_card's skills first, each given the current top card of the played stack opposite
  /// that card's own, looked up again before every skill. This card's skills then run only if it is
  /// the top of its own played stack; otherwise on_complete fires after the other card's skills
  /// alone.
  /// </summary>
  public void ExecOnBeforeMatchupSkills(CardModel other_card, IGameModel game, Action on_complete) {
    // no card should be hiding an identity during a before matchup phase
    this.is_hiding_identity = false;
    other_card.is_hiding_identity = false;

    // defensive
    Action<CardModel, int, Action> proc_card_skills = (card, i, cb) => { };

    proc_card_skills = (card, i, oc) => {
      if (i >= card.skills.Count) {
        oc();
        return;
      }

      var skill = card.skills[i];

      // Any stack other than PLAYER_0_PLAYED counts as player 1's, so its opponent is player 0's
      // top card.
      PlayedModel played_stack = (card.stack_id == StackID.PLAYER_0_PLAYED) ? game.player_1_played : game.player_0_played;
      CardModel top_card = Util.GetLast(played_stack.GetCards());

      skill.OnBeforeMatchup(top_card, game, () => {
        proc_card_skills(card, i + 1, oc);
      });
    };

    proc_card_skills(other_card, 0, () => {
      PlayedModel played = (this.stack_id == StackID.PLAYER_0_PLAYED) ? game.player_0_played : game.player_1_played;
      CardModel top_card = Util.GetLast(played.GetCards());

      // only the top card of this card's stack runs its own skills here
      if (top_card != this) {
        on_complete();
        return;
      }

      proc_card_skills(this, 0, () => {
        on_complete();
      });
    });
  }

  /// <summary>
  /// The other card's skills run first, then this card's; each skill gets the other card of the
  /// pair as opponent, with no top-of-stack check.
  /// </summary>
  public void ExecOnMatchupSkills(CardModel other_card, IGameModel game, Action on_complete) {
    // defensive
    Action<CardModel, int, Action> proc_card_skills = (card, i, cb) => { };

    proc_card_skills = (card, i, oc) => {
      if (i >= card.skills.Count) {
        oc();
        return;
      }

      var skill = card.skills[i];
      skill.OnMatchup(card == other_card ? this : other_card, game, () => {
        proc_card_skills(card, i + 1, oc);
      });
    };

    proc_card_skills(other_card, 0, () => {
      proc_card_skills(this, 0, () => {
        on_complete();
      });
    });
  }

  /// <summary>
  /// The first skill to report a non-null winner ends the search, so other_card's skills take
  /// precedence; on_complete gets null when no skill decides.
  /// </summary>
  public void ExecTestOutcomeOverride(CardModel other_card, IGameModel game, Action<CardModel> on_complete) {
    // defensive
    Action<CardModel, int, Action<CardModel>> proc_card_skills = (card, i, cb) => { };
    proc_card_skills = (card, i, oc) => {
      if (i >= card.skills.Count) {
        oc(null);
        return;
      }
      var skill = card.skills[i];
      skill.OnTestOutcomeOverride(card == other_card ? this : other_card, game, (winner) => {
        // bail early
        if (winner != null) {
          oc(winner);
          return;
        }
        proc_card_skills(card, i + 1, oc);
      });
    };

    proc_card_skills(other_card, 0, (winner) => {
      // bail early
      if (winner != null) {
        on_complete(winner);
        return;
      }

      proc_card_skills(this, 0, (winner_2) => {
        on_complete(winner_2);
      });
    });
  }

  /// <summary>
  /// Synchronous: these hooks take no callback and run in list order.
  /// </summary>
  public void ExecOnWinSkills(CardModel other_card, IGameModel game) {
    foreach (var skill in this.skills) {
      skill.OnWin(other_card, game);
    }
  }

  public void ExecOnUnplayedSkills(IGameModel game, Action on_complete) {
    this.foreach_async_series(
      this.skills,
      (skill, oc) => {
        skill.OnUnplayed(game, oc);
      },
      () => {
        on_complete();
      });
  }

  public void ExecOnDiscardCompanionSkills(IGameModel game, Action on_complete) {
    this.foreach_async_series(
      this.skills,
      (skill, oc) => {
        skill.OnDiscardCompanion(game, oc);
      },
      () => {
        on_complete();
      });
  }

  public void AddSkill(Skill skill) {
    this.skills.Add(skill);
    this.events.on_add_skill(skill);
  }

  /// <summary>
  /// on_remove_skill is raised even when the skill was not in the list.
  /// </summary>
  public void RemoveSkill(Skill skill) {
    this.skills.Remove(skill);
    this.events.on_remove_skill(skill);
  }

  public void ClearSkills() {
    // Walking from the end keeps remaining indices valid as each removal shrinks the list, and
    // raises one removal event per skill.
    for (int i = this.skills.Count - 1; i >= 0; --i) {
      this.RemoveSkill(this.skills[i]);
    }
  }

  public void Step(float dt) {
    foreach (var skill in this.skills) {
      skill.Step(dt);
    }
  }

  public override string ToString() {
    return this.def.rank + ":" + this.def.color;
  }
}

public static class CardDataHelpers {
  public static string SuitToString(this CardSuit suit) {
    switch (suit) {
      case CardSuit.CLUBS: return "C";
      case CardSuit.DIAMONDS: return "D";
      case CardSuit.HEARTS: return "H";
      case CardSuit.SPADES: return "S";
      default: return string.Empty;
    }
  }
  /// <summary>
  /// Clubs and spades are blue; every other value, including unnamed ones, is red.
  /// </summary>
  public static CardColor SuitToColor(this CardSuit suit) {
    return (suit == CardSuit.CLUBS || suit == CardSuit.SPADES) ? CardColor.BLUE : CardColor.RED;
  }
  /// <summary>
  /// Unmatched values give an empty string.
  /// </summary>
  public static string IndexToString(this CardRank idx) {
    switch (idx) {
      case CardRank.ACE: return "A";
      case CardRank.TWO: return "2";
      case CardRank.THREE: return "3";
      case CardRank.FOUR: return "4";
      case CardRank.FIVE: return "5";
      case CardRank.SIX: return "6";
      case CardRank.SEVEN: return "7";
      case CardRank.EIGHT: return "8";
      case CardRank.NINE: return "9";
      case CardRank.TEN: return "10";
      case CardRank.JACK: return "J";
      case CardRank.QUEEN: return "Q";
      case CardRank.KING: return "K";
      default: return string.Empty;
    }
  }
  /// <summary>
  /// Personalities not listed fall back to blue.
  /// </summary>
  public static CardColor PersonalityToColor(this CardPersonality personality) {
    switch (personality) {
      case CardPersonality.COMMODORE_HULL: return CardColor.BLUE;
      case CardPersonality.MASTER_HORSEMAN_JOSEFA: return CardColor.BLUE;
      case CardPersonality.MASTER_SERGEANT_MCNALLY: return CardColor.BLUE;
      case CardPersonality.SECRETARY_OAK_JOHNSON: return CardColor.BLUE;
      case CardPersonality.FLINTHEART: return CardColor.BLUE;
      case CardPersonality.COMMANDER_HILL: return CardColor.RED;
      case CardPersonality.MASTER_STALKER_RS: return CardColor.RED;
      case CardPersonality.REBECCA_THE_HAG: return CardColor.RED;
      case CardPersonality.TOM_TIDE_THOMPSON: return CardColor.RED;
      case CardPersonality.SWAMP_RAT: return CardColor.RED;
      default: return CardColor.BLUE;
    }
  }
  /// <summary>
  /// Channels are divided by 255 into the 0 to 1 range; every rarity other than COMMON and UNCOMMON
  /// gets the gold tone.
  /// </summary>
  public static PP.Color RarityToColor(this Rarity rarity) {
    if (rarity == Rarity.COMMON) {
      return new PP.Color(114.0f / 255.0f, 69f / 255.0f, 42.0f / 255.0f); // bronzeish
    } else if (rarity == Rarity.UNCOMMON) {
      return new PP.Color(142.0f / 255.0f, 121.0f / 255.0f, 112.0f / 255.0f); // silverish
    } else {
      return new PP.Color(248.0f / 255.0f, 251.0f / 255.0f, 24.0f / 255.0f); // goldish
    }
  }
  /// <summary>
  /// Other rarities return 0. With CardInstance.GetNumGemsInvested, a RARE card with all three
  /// upgrade bits set burns for 5 + 5 + 10 + 25 = 45.
  /// </summary>
  public static int RarityToBurnValue(Rarity rarity) {
    if (rarity == Rarity.COMMON) {
      return 2;
    } else if (rarity == Rarity.UNCOMMON) {
      return 3;
    } else if (rarity == Rarity.RARE) {
      return 5;
    }
    return 0;
  }

  /// <summary>
  /// Only levels 1 to 3 cost anything; any other level, including 0, returns 0.
  /// </summary>
  public static int LevelToUpgradeCost(int level) {
    if (level == 1) {
      return 5;
    } else if (level == 2) {
      return 10;
    } else if (level == 3) {
      return 25;
    }
    return 0;
  }

  public static CardRank GetNextRelativeIndex(this CardRank idx, int offset) {
    return (CardRank)Util.Wrap((int)idx + offset, 0, 13);
  }

  public static string ToDefName(this CardStyleID id) {
    return id.ToString().ToLower() + "_style";
  }
}
