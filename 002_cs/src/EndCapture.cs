/*
 * Behavior-tree node that ends the capture on CapturePoint.CurrentPoint in a single update and
 * then succeeds; Reset and copying carry no state.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

[Serializable]
[XmlClassNameMapping("EndCapture")]
[CategorizeClass("Micro/Gameplay")]
public class EndCapture : BehaviorNode
{
    private bool m_initialized = false;

    public EndCapture()
    {
    }
	
	protected override NodeState UpdateInternal (float dt)
	{
        CapturePoint.CurrentPoint.EndCapture();

        return NodeState.Success;
	}

    public override void Reset()
    {
    }

    protected override BehaviorNode CopyInternal()
    {
        return new EndCapture();
    }
}
