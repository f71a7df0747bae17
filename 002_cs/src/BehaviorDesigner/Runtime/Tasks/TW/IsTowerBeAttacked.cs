/*
 * Behavior-tree condition that succeeds when the faction's alive tower reports it has been hit,
 * and fails when there is no alive tower or no hit.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.TW
{
    [TaskCategory("TW")]
    public class IsTowerBeAttacked : Conditional
    {
        public SharedInt factionID;
        public override TaskStatus OnUpdate()
        {
            Squad towerSquad = PVPComLoader.Instance.GetAliveTower(factionID.Value);
            if (towerSquad == null) return TaskStatus.Failure;

            // Only the squad's first unit is checked, read as a TowerAoe for its BeHit flag.
            var tower = towerSquad.FirstUnit as TowerAoe;
            if (tower.BeHit)
            {
                return TaskStatus.Success;
            }

            return TaskStatus.Failure;
        }
    }
}
