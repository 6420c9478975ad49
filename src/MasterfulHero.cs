/*
 * Tiered achievement whose metric is the sum of all values in the profile's campaign progress map.
 * Its thresholds and rewards match CampaignHero's, except for the card id on the last tier.
 */
using System.Collections.Generic;
using LorleNex;
using System.Linq;

class MasterfulHero : Achievement
{
    WarProfileModel profile;

    public MasterfulHero(WarProfileModel profile) : base("masterful_hero")
    {
        this.profile = profile;
        levels = new List<AchievementLevelDef>();
        levels.Add(new AchievementLevelDef(1, new AchievementRewards(50, 0, 0, -1) ));
        levels.Add(new AchievementLevelDef(5, new AchievementRewards(100, 0, 0, -1) ));
        levels.Add(new AchievementLevelDef(10, new AchievementRewards(200, 5, 0, -1)));
        levels.Add(new AchievementLevelDef(15, new AchievementRewards(300, 10, 0, -1)));
        levels.Add(new AchievementLevelDef(20, new AchievementRewards(0, 0, 25, -1)));
        levels.Add(new AchievementLevelDef(50, new AchievementRewards(0, 0, 0, 446)));
    }

    public override int GetMetric()
    {
        // An empty map sums to 0, which is below the first threshold of 1.
        return profile.GetCampaignProgress().Sum((KeyValuePair<int, int> pair) => pair.Value);
    }

    public override float GetProgress()
    {
        // At index 4 (15 to 20), a sum of 18 gives (18 - 15) / 5 = 0.6. Tier 0 measures from 0.
        var prev_requirement = GetCurrentLevelIdx() > 0 ? GetPreviousLevel().requirement : 0;
        var requirement = GetCurrentLevel().requirement;
        var delta_requirement = requirement - prev_requirement;

        return (float) (GetMetric() - prev_requirement) / delta_requirement;
    }

    public override bool Condition()
    {
        return GetMetric() >= GetCurrentLevel().requirement;
    }
}
