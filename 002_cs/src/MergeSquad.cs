/*
 * Behavior-tree node that gathers the squads whose faction id equals the local player's id and
 * merges them through SoldiersManager, but only when there are exactly two. Any other count,
 * including zero, leaves the squads as they are. It always reports Success.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
[Serializable]
[XmlClassNameMapping("MergeSquad")]
[CategorizeClass("PVE/Spawn")]
public class MergeSquad : BehaviorNode
{
    [XmlIgnore]
    public override Vector2 EditorSize
    {
        get { return new Vector2(260, 40); }
    }

    protected override NodeState UpdateInternal(float dt)
    {
        int squadCount = 0;
        System.Collections.Generic.List<Squad> squads = new System.Collections.Generic.List<Squad>();

        System.Collections.Generic.List<Squad> squadsManager = SoldiersManager.Instance.Squads;
        for (int isquad = 0; isquad < squadsManager.Count; isquad++)
        {
            Squad squad = squadsManager[isquad];
            int playerID = DataCenter.Instance.player.playerID;
            if (squad.FactionsId == playerID)
            {
                squads.Add(squad);
                squadCount++;
            }
        }
        if (squadCount != 2)
        {
            return NodeState.Success;
        }
        // squads[0] is passed first and squads[1] second, in the order they appear in the
        // manager's list.
        SoldiersManager.Instance.MergeSquads(squads[0], squads[1], true);
        return NodeState.Success;
    }

    public override void Reset()
    {
        
    }

    protected override BehaviorNode CopyInternal()
    {
        return new MergeSquad();
    }
}
