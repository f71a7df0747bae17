/*
 * Behavior-tree condition that succeeds while the tower squad for the given faction and tower row
 * still has at least one unit.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.TW
{
    [TaskCategory("TW")]
    public class IsTowerAlived : Conditional
    {
        public SharedInt factionID;
        public SharedInt towerID;
        public override TaskStatus OnUpdate()
        {
            // towerID is cast straight to the tower-row enum, so it must hold one of that enum's
            // values.
            var towerSquad = PVPComLoader.Instance.GetTowerSquad(factionID.Value, (TowerInfoMono.E_towerRow)towerID.Value);
            if (towerSquad != null && towerSquad.Count > 0) return TaskStatus.Success;
            return TaskStatus.Failure;
        }
    }
}
