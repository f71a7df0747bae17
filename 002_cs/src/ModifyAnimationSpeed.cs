/*
 * Slows the owner's child sprite animation to speed 0.3 and creates a temporary GameObject whose
 * GeyserAnimationCoroutine checks every 0.1 seconds. It keeps the speed at 0.3 until about 66
 * percent of TimeToWait and then sets it back to 1. The helper object is destroyed after
 * TimeToWait seconds, which also stops its coroutines.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
[Serializable] 
[XmlClassNameMapping("ModifyAnimationSpeed")]
[CategorizeClass("Micro/SquadAction")]
public class ModifyAnimationSpeed: BehaviorNode
{
    public string AnimationName;
    public int TimeToWait = 2;
    GameObject m_coroutine;

    public ModifyAnimationSpeed()
	{
	}
	
	protected override NodeState UpdateInternal (float dt)
	{
        // The tree owner must be a MonoBehaviour with an exSpriteAnimation below it that has a
        // current animation.
        MonoBehaviour go = BehaviorTree.CurrentTree.Owner as MonoBehaviour;
        go.GetComponentInChildren<exSpriteAnimation>().GetCurrentAnimation().speed = 0.3f;
        m_coroutine = new GameObject();
        m_coroutine.AddComponent(typeof(GeyserAnimationCoroutine));
        m_coroutine.name = "GeyserAnimationCoroutine";
        m_coroutine.GetComponent<GeyserAnimationCoroutine>().launchCoroutine(go.GetComponentInChildren<exSpriteAnimation>(), TimeToWait);
		UnityEngine.Object.Destroy(m_coroutine, TimeToWait); 

        return NodeState.Success;
	}
	
    protected override BehaviorNode CopyInternal()
    {
        ModifyAnimationSpeed pNode = new ModifyAnimationSpeed();
        pNode.AnimationName = AnimationName;
        pNode.TimeToWait = TimeToWait;
        return pNode;
    }
}

/// <summary>
/// Helper MonoBehaviour that exists only to host the speed coroutine, because StartCoroutine needs
/// a component.
/// </summary>
public class GeyserAnimationCoroutine : MonoBehaviour
{
    public void launchCoroutine(exSpriteAnimation animation, float timeToWait)
    {
        StartCoroutine(coroutine(animation, timeToWait, 0f));
    }

    IEnumerator coroutine(exSpriteAnimation animation, float timeToWait, float actualTime)
    {
        yield return new WaitForSeconds(0.1f);
        // actualTime grows by 0.1 per step. For example, TimeToWait 2 keeps speed 0.3 until
        // actualTime reaches 1.32, then switches to 1.
        float speed = (actualTime >= timeToWait * 0.66f) ? 1f : 0.3f;
        // Unity's null test on the component skips the change if the animation was destroyed in
        // the meantime.
        if(animation && animation.GetCurrentAnimation() != null)
        {
            animation.GetCurrentAnimation().speed = speed;
        }
        // The chain stops once actualTime reaches 67 percent of the wait; with 2 seconds, the last
        // step runs at about actualTime 1.4 and sets speed 1.
        if (actualTime < timeToWait - (timeToWait * 0.33f))
        {
            StartCoroutine(coroutine(animation, timeToWait, actualTime + 0.1f));
        }
    }
}
