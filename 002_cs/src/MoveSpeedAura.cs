/// <summary>
/// A timed squad aura adding a percentage move-speed bonus. It binds current units at once and
/// newly joined ones on later updates until it expires.
/// </summary>
public class MoveSpeedAura : UnstackAura
{
    public MoveSpeedAura(Squad squad, FInt speedValue, float suatainTime) : base(squad)
    {
        m_statsList.Add(new CorePlayStats(CorePlayStatsAttributeType.MoveSpeed, CorePlayCalcType.Percentage_BaseCalc, speedValue));

        Begin(suatainTime);
    }

    public override BuffDebuffType GetBuffDebuffType()
    {
        return BuffDebuffType.MoveSpeedAura;
    }
}
