/*
 * Tiered achievement counting PvP battles played, read from profile data. Thresholds double at
 * each tier from 10 to 320.
 */
using System.Collections.Generic;
using LorleNex;

class PVPVeteran : Achievement
{
    WarProfileModel profile;

    public PVPVeteran(WarProfileModel profile) : base("pvp_veteran")
    {
        this.profile = profile;
        levels = new List<AchievementLevelDef>();
        levels.Add(new AchievementLevelDef(10, new AchievementRewards(20, 0, 0, -1) ));
        levels.Add(new AchievementLevelDef(20, new AchievementRewards(100, 0, 0, -1) ));
        levels.Add(new AchievementLevelDef(40, new AchievementRewards(200, 2, 0, -1)));
        levels.Add(new AchievementLevelDef(80, new AchievementRewards(300, 5, 0, -1)));
        levels.Add(new AchievementLevelDef(160, new AchievementRewards(400, 10, 0, -1)));
        levels.Add(new AchievementLevelDef(320, new AchievementRewards(0, 0, 25, -1)));
    }

    public override int GetMetric()
    {
        return profile.data.num_pvp_battles_played;
    }

    public override float GetProgress()
    {
        // At index 2 (20 to 40), 30 battles give (30 - 20) / 20 = 0.5. Tier 0 measures from 0.
        var prev_requirement = GetCurrentLevelIdx() > 0 ? GetPreviousLevel().requirement : 0;
        var requirement = GetCurrentLevel().requirement;
        var delta_requirement = requirement - prev_requirement;

        return (float) (GetMetric() - prev_requirement) / delta_requirement;
    }

    public override bool Condition()
    {
        // Met once the played count reaches the current threshold.
        return GetMetric() >= GetCurrentLevel().requirement;
    }
}
