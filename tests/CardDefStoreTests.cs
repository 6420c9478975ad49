/*
 * Tests CardDefStore over the cards.db file. Each test instance loads the store afresh, then the
 * tests check parsed rows and skills, pretty-id round trips, errors for unknown cards, and random
 * picks of a rarity that skip blacklisted ranks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class CardDefStoreTests {
  CardDefStore store = new CardDefStore(Harness.DataPath("cards.db"));

  [Fact]
  public void RowsAndSkillStringsAreParsed() {
    CardDef dominant = store.Get(73);
    Assert.Equal(CardRank.QUEEN, dominant.rank);
    Assert.Equal(CardColor.RED, dominant.color);
    Assert.Equal(CardPersonality.MASTER_HORSEMAN_JOSEFA, dominant.personality);
    Assert.Equal(Rarity.UNCOMMON, dominant.rarity);
    SkillDef skill = Assert.Single(dominant.GetSkills());
    // The skill's extra string is kept unparsed, exactly as stored in the row.
    Assert.Equal(("dominant", 1, "ACE,KING;2"), (skill.name, skill.level, skill.extra));

    SkillDef slayer = store.Get(30).GetSkills()[0];
    Assert.Equal(("slayer", 0, "ACE"), (slayer.name, slayer.level, slayer.extra));
    // A skill with no extra data gives an empty string, not null.
    Assert.Equal(("upstart", 1, ""), (store.Get(473).GetSkills()[0].name, store.Get(473).GetSkills()[0].level, store.Get(473).GetSkills()[0].extra));
    Assert.Empty(store.Get("2B_MCNALLYS_GRUNT_1").GetSkills());
  }

  [Fact]
  public void PrettyIdsRoundTripForEveryRank() {
    // Each id must come back unchanged after id → pretty id → Get.
    foreach (long id in new long[] { 28, 30, 33, 37, 125, 48, 465, 467, 469, 88, 115, 54, 471 }) {
      CardDef def = store.Get(id);
      Assert.Equal(id, store.Get(def.GetPrettyID()).id);
    }
    Assert.Equal("14R_TOM_TIDE_THOMPSON_1", store.Get(471).GetPrettyID());
  }

  [Fact]
  public void UnknownCardsAreErrors() {
    // Assert.Throws needs the exact type, so an unknown numeric id or an unknown level throws
    // plain Exception, while an unknown personality throws ArgumentException.
    Assert.Throws<Exception>(() => store.Get(999999));
    Assert.Throws<Exception>(() => store.Get("2B_MCNALLYS_GRUNT_9"));
    Assert.Throws<ArgumentException>(() => store.Get("2B_NOBODY_1"));
  }

  [Fact]
  public void RandomCardsOfARarityAvoidTheBlacklistedRanks() {
    var all_but_ace = Enum.GetValues(typeof(CardRank)).Cast<CardRank>().Where(r => r != CardRank.ACE && r != CardRank.NONE).ToList();
    CardDef rare = store.GetRandomOfRarity(Rarity.RARE, all_but_ace);
    // With every rank but ACE blacklisted, the only rare card left is a level 1 ace.
    Assert.Equal((CardRank.ACE, Rarity.RARE, 1), (rare.rank, rare.rarity, rare.level));

    all_but_ace.Add(CardRank.ACE);
    // With every rank blacklisted, the store returns null instead of throwing.
    Assert.Null(store.GetRandomOfRarity(Rarity.COMMON, all_but_ace));
  }
}
