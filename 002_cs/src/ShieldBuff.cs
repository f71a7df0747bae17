/// <summary>
/// A timed squad shield with its own hit-point pool; its Shield stat entry carries zero.
/// MinShieldHp subtracts damage and returns true while the pool stays above zero. Otherwise it
/// destroys the buff and returns false (50 minus 60 gives -10, so false).
/// </summary>
public class ShieldBuff : UnstackAura
{
    private FInt m_shieldHp;

    public ShieldBuff(Squad squad, FInt shieldHp, float sustainTime) : base(squad)
    {
        m_statsList.Add(new CorePlayStats(CorePlayStatsAttributeType.Shield, CorePlayCalcType.None, FInt.Zero));
        m_shieldHp = shieldHp;

        Begin(sustainTime);
    }
    public FInt ShieldHp
    {
        get
        {
            return m_shieldHp;
        }
    }
    public override BuffDebuffType GetBuffDebuffType()
    {
        return BuffDebuffType.ShieldBuff;
    }
    public bool MinShieldHp(FInt minHp)
    {
        m_shieldHp -= minHp;
        if (m_shieldHp > 0)
        {
            return true;
        }
        else
        {
            Destroy();
            return false;
        }
    }
}
