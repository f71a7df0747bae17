/*
 * Behaviour-tree action that makes every unit of every squad in the player's controlled faction
 * play a jump animation. Each unit gets it through its own Animations list, using the node's
 * Duration and Factor. It succeeds in one tick.
 */
using System.Collections.Generic;
using UnityEngine;


public class SquadJump : BehaviorNode
{
    public float Duration;
    public float Factor;
    public SquadJump()
    {

    }

    protected override NodeState UpdateInternal(float dt)
    {
        List<Squad> squads = SoldiersManager.Instance.Squads;
        
        for (int i = 0; i < squads.Count; ++i)
        {
            Squad s = squads[i];
            
            // Only squads whose faction matches the controlled player's faction are affected;
            // enemy squads are skipped.
            if (s.FactionsId == BattleDataCenter.Instance.CtrledPlayerFactionId)
            {
                for (int j = 0; j < s.Units.Count; ++j)
                {
                    Unit u = s.Units[j];
                    u.Animations.Add(new SoldierJumpAnimation("bump", 0, Duration, Factor, Color.white));
                }
            }
        }

        return NodeState.Success;
    }

    protected override BehaviorNode CopyInternal()
    {

        var node = new SquadJump();
        node.Duration = Duration;
        node.Factor = Factor;
        return node;
    }
}
