/*
 * Maps each sort mode to a three-argument comparer for card definitions. Each comparer checks its
 * own key and then falls back through RankSort to IDSort, so NameSort orders by personality, then
 * level, then rank, then id. The caller's tiebreaker is returned only when the ids are equal as
 * well. Noop ignores everything and returns 0.
 */
using System;
using UnityEngine;
using I2.Loc;

public static class SortComparers
{

  public static Func<CardDef, CardDef, int, int> Get(SortModes sort_mode)
  {
    switch (sort_mode)
    {
      case (SortModes.RANK):
        return RankSort;

      case (SortModes.COLOR):
        return ColorSort;

      case (SortModes.RARITY):
        return RaritySort;

      case (SortModes.LEVEL):
        return LevelSort;

      case (SortModes.NAME):
        return NameSort;

      default:
        return Noop;
    }
  }

  //==========================================================================
  //
  // TIERED SORTS
  //
  //==========================================================================

  private static int RankSort(CardDef a, CardDef b, int tiebreaker)
  {
    if (a.rank < b.rank) return -1;
    if (a.rank > b.rank) return 1;
    return IDSort(a, b, tiebreaker);
  }


  private static int IDSort(CardDef a, CardDef b, int tiebreaker)
  {
    if (a.id < b.id) return -1;
    if (a.id > b.id) return 1;
    // Equal ids hand the decision back to the caller through the tiebreaker.
    return tiebreaker;
  }

  private static int ColorSort(CardDef a, CardDef b, int tiebreaker)
  {
    CardColor a_color = a.color;
    CardColor b_color = b.color;
    // Red sorts first and blue last, with any other color between them; equal colors fall through
    // to rank.
    if (a_color == CardColor.RED && a_color != b_color) return -1;
    if (b_color == CardColor.RED && a_color != b_color) return 1;
    if (a_color == CardColor.BLUE && a_color != b_color) return 1;
    if (b_color == CardColor.BLUE && a_color != b_color) return -1;
    return RankSort(a, b, tiebreaker);
  }

  private static int RaritySort(CardDef a, CardDef b, int tiebreaker)
  {
    if (a.rarity < b.rarity) return -1;
    if (a.rarity > b.rarity) return 1;
    return RankSort(a, b, tiebreaker);
  }

  private static int LevelSort(CardDef a, CardDef b, int tiebreaker)
  {
    if (a.level < b.level) return -1;
    if (a.level > b.level) return 1;
    return RankSort(a, b, tiebreaker);
  }

  private static int NameSort(CardDef a, CardDef b, int tiebreaker)
  {
    // Compares the enum names as strings, so personalities sort alphabetically by name, not by
    // enum value.
    int name_comparison = a.personality.ToString().CompareTo(b.personality.ToString());
    if (name_comparison != 0)
    {
      return name_comparison;
    }
    return LevelSort(a, b, tiebreaker);
  }

  private static int Noop(CardDef a, CardDef b, int tiebreaker)
  {
    // Returns 0 even when the tiebreaker is not 0.
    return 0;
  }

}
