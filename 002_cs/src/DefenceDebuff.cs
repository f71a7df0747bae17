/// <summary>
/// A timed debuff bound to one unit that lowers defence by the given percentage (the value is
/// negated, so 20 becomes -20). It never spreads to the squad.
/// </summary>
public class DefenceDebuff : UnstackAura
{
    public DefenceDebuff(Squad squad, FInt lifeValue, float duration, Unit debuffUnit) : base(squad)
    {
        m_statsList.Add(new CorePlayStats(CorePlayStatsAttributeType.Defence, CorePlayCalcType.Percentage_BaseCalc, -1 * lifeValue));

        Begin(debuffUnit, duration);
    }

    public override BuffDebuffType GetBuffDebuffType()
    {
        return BuffDebuffType.DefenceDbuff;
    }
}
