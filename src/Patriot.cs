/*
 * Tiered achievement counting cards played for one side. RED selects the 'new_albion_patriot' id
 * and the num_new_albion_cards_played counter. Any other colour selects 'albion_patriot' and
 * num_albion_cards_played. Achievements registers one instance for RED and one for BLUE.
 * Thresholds double from 25 to 3200.
 */
using System.Collections.Generic;
using LorleNex;

class Patriot : Achievement
{
    public CardColor color;
    WarProfileModel profile;

    /// <summary>
    /// The id is chosen by the same colour test as GetMetric, so the id and the counter always
    /// refer to the same side.
    /// </summary>
    public Patriot(CardColor color, WarProfileModel profile) : base(color == CardColor.RED ? "new_albion_patriot" : "albion_patriot") {
        this.profile = profile;
        this.color = color;
        levels = new List<AchievementLevelDef>();
        levels.Add(new AchievementLevelDef(25, new AchievementRewards(50, 0, 0, -1) ));
        levels.Add(new AchievementLevelDef(50, new AchievementRewards(100, 0, 0, -1) ));
        levels.Add(new AchievementLevelDef(100, new AchievementRewards(150, 0, 0, -1)));
        levels.Add(new AchievementLevelDef(200, new AchievementRewards(200, 5, 0, -1)));
        levels.Add(new AchievementLevelDef(400, new AchievementRewards(250, 10, 0, -1)));
        levels.Add(new AchievementLevelDef(800, new AchievementRewards(300, 15, 0, -1)));
        levels.Add(new AchievementLevelDef(1600, new AchievementRewards(0, 0, 10, -1)));
        levels.Add(new AchievementLevelDef(3200, new AchievementRewards(0, 0, 50, -1)));
    }

    public override int GetMetric()
    {
        return color == CardColor.RED ? profile.data.num_new_albion_cards_played : profile.data.num_albion_cards_played;
    }

    public override float GetProgress()
    {
        // At index 3 (100 to 200), 150 cards give (150 - 100) / 100 = 0.5. Tier 0 measures from 0.
        var prev_requirement = GetCurrentLevelIdx() > 0 ? GetPreviousLevel().requirement : 0;
        var requirement = GetCurrentLevel().requirement;
        var delta_requirement = requirement - prev_requirement;

        return (float) (GetMetric() - prev_requirement) / delta_requirement;
    }

    public override bool Condition()
    {
        return GetMetric() >= GetCurrentLevel().requirement;
    }

    /// <summary>
    /// Returns the threshold that Condition compares against.
    /// </summary>
    private int GetRequirementForLevel()
    {
        return GetCurrentLevel().requirement;
    }
}
