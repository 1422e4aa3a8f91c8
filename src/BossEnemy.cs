/// <summary>
/// The enemy's PlayerCombat reads its stats from here.
/// </summary>
public class BossEnemy : FightStatsCalculator
{
    private BossData _data;

    public void Init(BossData data)
    {
        _data = data;
    }

    public override FighterStats GetFighterStats()
    {
        return _data.FighterStats;
    }
}
