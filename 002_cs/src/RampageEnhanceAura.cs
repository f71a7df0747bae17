/// <summary>
/// A timed squad aura adding percentage bonuses to attack rate and move speed from one stats list.
/// The manager keeps only one live, and creating it consumes an Invincibility power-up for the same
/// duration.
/// </summary>
public class RampageEnhanceAura : UnstackAura
{
    public RampageEnhanceAura(Squad squad, FInt AttackSpeedBonus, FInt MoveSpeedBonus, float sustainTime) : base(squad)
    {
        m_statsList.Add(new CorePlayStats(CorePlayStatsAttributeType.AttackRate, CorePlayCalcType.Percentage_BaseCalc, AttackSpeedBonus));
        m_statsList.Add(new CorePlayStats(CorePlayStatsAttributeType.MoveSpeed, CorePlayCalcType.Percentage_BaseCalc, MoveSpeedBonus));

        Begin(sustainTime);
    }

    public override BuffDebuffType GetBuffDebuffType()
    {
        return BuffDebuffType.RampageBuff;
    }
}
