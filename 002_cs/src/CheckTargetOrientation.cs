/*
 * Condition node that takes the signed angle between the first van's heading and the line from the
 * squad's center of mass to the controlled player's first unit. With Superior set it succeeds when
 * the absolute angle is above AngleLimit, otherwise when it is below. It fails when the player
 * squad or its first unit is missing.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

[Serializable]
[CategorizeClass("Micro/Generic")]
public class CheckTargetOrientation : BehaviorNode
{
    public float AngleLimit = 90f;
    public bool Superior = true;

    public CheckTargetOrientation()
    {
    }
    static Color s_color = new Color(0f, 0.5f, 0.6f);

    public override Color Color
    {
        get { return s_color; }
    }

    protected override NodeState UpdateInternal(float dt)
    {

        Squad squad = CurrentOwner as Squad;
        Van vanCenter = squad.FirstUnit as Van;

		if (SoldiersManager.Instance.GetPlayerSquadByFactionsId(BattleDataCenter.Instance.CtrledPlayerFactionId) == null || 
			SoldiersManager.Instance.GetPlayerSquadByFactionsId(BattleDataCenter.Instance.CtrledPlayerFactionId).FirstUnit == null)
		{
			return NodeState.Fail;
		}
        Vector3 targetDestination = SoldiersManager.Instance.GetPlayerSquadByFactionsId(BattleDataCenter.Instance.CtrledPlayerFactionId).FirstUnit.Position;
        Vector3 backuptargetPosition = vanCenter.Destination;

        // The angle is read from the van's Destination after SetDestination, not from
        // targetDestination directly.
        vanCenter.SetDestination(targetDestination);
        Vector3 arrow = vanCenter.Destination - squad.CenterOfMass;
        float angle = GenericTool.AngleSigned(vanCenter.m_direction, arrow, Vector3.up);


        // Writing the saved value back keeps this check from changing the van's destination.
        vanCenter.Destination = backuptargetPosition;
        // Example: an angle of -135 has absolute value 135, above the default 90, so Superior true
        // succeeds and false fails; exactly 90 fails in both modes.
        if (Superior)
        {
            if (Mathf.Abs(angle) > AngleLimit)
            {
                return NodeState.Success;
            }
        }
        else
        {
            if (Mathf.Abs(angle) < AngleLimit)
            {
                return NodeState.Success;
            }
        }

        return NodeState.Fail;

    }

    public override void Reset()
    {
    }

    protected override BehaviorNode CopyInternal()
    {
        var copy = new CheckTargetOrientation();
        copy.AngleLimit = AngleLimit;
        copy.Superior = Superior;
        return copy;
    }
}
