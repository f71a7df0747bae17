/// <summary>
/// A timed squad aura adding a percentage attack-rate bonus. The manager marks the squad and
/// consumes an Invincibility power-up of equal duration when creating it.
/// </summary>
public class StimulateAura : UnstackAura
{
    public StimulateAura(Squad squad, FInt attackRateBonus, float sustainTime) : base(squad)
    {
        m_statsList.Add(new CorePlayStats(CorePlayStatsAttributeType.AttackRate, CorePlayCalcType.Percentage_BaseCalc, attackRateBonus));

        Begin(sustainTime);
    }

    public override BuffDebuffType GetBuffDebuffType()
    {
        return BuffDebuffType.Stimulate;
    }
}
