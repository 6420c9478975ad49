/// <summary>
/// Holds an achievement's localized name, including any tier counter, as it reads at construction
/// time.
/// </summary>
public class AchievementNotificationData
{
    public string name;

    public AchievementNotificationData(Achievement achievement)
    {
        this.name = achievement.GetLocalizedName();
    }
}
