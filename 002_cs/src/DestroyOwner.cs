/*
 * Node that destroys the GameObject owning its tree, then reports Success. It also reports Success
 * when the owner is not a GameObject.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
[CategorizeClass("Common")]
public class DestroyOwner : BehaviorNode
{
    public DestroyOwner() {}
    [XmlIgnore]
    public override Color Color { get { return Color.yellow; } }

    public override string TypeName { get { return "DestroyOwner"; } }

	protected override NodeState UpdateInternal(float dt)
	{
        // The tree's Owner is cast with as, so a non-GameObject owner yields null and is left
        // untouched.
        var tree = CurrentOwner as BehaviorTree;
        var gameobject = tree.Owner as GameObject;
        if (gameobject != null)
            GameObject.Destroy(gameobject);
		return NodeState.Success;

	}

	public override void Reset()
	{
	}

	protected override BehaviorNode CopyInternal()
	{
        return new DestroyOwner();
	}
}
