/*
 * Waits for a press near a fixed world point, then orders the player's squad to move to that
 * point.
 */
using UnityEngine;
using System;

[Serializable]
[CategorizeClass("Tuto")]
public class TutoWaitRightClic : BehaviorNode
{
    public Vector3 Point;
    public float DistanceMax;
	
	public TutoWaitRightClic() 
	{
		
	}

    public override Vector2 EditorSize 
	{ 
		get 
		{ 
			return new Vector2(360, 130); 
		} 
	}
	
	protected override NodeState UpdateInternal(float dt)
	{
        // Input counts while the screen is pressed, or within 0.3 seconds after it was released.
        // Otherwise the node keeps Running.
        if (InputsManager.Instance.InputScreen0.IsDown == false &&
            InputsManager.Instance.InputScreen0.UnPressedTimer > 0.3)
        {
            return NodeState.Running;
        }

        // The screen position is converted to world space and must fall within DistanceMax of
        // Point. The squad is sent to Point itself, not to the pressed position.
        Vector3 pos = UI.Instance.ComputeWorldPos(InputsManager.Instance.InputScreen0.Position);

        if ((pos - Point).magnitude > DistanceMax)
            return NodeState.Running;

        Squad squad = SoldiersManager.Instance.GetPlayerSquadByFactionsId(BattleDataCenter.Instance.CtrledPlayerFactionId);
        SoldiersManager.Instance.MoveSquad(squad, Point);

		return NodeState.Success;
	}
	
	public override void Reset() {
		
	}

    protected override BehaviorNode CopyInternal()
    {
        TutoWaitRightClic node = new TutoWaitRightClic();
        node.Point = Point;
        node.DistanceMax = DistanceMax;
        return node;
    }
}
