/// <summary>
/// A timed squad aura that adds a percentage attack bonus and binds current and later squad units
/// until it expires.
/// </summary>
public class AttackAura : UnstackAura
{
    public AttackAura(Squad squad, FInt percent, float suatainTime) : base(squad)
    {
        m_statsList.Add(new CorePlayStats(CorePlayStatsAttributeType.Attack, CorePlayCalcType.Percentage_BaseCalc, percent));

        Begin(suatainTime);
    }

    public override BuffDebuffType GetBuffDebuffType()
    {
        return BuffDebuffType.AttackAura;
    }
}
