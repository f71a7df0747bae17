/*
 * Behaviour-tree action that gives squads a new AI script or removes their current AI. It picks
 * its squads in a fixed order. First come the Squad objects the tree lists as outputs for this
 * node. If there are none, the owner squad is used when ApplyOnOwner is set. If that still yields
 * nothing, all squads of the player's controlled faction are used. An empty AIScript stops and
 * clears each chosen squad's AI tree; otherwise the script is added with Frequency.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

[Serializable()]
[CategorizeClass("Micro/SquadAction")]
public class SquadSetAIAction : BehaviorNode, IInableBehavior
{
    public string AIScript;
    public float Frequency = 0.2f;
    public bool ApplyOnOwner;
    
    
    public SquadSetAIAction()
    { }

    public override Vector2 EditorSize
    {
        get { return new Vector2(250, 80); }
    }
    
    protected override NodeState UpdateInternal(float dt)
    {
        List<Squad> squads = new List<Squad>();
        // A non-null output list takes priority even if ApplyOnOwner is set; entries that are not
        // Squad are ignored.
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

        // This fallback also runs when the output list held only non-Squad objects.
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
        
        if (squads != null && squads.Count > 0)
        {
            foreach (Squad squad in squads)
            {
                // An empty script removes AI: the tree is stopped before being dropped, so it does
                // not keep running.
                if (string.IsNullOrEmpty(AIScript))
                {
                    if (squad.AITree != null)
                    {
                        squad.AITree.Stop();
                        squad.AITree = null;
                    }
                }
                else
                {
                    squad.AddAI(AIScript, Frequency);
                }
            }

        }
        // return the final Success value
        return NodeState.Success;
    }

    protected override BehaviorNode CopyInternal()
    {
        SquadSetAIAction node = new SquadSetAIAction();
        node.AIScript = AIScript;
        node.ApplyOnOwner = ApplyOnOwner;
        node.Frequency = Frequency;

        return node;
    }
}
