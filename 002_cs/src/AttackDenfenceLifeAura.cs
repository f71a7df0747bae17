/// <summary>
/// A permanent squad aura that adds percentage bonuses to attack, defence and life from one stats
/// list. Begin binds each current squad unit once. Its update step is empty, so the aura never
/// expires and never binds units that join later.
/// </summary>
public class AttackDenfenceLifeAura : SpecificEnhanceAura
{
    public AttackDenfenceLifeAura(Squad squad, FInt AttackBonus, FInt DefenceBonus, FInt LifeBonus) : base(squad)
    {
        m_statsList.Add(new CorePlayStats(CorePlayStatsAttributeType.Attack, CorePlayCalcType.Percentage_BaseCalc, AttackBonus));
        m_statsList.Add(new CorePlayStats(CorePlayStatsAttributeType.Defence, CorePlayCalcType.Percentage_BaseCalc, DefenceBonus));
        m_statsList.Add(new CorePlayStats(CorePlayStatsAttributeType.Life, CorePlayCalcType.Percentage_BaseCalc, LifeBonus));

        Begin();
    }

    public override BuffDebuffType GetBuffDebuffType()
    {
        return BuffDebuffType.PVPEnhancement;
    }
}
