/*
 * Behavior-tree action, serialized under the name ForbiddenSkillsAction, that copies its enable
 * flag into GuideForbidenSkills on the SkillManager skill object for
 * EnmCorpsType.MERCENARY_CIRCLE_DEFENCE and succeeds in one update.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
[Serializable]
[XmlClassNameMapping("ForbiddenSkillsAction")]
[CategorizeClass("PVE")]
public class ForbiddenSkillButtons : BehaviorNode
{
    [Order(1)]
    public bool enable;

    public ForbiddenSkillButtons()
    {
    }
    public ForbiddenSkillButtons(bool ienable)
    {
        enable = ienable;
    }
	[XmlIgnore]
	public override Vector2 EditorSize
	{
		get { return new Vector2(260, 60); }
	}
	[XmlIgnore]
    public override Color Color
    {
        get { return Color.green; }
    }

    public override void Initialize()
    {
    }
    protected override NodeState UpdateInternal(float dt)
    {
        SkillManager skillManager = SkillManager.Instance;
        // Only this one skill object is changed, and it must already be registered for that corps
        // type because the result is used directly.
        SkillDataLogic skillDirect = skillManager.GetSkillObjet(cs.EnmCorpsType.MERCENARY_CIRCLE_DEFENCE);
        skillDirect.GuideForbidenSkills = enable;
        return NodeState.Success;
    }

    public override void Reset()
    {
    }

    protected override BehaviorNode CopyInternal()
    {
        // The constructor has already set enable, so this assignment writes the same value again.
        ForbiddenSkillButtons pNode = new ForbiddenSkillButtons(enable);
        pNode.enable = enable;
        return pNode;
    }
}
