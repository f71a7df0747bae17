//主角使用的技能统计
public class SkillStatistcs
{
    /// <summary> 主角技能类型 param1 : Hero_SkillType</summary>
    public string skill;

    /// <summary> 技能使用数量（小于或等于10）</summary>
    public int num;

}
