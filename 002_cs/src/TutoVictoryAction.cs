/*
 * Tutorial node that returns Success on its first update with no side effects. In the editor it
 * uses the same yellow-green color as TutoLoginAction.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

[Serializable]
[CategorizeClass("Tuto")]
public class TutoVictoryAction : BehaviorNode
{
    public TutoVictoryAction()
    {
    }

    [XmlIgnore]
    public override Color Color { get { return new Color(0.7f, 1.0f, 0.0f); } }

    protected override NodeState UpdateInternal(float dt)
    {
        return NodeState.Success;
    }

    public override void Reset()
    {
    }

    protected override BehaviorNode CopyInternal()
    {
        return new TutoVictoryAction();
    }
}
