/*
 * Waits until the AI variable for a skill equals the configured status. It returns Running on each
 * tick until then and Success once they match.
 */
using System.Xml.Serialization;
using UnityEngine;

[System.Serializable]
[CategorizeClass("PVE")]
public class CheckSkillCast : BehaviorNode
{
    [Order(2)]
    public string skillId;
    [Order(1)]
    public int status;

    public CheckSkillCast()
    {

    }

    public CheckSkillCast(string iskillId,int istatus)
    {
        skillId = iskillId;
        status = istatus;
    }

    [XmlIgnore]
    public override Vector2 EditorSize
    {
        get { return new Vector2(260, 60); }
    }

    [XmlIgnore]
    public override Color Color
    {
        get { return Color.red; }
    }

    public override void Initialize()
    {

    }

    protected override NodeState UpdateInternal(float dt)
    {
        // The variable name is the skill id after the "skill_" prefix, e.g. skillId "12" reads
        // "skill_12".
        string skillVarName = "skill_" + skillId;
        // The values are compared as floats with a 0.001 tolerance, so status 1 matches a stored
        // 1.0004 but not 1.01.
        if (System.Math.Abs(AIManager.Instance.GetVariable(skillVarName) - status) < 0.001f)
        {
            return NodeState.Success;
        }

        return NodeState.Running;
    }

    public override void Reset()
    {
    }

    protected override BehaviorNode CopyInternal()
    {
        CheckSkillCast copy = new CheckSkillCast(skillId, status);
       
        copy.skillId = skillId;
        copy.status = status;

        return copy;
    }
}
