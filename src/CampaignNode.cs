using System.Collections.Generic;
using System.Linq;
using CardSkills;
using System;

public class BattleRewards {
    public int mastery_level;
    public int gold;
    public int gunpowder;
    public long card_def_id = -1;

    public BattleRewards(int mastery_level, int gold = 0, int gunpowder = 0, long card_def_id = -1) { 
        this.mastery_level = mastery_level;
        this.gold = gold;
        this.gunpowder = gunpowder;
        this.card_def_id = card_def_id;
    }
}

public class CampaignNode {
    public delegate void OnMasteryAchievedFun(int nv, int ov);

    const int DEFAULT_GOLD = 35;
    const int DEFAULT_POWDER = 0;
    const long DEFAULT_CARD_DEF_ID = -1;

    public OnMasteryAchievedFun on_mastery_achieved = (a, b) => { };
    public int map_idx;
    public int node_idx;
    public CardPersonality opponent_id;
    public List<string> opponent_deck;
    public int num_rounds;
    public bool free_first_level;
    public List<BattleRewards> rewards = new List<BattleRewards>();
    /// <summary>
    /// -1 means no mastery yet, so the next level is 0.
    /// </summary>
    public int mastery_achieved = -1;

    public BattlefieldCondition battlefield_condition;

    int energy_cost = 1;
    int max_mastery_level = 2;

    public CampaignNode(int map_idx, int node_idx, CardPersonality opponent_id, List<string> opponent_deck, 
            int num_rounds = 13, BattlefieldCondition battlefield_condition = null) {
        this.map_idx = map_idx;
        this.node_idx = node_idx;
        this.opponent_id = opponent_id;
        this.opponent_deck = opponent_deck;
        this.battlefield_condition = battlefield_condition;
        this.num_rounds = num_rounds;

        SetDefaultRewards();
    }

    public int battle_id {
        get {
            return new BattleID(map_idx, node_idx).Encode();
        }
    }

    /// <summary>
    /// Gets the next mastery level, capped at the maximum.
    /// </summary>
    public int GetNextMasteryLevel() => Math.Min(max_mastery_level, mastery_achieved + 1);

    public void SetRewards(int mastery_level, int gold, int powder, long card_def_id = DEFAULT_CARD_DEF_ID) {
        // Negative levels are not rejected and would make the list index throw.
        if (mastery_level > max_mastery_level) {
            return;
        }
        
        // This replaces an entry in place, relying on SetDefaultRewards having filled indices 0
        // through max_mastery_level.
        rewards[mastery_level] = new BattleRewards(mastery_level, gold, powder, card_def_id);
    }

    /// <summary>
    /// Gets rewards, won't ever return null. If no explicit rewards were set, default ones will be returned.
    /// </summary>
    public BattleRewards GetNextRewards() {
        var next_mastery = GetNextMasteryLevel();
        // This is only true at the cap (mastery 2 already achieved), so repeat wins give a flat 35
        // gold instead of the mastery-2 entry.
        if (next_mastery == mastery_achieved) {
            return new BattleRewards(next_mastery, DEFAULT_GOLD, DEFAULT_POWDER, DEFAULT_CARD_DEF_ID);
        }
        return rewards[next_mastery];
    }

    public void SetDefaultRewards(int base_gold = DEFAULT_GOLD, int base_powder = DEFAULT_POWDER) {
        // Mastery 0 - 1x Gold
        // Mastery 1 - 2x Gold
        // Mastery 2 - 3x Gold
        for (int i = 0; i < max_mastery_level + 1; i++) {
            // With the default of 35 gold, levels 0, 1 and 2 pay 35, 70 and 105. Gunpowder does
            // not scale.
            rewards.Add(new BattleRewards(i, base_gold * (i + 1), base_powder, DEFAULT_CARD_DEF_ID));
        }
    }

    public int GetEnergyCost() {
        // Only the very first clear can be free.
        if (GetNextMasteryLevel() == 0 && free_first_level) { 
            return 0; 
        }
        return energy_cost;
    }

    public void SetMasteryAchieved(int mastery_level) {
        int prev = mastery_achieved;
        mastery_achieved = mastery_level;
        on_mastery_achieved(mastery_achieved, prev);
    }

    public void NoteOutcome(Outcome outcome) {
        WarProfileModel profile = WarUtil.GetProfile();
        // Rewards are read before mastery advances, so a win pays the level that was just earned.
        BattleRewards next_rewards = GetNextRewards();

        if (outcome == Outcome.WIN) {
            int next_mastery = GetNextMasteryLevel();
            SetMasteryAchieved(next_mastery);
            profile.CompleteCampaignNode(battle_id, next_mastery);

            // Write rewards.
            if (next_rewards.gold > 0) { 
                profile.AddGold(next_rewards.gold, SourcesAndSinks.PVE_WIN);
            }
            if (next_rewards.gunpowder > 0) {
                profile.AddGunpowder(next_rewards.gunpowder, SourcesAndSinks.PVE_WIN);
            }
            if (next_rewards.card_def_id >= 0) {
                var card_instance = profile.CreateCardInstance(next_rewards.card_def_id);
                profile.AddCardToInventory(card_instance.Encode(), WarProfileModel.AddCardReason.REWARD, true);
            }
        } else if (outcome == Outcome.LOSS || outcome == Outcome.DRAW) {
            // Pay half the gold of the next rewards, even if the player lost.
            profile.AddGold(next_rewards.gold / 2, SourcesAndSinks.PVE_LOSS);
        }
    }

