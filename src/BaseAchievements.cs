/*
 * Base for tiered achievements. It holds an ordered list of tiers, each a threshold with rewards,
 * and the index of the tier being pursued. Subclasses supply the metric, the condition and the
 * progress fraction. The base finds tiers from the metric, moves the index forward and builds the
 * localized name. SyncCurrentLevel sets the index from the metric at start, and IncrementLevel
 * advances it after a payout. Both clear is_active at the last tier.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using System;
using LorleNex;

public class Achievement
{
    public string id;
    /// <summary>
    /// Cleared once the last tier is met. The polling loop and sync in Achievements skip inactive
    /// achievements.
    /// </summary>
    public bool is_active = true;
    /// <summary>
    /// When false, the list row hides its progress bar.
    /// </summary>
    public bool is_incremental = true;

    protected List<AchievementLevelDef> levels = new List<AchievementLevelDef >();
    protected int current_level_idx = 0;

    public Achievement(string id)
    {
        this.id = id;
    }

    public AchievementRewards GetRewards()
    {
        var current = GetCurrentLevel();

        return (current == null) ? null : current.rewards;
    }

    public virtual float GetProgress()
    {
        return 0.0f;
    }

    public virtual bool Condition()
    {
        return false;
    }

    public virtual int GetMetric()
    {
        return 0;
    }

    public AchievementLevelDef GetPreviousLevel()
    {
        var idx = GetPreviousLevelIdx();
        // Tier 0 has no previous tier, so this returns null. Callers check the index before using
        // the result.
        if (idx < 0) return null;
        return levels[idx];
    }

    public int GetPreviousLevelIdx()
    {
        return GetCurrentLevelIdx() - 1;
    }

    public AchievementLevelDef GetNextLevel()
    {
        var idx = GetNextLevelIdx();
        // FindIndex gives -1 when every requirement is met, and then this returns null.
        if (idx < 0) return null;
        return levels[idx];
    }

    public virtual AchievementLevelDef GetCurrentLevel()
    {
        return levels[current_level_idx];
    }

    public int GetCurrentLevelIdx()
    {
        return current_level_idx;
    }

    public void SetCurrentLevelIdx(int idx)
    {
        current_level_idx = idx;
    }

    public virtual int GetNextLevelIdx()
    {
        // Assumes thresholds ascend. For CampaignHero with a metric of 7, the first requirement
        // above 7 is 10, at index 2. The result comes from the metric, not from current_level_idx.
        return levels.FindIndex((AchievementLevelDef def) => def.requirement > GetMetric());
    }

    public int GetMaxLevelIdx()
    {
        return levels.Count - 1;
    }

    public void SyncCurrentLevel()
    {
        // On CampaignHero, a metric of 7 sets index 2. A metric of 60 passes every threshold, so
        // the index goes to the last tier and polling stops.
        if(GetNextLevelIdx() == -1)
        {
            SetCurrentLevelIdx(GetMaxLevelIdx());
            is_active = false;
        }
        else
        {
            SetCurrentLevelIdx(GetNextLevelIdx());
        }
    }

    public void IncrementLevel()
    {
        // At the last tier the index stays where it is and only is_active is cleared.
        if(current_level_idx == GetMaxLevelIdx())
        {
            is_active = false;
        }
        else
        {
            SetCurrentLevelIdx(current_level_idx + 1);
        }

    }

    public string GetLocalizedName()
    {
        // If the single '<ID>_NAME' key exists, a 1-based tier counter is appended; index 2 of six
        // tiers gives ' (3/6)'. Otherwise the per-tier key '<ID>_NAME_<idx>' is used without a
        // counter.
        string localized_name = I2.Loc.ScriptLocalization.Get(id.ToUpper() + "_NAME");

        if(string.IsNullOrEmpty(localized_name))
        {
            localized_name = I2.Loc.ScriptLocalization.Get(id.ToUpper() + "_NAME_" + GetCurrentLevelIdx());
        }
        else
        {
            localized_name += string.Format(" ({0}/{1})", current_level_idx+1, GetMaxLevelIdx()+1);
        }

        return localized_name;
    }


    
}

/// <summary>
/// One tier: the metric threshold to reach and the rewards paid when it is reached.
/// </summary>
public class AchievementLevelDef
{
    public int requirement;
    public AchievementRewards rewards;

    public AchievementLevelDef(int requirement, AchievementRewards rewards)
    {
        this.requirement = requirement;
        this.rewards = rewards;
    }
}
