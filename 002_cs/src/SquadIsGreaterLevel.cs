/*
 * Condition node comparing a player's level with the configured Level. It reads the controlled
 * player's own level when IsSelf is set, and otherwise the level of one enemy of the controlled
 * player's faction.
 */
using UnityEngine;

[System.Serializable]
[CategorizeClass("Micro/SquadIsGreaterLevel")]
public class SquadIsGreaterLevel : BehaviorNode
{
    public bool IsSelf = false;
    public int Level;

    protected override NodeState UpdateInternal(float dt)
    {
        var level = IsSelf ? BattleDataCenter.Instance.GetBattleFieldPlayer(BattleDataCenter.Instance.CtrledPlayerFactionId).Level :
                                BattleDataCenter.Instance.GetBattleFieldPlayer(BattleDataCenter.Instance.GetOneEnemyId(BattleDataCenter.Instance.CtrledPlayerFactionId)).Level;
        // Success when the level is at most Level: level 3 against Level 5 succeeds, and level 6
        // fails.
        if (level <= Level)
        {
            return NodeState.Success;
        }

        return NodeState.Fail;
    }

    protected override BehaviorNode CopyInternal()
    {
        return new SquadIsGreaterLevel()
        {
            IsSelf = IsSelf,
            Level = Level,
        };
    }
}
