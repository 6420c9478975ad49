/*
 * Tiered achievement counting PvP battles won, read from profile data. Thresholds run from 1 to
 * 50, and rewards move from gold and gunpowder to gems.
 */
using System.Collections.Generic;
using LorleNex;

class PVPHero : Achievement
{
    WarProfileModel profile;

    public PVPHero(WarProfileModel profile) : base("pvp_hero")
    {
        this.profile = profile;
        levels = new List<AchievementLevelDef>();
        levels.Add(new AchievementLevelDef(1, new AchievementRewards(50, 0, 0, -1) ));
        levels.Add(new AchievementLevelDef(5, new AchievementRewards(100, 0, 0, -1) ));
        levels.Add(new AchievementLevelDef(10, new AchievementRewards(200, 5, 0, -1)));
        levels.Add(new AchievementLevelDef(15, new AchievementRewards(300, 10, 0, -1)));
        levels.Add(new AchievementLevelDef(20, new AchievementRewards(0, 0, 25, -1)));
        levels.Add(new AchievementLevelDef(50, new AchievementRewards(0, 0, 50, -1)));
    }

    public override int GetMetric()
    {
        return profile.data.num_pvp_battles_won;
    }

    public override float GetProgress()
    {
        // At index 3 (10 to 15), 12 wins give (12 - 10) / 5 = 0.4. Tier 0 measures from 0.
        var prev_requirement = GetCurrentLevelIdx() > 0 ? GetPreviousLevel().requirement : 0;
        var requirement = GetCurrentLevel().requirement;
        var delta_requirement = requirement - prev_requirement;

        return (float) (GetMetric() - prev_requirement) / delta_requirement;
    }

    public override bool Condition()
    {
        // Met as soon as the win count reaches the current threshold. The polling loop advances
        // one tier per visit.
        return GetMetric() >= GetCurrentLevel().requirement;
    }
}
