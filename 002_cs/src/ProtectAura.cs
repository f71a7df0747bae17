/// <summary>
/// A timed squad aura adding a percentage defence bonus and granting temporary life. Binding and
/// unbinding first run the base bookkeeping. They then send the unit's life part the stored
/// temp-life percentage on bind and zero on unbind. As a result, expiry, Destroy, or replacement
/// through the manager clears the temporary life of each bound unit.
/// </summary>
public class ProtectAura : UnstackAura
{
    private FInt m_tempLifePercent = FInt.Zero;

    public ProtectAura(Squad squad, FInt defenseValue, FInt tempLifePercent, float suatainTime) : base(squad)
    {
        m_statsList.Add(new CorePlayStats(CorePlayStatsAttributeType.Defence, CorePlayCalcType.Percentage_BaseCalc, defenseValue));
        m_tempLifePercent = tempLifePercent;

        Begin(suatainTime);
    }

    public override void BindTarget(PartBuffDebuff target)
    {
        base.BindTarget(target);
        NotifyTempLifePart(target.Container, true);
    }

    public override void UnBindTarget(PartBuffDebuff target)
    {
        base.UnBindTarget(target);
        NotifyTempLifePart(target.Container, false);
    }

    //通知临时生命值改变
    private void NotifyTempLifePart(IPartsContainer container, bool isBind)
    {
        if (isBind)
        {
            PartLife.NotifyTempLifeChange(container, m_tempLifePercent);
        }
        else
        {
            PartLife.NotifyTempLifeChange(container, FInt.Zero);
        }
    }
    

    public override BuffDebuffType GetBuffDebuffType()
    {
        return BuffDebuffType.ProtectAura;
    }
}
