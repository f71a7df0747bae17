//主角技能使用统计
public class UseSkillStatistcs : BaseStatistcs
{
    /// <summary>
    /// 战斗ID
    /// </summary>
    public string iZhandouId;

    public SkillStatistcs[] skills;

    /// <summary>
    /// Fills all six slots with new SkillStatistcs objects, so callers can set skills[i] fields
    /// without null checks.
    /// </summary>
    public UseSkillStatistcs()
    {
        skills = new SkillStatistcs[6];

        for(int i=0; i<skills.Length; i++ )
        {
            skills[i] = new SkillStatistcs();
        }
    }

}
