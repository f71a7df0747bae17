/// <summary>
/// A timed defence bonus for one unit, applied as a fixed number at the final calculation stage,
/// with no squad.
/// </summary>
public class UnDamagedAura : UnstackAura
{
    public UnDamagedAura(Unit unit, FInt defenceValue, float sustainTime) : base(null)
    {
        m_statsList.Add(new CorePlayStats(CorePlayStatsAttributeType.Defence, CorePlayCalcType.FixedNumber_FinalCalc, defenceValue));

        Begin(unit, sustainTime);
    }

    public override BuffDebuffType GetBuffDebuffType()
    {
        return BuffDebuffType.UnDamaged;
    }
}
