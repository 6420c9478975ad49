using System;
using System.Collections.Generic;

[Serializable]
public class SkillDef {
  public readonly string name;
  public readonly int level;
  public readonly string extra;
  public SkillDef(string name, int level, string extra) {
    this.name = name;
    this.level = level;
    this.extra = extra;
  }
}

///
/// contains static state of a card - no changing data
///
[Serializable]
public class CardDef {
  public readonly long id;
  public readonly CardPersonality personality;
  public readonly CardColor color;
  public readonly CardRank rank;
  public readonly int level;
  public readonly Rarity rarity;
  /// <summary>
  /// The constructor never leaves this null, and an empty list stands in for no skills.
  /// </summary>
  public readonly List<SkillDef> skills = null;

  public CardDef(long id, CardRank rank, CardColor color, CardPersonality personality,
      int level, Rarity rarity, List<SkillDef> skills = null) {
    this.id = id;
    this.rank = rank;
    this.color = color;
    this.personality = personality;
    this.level = level;
    this.rarity = rarity;
    this.skills = skills != null ? skills : new List<SkillDef>();
  }

  /// <summary>
  /// This is the cost to upgrade from this def's level, and it is 0 outside levels 1 to 3.
  /// </summary>
  public int upgrade_cost {
    get { return CardDataHelpers.LevelToUpgradeCost(this.level); }
  }

  public int burn_value {
    get { return CardDataHelpers.RarityToBurnValue(this.rarity); }
  }

  public List<SkillDef> GetSkills() {
    return this.skills;
  }

  /// <summary>
  /// This builds the string that CardDefStore.Get(string) splits. Rank is printed as its number
  /// (11 for a jack), a form the store's Enum.Parse accepts.
  /// </summary>
  public string GetPrettyID() {
    return string.Format("{0}{1}_{2}_{3}", (int)this.rank, this.color == CardColor.RED ? "R" : "B", this.personality, this.level);
  }
}
