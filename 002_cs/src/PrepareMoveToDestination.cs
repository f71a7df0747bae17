/*
 * Node whose only work is to mark itself initialized on its first update. SpecialActionName isn't
 * read here beyond copying. If IsBlockingAction is false it succeeds at once; if true it returns
 * Running on every tick and never finishes by itself.
 */
using System.Xml.Serialization;
using UnityEngine;


[CategorizeClass("Micro/Generic/SpawnShoot")]
[System.Serializable()]
public class PrepareMoveToDestination : BehaviorNode
{
    public string SpecialActionName;
    public bool IsBlockingAction;
    
    private bool m_initialized = false;

    public PrepareMoveToDestination()
    {
    }

    protected override NodeState UpdateInternal(float dt)
    {
        if (!m_initialized)
        {
            Initialize();
        }

        if (!IsBlockingAction)
        {
            return NodeState.Success;
        }
        return NodeState.Running;
    }

    public override void Initialize()
    {
        m_initialized = true;
    }

    public override void Reset()
    {
        // Clearing the flag makes the next update run Initialize again.
        m_initialized = false;
    }

    protected override BehaviorNode CopyInternal()
    {
        // The copy is built as a PrepareMoveToDestination with the same two values.
        return new PrepareMoveToDestination { SpecialActionName = SpecialActionName, IsBlockingAction = IsBlockingAction };
    }
}
