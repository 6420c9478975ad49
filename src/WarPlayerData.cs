/// <summary>
/// Holds a player's skill rating, set once at construction.
/// </summary>
class WarPlayerData
{
    public int skill_rating;

    public WarPlayerData(int skill_rating)
    {
        this.skill_rating = skill_rating;
    }
}
