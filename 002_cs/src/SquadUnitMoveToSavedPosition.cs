/*
 * Sends squad units back to a position saved on each unit under SaveName, then removes that saved
 * entry. Squads are chosen as in the AI-setting action. Squad outputs for this node come first,
 * then the owner when ApplyOnOwner is set, and otherwise every squad of the controlled player's
 * faction. Dead units are skipped and keep their saved entry.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable()]
[CategorizeClass("Micro/SquadAction")]
public class SquadUnitMoveToSavedPosition : BehaviorNode
{
    public string SaveName;

    public bool ApplyOnOwner;

    public SquadUnitMoveToSavedPosition()
    { }
    
    protected override NodeState UpdateInternal(float dt)
    {
        List<Squad> squads = new List<Squad>();
        // A non-null output list wins over ApplyOnOwner; only its Squad entries are used.
        List<object> outPut = BehaviorTree.CurrentTree.GetOutObject(this.Guid);

        if (outPut != null)
        {
            foreach (var o in outPut)
            {
                if (o is Squad)
                {
                    squads.Add((Squad)o);
                }
            }
        }
        else if (ApplyOnOwner)
        {
            Squad squad = BehaviorNode.CurrentOwner as Squad;
            if (squad != null)
                squads.Add(squad);
        }

        // Reached both when nothing was linked and when the links yielded no squads.
        if (squads.Count == 0)
        {
            List<Squad> squad = SoldiersManager.Instance.Squads;
            
            for (int i = 0; i < squad.Count; ++i)
            {
                Squad s = squad[i];
                
                if (s.FactionsId == BattleDataCenter.Instance.CtrledPlayerFactionId)
                {
                    squads.Add(s);
                }
            }
        }

        if (squads != null)
        {
            foreach (Squad squad in squads)
            {
                foreach (Unit unit in squad.Units)
                {
                    if (!unit.IsDead)
                    {
                        Vector3 targetPos = unit.GetSavedPosition(SaveName);
                        unit.SetDestination(targetPos);
                        // Removing the entry after use means a second run finds no position saved
                        // under this name for these units.
                        unit.RemoveSavedPosition(SaveName);
                    }
                }
            }

        }
        // return the final Success value
        return NodeState.Success;
    }

    protected override BehaviorNode CopyInternal()
    {
        SquadUnitMoveToSavedPosition node = new SquadUnitMoveToSavedPosition();
        node.ApplyOnOwner = ApplyOnOwner;
        node.SaveName = SaveName;

        return node;
    }
}
