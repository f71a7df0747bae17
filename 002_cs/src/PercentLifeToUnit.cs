/// <summary>
/// A permanent percentage life bonus bound to one unit and no squad. It never rebinds and never
/// expires by time.
/// </summary>
public class PercentLifeToUnit : UnstackAura
{
    public PercentLifeToUnit(Unit unit, FInt lifeValue) : base(null)
    {
        m_statsList.Add(new CorePlayStats(CorePlayStatsAttributeType.Life, CorePlayCalcType.Percentage_BaseCalc, lifeValue));

        Begin(unit);
    }

    public override BuffDebuffType GetBuffDebuffType()
    {
        return BuffDebuffType.PercentLifeToUnit;
    }
}
