/*
 * Non-incremental achievement tracking the furthest campaign position reached, computed as map_idx
 * * 5 + node_idx from each progress key. Its ten thresholds run from 4 to 49 in steps of 5. Each
 * equals map_idx * 5 + 4 for maps 0 to 9, and every tier pays gems.
 */
using System.Collections.Generic;
using LorleNex;
using System.Linq;

class MapWin : Achievement
{
    WarProfileModel profile;

    public MapWin(WarProfileModel profile) : base("map_win")
    {
        this.profile = profile;
        levels = new List<AchievementLevelDef>();
        levels.Add(new AchievementLevelDef(4, new AchievementRewards(0, 0, 5, -1) ));
        levels.Add(new AchievementLevelDef(9, new AchievementRewards(0, 0, 5, -1) ));
        levels.Add(new AchievementLevelDef(14, new AchievementRewards(0, 0, 5, -1)));
        levels.Add(new AchievementLevelDef(19, new AchievementRewards(0, 0, 5, -1)));
        levels.Add(new AchievementLevelDef(24, new AchievementRewards(0, 0, 5, -1)));
        levels.Add(new AchievementLevelDef(29, new AchievementRewards(0, 0, 5, -1)));
        levels.Add(new AchievementLevelDef(34, new AchievementRewards(0, 0, 5, -1)));
        levels.Add(new AchievementLevelDef(39, new AchievementRewards(0, 0, 5, -1)));
        levels.Add(new AchievementLevelDef(44, new AchievementRewards(0, 0, 5, -1)));
        levels.Add(new AchievementLevelDef(49, new AchievementRewards(0, 0, 10, -1)));
        is_incremental = false;
    }

    public override int GetMetric()
    {
        var campaign_progress = profile.GetCampaignProgress();
        // With no progress the metric is -1, below every threshold. Condition is then false and
        // GetNextLevelIdx returns 0.
        if(campaign_progress.Count == 0) return -1;

        // Each key is decoded and the highest position is kept. Map 1, node 4 gives 1 * 5 + 4 = 9,
        // which meets the second tier.
        return campaign_progress.Max((KeyValuePair<int, int> pair) => BattleID.Decode(pair.Key).map_idx * 5 + BattleID.Decode(pair.Key).node_idx );
    }

    public override float GetProgress()
    {
        var prev_requirement = GetCurrentLevelIdx() > 0 ? GetPreviousLevel().requirement : 0;
        var requirement = GetCurrentLevel().requirement;
        var delta_requirement = requirement - prev_requirement;

        // At index 1 (4 to 9), a metric of 6 gives (6 - 4) / 5 = 0.4. The list never shows this
        // value because is_incremental is false.
        return (float) (GetMetric() - prev_requirement) / delta_requirement;
    }

    public override bool Condition()
    {
        return GetMetric() >= GetCurrentLevel().requirement;
    }
}
