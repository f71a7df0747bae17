/*
 * Behavior-tree node that carries a serialized Enable flag, which CopyInternal copies, but its
 * update changes nothing and returns Success at once.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

[Serializable]
[XmlClassNameMapping("EnableReserve")]
[CategorizeClass("Micro/Gameplay")]
public class EnableReserve : BehaviorNode
{
    public bool Enable;

    public EnableReserve()
    {
    }

    [XmlIgnore]
    public override string TypeName
    {
        // The name is fixed and does not include the Enable value.
        get { return "EnableReserve"; }
    }
	protected override NodeState UpdateInternal (float dt)
	{
        return NodeState.Success;
	}

    public override void Reset()
    {
    }

    protected override BehaviorNode CopyInternal()
    {
        EnableReserve pNode = new EnableReserve();
        pNode.Enable = Enable;
        return pNode;
    }
}
