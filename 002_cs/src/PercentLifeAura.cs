/// <summary>
/// A permanent squad aura adding a percentage life bonus that lasts only while the squad holds a
/// MercenaryNoNameI unit. Each update first runs the base step, which binds new units. It then
/// destroys the aura if no such unit remains. With a null squad, the check is skipped and the aura
/// stays.
/// </summary>
public class PercentLifeAura : UnstackAura
{
    public PercentLifeAura(Squad squad, FInt lifeValue) : base(squad)
    {
        m_statsList.Add(new CorePlayStats(CorePlayStatsAttributeType.Life, CorePlayCalcType.Percentage_BaseCalc, lifeValue));

        Begin();
    }

    public override void LogicUpdate(float dt)
    {
        base.LogicUpdate(dt);
        Squad squad = m_squad;
        if (squad != null)
        {
            bool bHaveLiaoZhi = false;
            for (int i = 0; i < squad.Units.Count; ++i)
            {
                Unit unit = squad.Units[i];
                if (unit is MercenaryNoNameI)
                {
                    bHaveLiaoZhi = true;
                }
            }
            if (bHaveLiaoZhi == false)
            {
                Destroy();
            }
        }
    }

    public override BuffDebuffType GetBuffDebuffType()
    {
        return BuffDebuffType.PercentLifeAura;
    }
}
