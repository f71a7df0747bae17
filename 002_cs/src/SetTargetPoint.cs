/*
 * Writes the target point of the squad's first unit, read as a Van, and always reports Success.
 * With PlayerIsTarget set it uses the controlled player's first unit position. Otherwise it uses
 * the unit's initial position or the fixed Point.
 */
using System;
using UnityEngine;

[Serializable]
[CategorizeClass("Micro/Generic")]
public class SetTargetPoint : BehaviorNode {
    public Vector3 Point;
    public bool InitialPoint;
    public bool PlayerIsTarget;

    public override Vector2 EditorSize {
        get {
            return new Vector2(310, 90);
        }
    }

    protected override NodeState UpdateInternal(float dt) {
        var squad = CurrentOwner as Squad;
        var unit = squad.FirstUnit as Van;

        if (PlayerIsTarget) {
            // With no player squad, or a squad without a first unit, TargetPoint keeps its old
            // value. The node still succeeds, and the InitialPoint and Point options are not used
            // on this path.
            if (SoldiersManager.Instance.GetPlayerSquadByFactionsId(BattleDataCenter.Instance.CtrledPlayerFactionId) != null
                && SoldiersManager.Instance.GetPlayerSquadByFactionsId(BattleDataCenter.Instance.CtrledPlayerFactionId).FirstUnit != null ) {
            	unit.TargetPoint = SoldiersManager.Instance.GetPlayerSquadByFactionsId(BattleDataCenter.Instance.CtrledPlayerFactionId).FirstUnit.Position;
		}
            return NodeState.Success;
        }

        if (InitialPoint) {
            unit.TargetPoint = unit.InitialPosition;
        }
        else {
            unit.TargetPoint = Point;
        }

        return NodeState.Success;
    }

    protected override BehaviorNode CopyInternal() {
        return new SetTargetPoint() {
            PlayerIsTarget = PlayerIsTarget,
            InitialPoint = InitialPoint,
            Point = Point
        };
    }
}
