/*
 * A tutorial node that sends the tutorial hand, through the TutorialHandManager on HandTutoUI, to
 * the fixed ScreenPosition set on the node. It fails if either is missing and otherwise succeeds
 * in the same update.
 */
using UnityEngine;

[System.Serializable()]
[CategorizeClass("Tuto")]
public class MoveUIHandToUIElement : BehaviorNode
{
	public Vector3 ScreenPosition;

    public MoveUIHandToUIElement()
    {
    
    }

    protected override NodeState UpdateInternal(float dt)
    {
		GameObject handGo = GameObject.Find("HandTutoUI");

		if (handGo == null)
		{
			return NodeState.Fail;
		}

		TutorialHandManager thm = handGo.GetComponent<TutorialHandManager>();

		if (thm == null)
		{
			return NodeState.Fail;
		}

		thm.PointScreenPosition(ScreenPosition);

        return NodeState.Success;
    }

	public override void Reset()
	{
	}

	protected override BehaviorNode CopyInternal()
	{
		return new MoveUIHandToUIElement() { ScreenPosition = ScreenPosition };
	}
}
