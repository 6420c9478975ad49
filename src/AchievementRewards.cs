/// <summary>
/// Currency amounts and an optional card definition id paid for one tier. A negative card id grants
/// no card.
/// </summary>
public class AchievementRewards
{
    public int gold;
    public int gunpowder;
    public int gems;
    public long card_def_id = -1;
    
    
    public AchievementRewards(int gold = 0, int gunpowder = 0, int gems = 0, long card_def_id = -1)
    {
        this.gold = gold;
        this.gunpowder = gunpowder;
        this.gems = gems;
        this.card_def_id = card_def_id;
    }
}
