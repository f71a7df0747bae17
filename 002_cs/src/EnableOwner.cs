/*
 * Behavior-tree node that sets Enabled on the current tree's owner when that owner is an
 * IScriptOwner, and logs an error otherwise.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

[Serializable]
[XmlClassNameMapping("EnableOwner")]
[CategorizeClass("Unused")]
public class EnableOwner : BehaviorNode
{
    public EnableOwner()
    {
    }
	
	protected override NodeState UpdateInternal (float dt)
	{
        IScriptOwner scriptOwner = BehaviorTree.CurrentTree.Owner as IScriptOwner;
        if (scriptOwner != null)
        {
            scriptOwner.Enabled = true;
        }
        else
        {
            Logger.LogError("script owner is null");
        }

	    // Success is returned on both paths, so a missing owner never stalls the tree.
	    return NodeState.Success;
	}

    public override void Reset()
    {
    }

    protected override BehaviorNode CopyInternal()
    {
        return new EnableOwner();
    }
}
