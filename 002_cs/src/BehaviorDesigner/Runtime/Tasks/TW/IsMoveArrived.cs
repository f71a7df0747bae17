/*
 * Behavior-tree condition that succeeds when the squad of the given faction is centred near
 * movePosition, and fails otherwise.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.TW
{

    [TaskCategory("TW")]
    public class IsMoveArrived : Conditional
    {
        public SharedInt factionID;
        public SharedVector3 movePosition;
        public override TaskStatus OnUpdate()
        {
            Squad squad = SoldiersManager.Instance.GetPlayerSquadByFactionsId(factionID.Value);
            // A missing or empty squad counts as arrived.
            if (squad == null || squad.Count == 0) return TaskStatus.Success;

            // Compares the squared distance, so arrival means within about 2.24 units (the square
            // root of 5), in all three axes.
            if ((squad.CenterOfMass - movePosition.Value).sqrMagnitude < 5f)
            {
                return TaskStatus.Success;
            }
            return TaskStatus.Failure;
        }
    }
}
