using System;

[CategorizeClassAttribute("Unused")] //Mark as UNUSED until we know that it will break functionality
[Serializable]
public class ActivateOwnerAction : BehaviorNode
{
    public ActivateOwnerAction()
    {
    }

    protected override NodeState UpdateInternal(float dt)
    {
        var owner = BehaviorTree.CurrentTree.Owner as IScriptOwner;
        if(owner != null)
        {
            owner.Enabled = true;
            owner.Paused = true;
        }
        return NodeState.Success;
    }


    public override void Reset()
    {
    }


    protected override BehaviorNode CopyInternal()
    {
        return new ActivateOwnerAction();
    }

    #if UNITY_EDITOR
    public override void DebugPrint(int depth = 0)
    {
        UnityEngine.Debug.Log(DebugString(depth));
    }
    #endif


}
