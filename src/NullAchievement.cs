/*
 * Achievement with one tier that is always met. The metric is fixed at 1, so GetProgress is 1 / 1
 * = 1.0.
 */
using System.Collections.Generic;

class NullAchievement : Achievement
{
    public NullAchievement() : base("null")
    {
        levels = new List<AchievementLevelDef>();
        levels.Add(new AchievementLevelDef(1, new AchievementRewards(50, 0, 0, -1) ));
    }

    public override int GetMetric()
    {
        return 1;
    }

    public override float GetProgress()
    {
        return (float) GetMetric() / GetCurrentLevel().requirement;
    }

    public override bool Condition()
    {
        // If polled, it pays 50 gold once and is then deactivated, since its only tier is also its
        // last.
        return true;
    }
}
