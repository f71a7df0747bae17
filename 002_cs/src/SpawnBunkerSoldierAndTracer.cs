/*
 * Builds a computer-team squad for the given faction and corps at a position. It takes the named
 * formation's slot list, trims it to the requested size and creates the squad through
 * SoldiersManager. It can then tag every unit as a black soldier and give the squad copies of a
 * script's behavior nodes.
 */
using System;
using UnityEngine;

/// <summary>
/// 生成掩体兵和追踪兵
/// </summary>
public static class SpawnBunkerSoldierAndTracer
{
    public static Squad Create(int factionsId, int corspsId, int quantity, Vector3 position,
        string formation, bool isBlack, string script, string nameLeader)
    {
        var formationList = FormationsManager.GetFormation(formation, new Vector3(0, 0, 0), true);

        // A quantity of zero, or one at least as large as the formation, keeps every slot.
        // Otherwise the slots past the quantity are dropped: 9 slots with quantity 5 removes 4
        // slots starting at index 5.
        if (quantity != 0 && quantity < formationList.Count)
        {
            formationList.RemoveRange(formationList.Count - (formationList.Count - quantity),
                (formationList.Count - quantity));
        }

        Squad squad = SoldiersManager.Instance.CreateASquadOfVer2
        (corspsId, factionsId, UnitTeamType.Computer, position, formationList, 0, false,
            nameLeader, false, false, true);

        if (isBlack)
        {
            foreach (Unit u in squad.Units)
            {
                Mercenary s = u as Mercenary;
                s.TeamInformation = SoldierTeamInformation.BlackSoldier;
            }
        }

        if (!string.IsNullOrEmpty(script))
        {
            ScriptAsset scriptable = ScriptAssetsManager.GetScript(script);
            foreach (BehaviorNode node in scriptable.Actions)
            {
                // Each node is copied so squads do not share node instances, and each copy is
                // ticked every 0.2.
                squad.AddBehaviorNode(node.Copy(), 0.2f);
            }
        }

        return squad;
    }
}
