using System.Collections.Generic;
using LorleNex;

/// <summary>
/// A lower rank is better. Requirements descend, and a tier is met when the rank is strictly below
/// it.
/// </summary>
class RankHero : Achievement
{
    WarProfileModel profile;

    public RankHero(WarProfileModel profile) : base("rank_hero")
    {
        this.profile = profile;
        levels = new List<AchievementLevelDef>();
        levels.Add(new AchievementLevelDef(100, new AchievementRewards(0, 5, 0, -1) ));
        levels.Add(new AchievementLevelDef(75, new AchievementRewards(0, 10, 0, -1) ));
        levels.Add(new AchievementLevelDef(50, new AchievementRewards(0, 15, 0, -1)));
        levels.Add(new AchievementLevelDef(25, new AchievementRewards(0, 0, 25, -1)));
        levels.Add(new AchievementLevelDef(10, new AchievementRewards(0, 0, 50, -1)));
        levels.Add(new AchievementLevelDef(5, new AchievementRewards(0, 0, 100, -1)));
        is_incremental = false;
    }

    public override int GetMetric()
    {
        // A rank of 0 or less is treated as unranked and mapped to 100000, which is worse than
        // every tier.
        return profile.data.highest_seen_rank > 0 ? profile.data.highest_seen_rank : 100000;
    }

    public override float GetProgress()
    {
        // This is the ratio rank / requirement, and it shrinks as the player improves.
        // is_incremental is false, so the list never shows it as a bar.
        return (float) GetMetric() / GetCurrentLevel().requirement;
    }

    public override bool Condition()
    {
        return GetMetric() < GetCurrentLevel().requirement;
    }

    public override int GetNextLevelIdx()
    {
        // The first tier whose threshold is still at or below the metric is the next one, as
        // Condition leaves it unmet. Example: rank 30 gives index 3 (25), and so does rank 25.
        return levels.FindIndex((AchievementLevelDef def) => def.requirement <= GetMetric());
    }
}
