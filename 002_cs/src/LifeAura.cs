/// <summary>
/// A permanent squad aura adding a fixed life amount. It binds current units at once and newly
/// joined units on later updates.
/// </summary>
public class LifeAura : UnstackAura
{
    public LifeAura(Squad squad, FInt lifeValue) : base(squad)
    {
        m_statsList.Add(new CorePlayStats(CorePlayStatsAttributeType.Life, CorePlayCalcType.FixedNumber_BaseCalc, lifeValue));

        Begin();
    }

    public override BuffDebuffType GetBuffDebuffType()
    {
        return BuffDebuffType.LifeAura;
    }
}
