/*
 * Action node that has the owning AIValidater summon either soldiers or a skill, chosen at random,
 * and always succeeds.
 */
using UnityEngine;
using System;
using BehaviorDesigner.Runtime;
using System.Xml.Serialization;
using LockStep;

[Serializable]
[CategorizeClass("PVPActions")]
public class AISummonAction : BehaviorNode
{
    public float SoldierOrSkillRate = 0.5f;

    public AISummonAction()
    {
        ;
    }

    [XmlIgnore]
    public override Vector2 EditorSize
    {
        get
        {
            return new Vector2(200, 60f);
        }
    }

    protected override NodeState UpdateInternal(float dt)
    {
        var validater = CurrentOwner as AIValidater;
        // The draw comes from LSRandom. With SoldierOrSkillRate 0.5, a draw of 0.3 summons
        // soldiers and 0.7 summons a skill. A rate of 0 never picks soldiers.
        var randomValue = LSRandom.Range(0f, 1f);
        if (randomValue < SoldierOrSkillRate)
        {
            validater.DoSummonSolider();
        }
        else
        {
            validater.DoSummonSkill();
        }
        return NodeState.Success;
    }

    public override void Reset()
    {
        ;
    }

    protected override BehaviorNode CopyInternal()
    {
        var copy = new AISummonAction();
        copy.SoldierOrSkillRate = SoldierOrSkillRate;
        return copy;
    }
}
