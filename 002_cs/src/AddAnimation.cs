/*
 * Stores a target object and its own copy of an animation, and returns Success on its first update
 * without applying either.
 */
using System.Xml.Serialization;
using UnityEngine;

[System.Serializable]
[CategorizeClass("Unused")]
public class AddAnimation : BehaviorNode
{
    private readonly AnimationBase m_animation;
    private readonly GameObject m_gameObject;

    public AddAnimation(GameObject target, AnimationBase animation)
    {
        m_gameObject = target;
        // Because the animation is copied here, each node owns a separate animation instance,
        // including nodes made by CopyInternal.
        m_animation = animation.Copy();
    }

    protected override NodeState UpdateInternal(float dt)
    {
        return NodeState.Success;
    }

    public override void Reset()
    {
    }

    protected override BehaviorNode CopyInternal()
    {
        return new AddAnimation(m_gameObject, m_animation);
    }
}
