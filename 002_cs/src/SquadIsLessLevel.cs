/*
 * Condition node that reads the controlled player's level when IsSelf is set, or one enemy
 * player's level otherwise, and compares it with the configured Level.
 */
using UnityEngine;

[System.Serializable]
[CategorizeClass("Micro/SquadIsGreaterLevel")]
public class SquadIsLessLevel : BehaviorNode
{
    public bool IsSelf = false;
    public int Level;

    protected override NodeState UpdateInternal(float dt)
    {
        var level = IsSelf ? BattleDataCenter.Instance.GetBattleFieldPlayer(BattleDataCenter.Instance.CtrledPlayerFactionId).Level :
                                BattleDataCenter.Instance.GetBattleFieldPlayer(BattleDataCenter.Instance.GetOneEnemyId(BattleDataCenter.Instance.CtrledPlayerFactionId)).Level;
        // Success when that level is no greater than Level: level 4 against Level 4 succeeds, and
        // level 5 fails.
        if (level <= Level)
        {
            return NodeState.Success;
        }

        return NodeState.Fail;
    }

    protected override BehaviorNode CopyInternal()
    {
        return new SquadIsLessLevel()
        {
            IsSelf = IsSelf,
            Level = Level,
        };
    }
}