    public List<CardDef> GetMasteryDeck(int mastery) {
        List<CardDef> base_deck = new List<CardDef>();

        // Get the CardDef
        foreach (string card_def_id in opponent_deck) {
            var card_def = UnityUtil.GetRoot().GetComponent<CardDefProvider>().Get(card_def_id);
            base_deck.Add(card_def);
        }

        // Don't bother modifying.
        if (mastery == 0) {
            return base_deck; 
        }

        // Return a deck that has appropriately inflated propeties based on the mastery level.
        List<CardDef> mastery_deck = new List<CardDef>();
        foreach (var card in base_deck) {
            mastery_deck.Add(BoostCard(card, mastery));
        }
        return mastery_deck;
    }

    /// <summary>
    /// Creates a boosted copy of a card for higher mastery levels. Makes assumption about upper-bounds of 
    /// certain properties.
    /// </summary>
    private CardDef BoostCard(CardDef card, int amount) {
        // Skills with a level above 0 get amount added, except morbid, which is widened by ranks
        // instead. Skills at level 0 stay the same, except slayer.
        List<SkillDef> skills = new List<SkillDef>();
        foreach (SkillDef skill in card.GetSkills()) {
            if (skill.level > 0) {
                // Special case: morbid is a +/- thing.
                if (skill.name == "morbid") {
                    // Walk along the possible morbids and try appending or prepending.
                    string boosted_extra = skill.extra;
                    SkillHelpers.ParseExtra(skill.extra, ranks => {
                        // Each step tries to add the next higher rank and falls back to the next
                        // lower rank only when the higher one is not a defined CardRank. With a
                        // range of ranks 3 to 5 and amount 2, the upper ranks are 6 and 7.
                        for (int i = 1; i < amount + 1; i++) {
                            // The ranks list grows with each added rank, so each step offsets
                            // from the current ends and the range has no gap.
                            CardRank upper_rank = Util.GetLast(ranks) + 1;
                            CardRank lower_rank = ranks[0] - 1;
                            if (Enum.IsDefined(typeof(CardRank), upper_rank)) {
                                boosted_extra = boosted_extra + "," + upper_rank.ToString();
                                ranks.Add(upper_rank);
                            }
                            else if (Enum.IsDefined(typeof(CardRank), lower_rank)) {
                                boosted_extra = boosted_extra.Insert(0, lower_rank.ToString() + ",");
                                ranks.Insert(0, lower_rank);
                            }
                        }
                    }, null, null, null);

                    skills.Add(new SkillDef(skill.name, skill.level, boosted_extra));
                } else {
                    // Boost simple level skills.
                    skills.Add(new SkillDef(skill.name, skill.level + amount, skill.extra));
                }
                } else {
                // Special case: slayer can have 0 level effectiveness if only. Forces it.
                if (skill.name == "slayer") {
                    // To make the runtime consumption code simpler, we need to convert the 
                    // field params into a single string with all the rank, color, and rarity sets.
                    List<string> boosted_extras = new List<string>();
                    SkillHelpers.ParseExtra(skill.extra, ranks => {
                        for (int i = 1; i < amount + 1; i++) {
                            CardRank upper_rank = Util.GetLast(ranks) + 1;
                            CardRank lower_rank = ranks[0] - 1;
                            if (Enum.IsDefined(typeof(CardRank), upper_rank)) {
                                // The list is changed here, so GetLast and ranks[0] move each step
                                // and the range grows outward by one each time.
                                ranks.Add(upper_rank);
                                // Order matters here! There can be only one primary slayer check.
                                // And it must be the first one.
                            } else if (Enum.IsDefined(typeof(CardRank), lower_rank)) {
                                ranks.Insert(0, lower_rank);
                            }
                        }
                        // The parts are joined in rank, color, rarity order with ";". Only the
                        // first color is kept.
                        boosted_extras.Add(String.Join(",", ranks.Select(r => r.ToString()).ToArray()));
                    }, colors => {
                        boosted_extras.Add(colors[0].ToString());
                    }, rarities => {
                        boosted_extras.Add(String.Join(",", rarities.Select(r => r.ToString()).ToArray()));
                    }, null);

                    skills.Add(new SkillDef(skill.name, skill.level, String.Join(";", boosted_extras)));
                } else {
                    skills.Add(skill);
                }
            }
        }
        return new CardDef(
            card.id,
            card.rank,
            card.color,
            card.personality,
            card.level,
            card.rarity,
            skills
        );
    }
}
