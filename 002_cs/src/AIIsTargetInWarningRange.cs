/*
 * Condition node that uses SoldiersManager's range-aware lookup to find a controlled-player squad
 * within Range of the AI squad's first unit. On a hit it stores that squad as the AI squad's
 * TargetSquad and succeeds; otherwise it fails and leaves TargetSquad unchanged.
 */
using UnityEngine;
using System;
using BehaviorDesigner.Runtime;
using System.Xml.Serialization;

[Serializable]
[CategorizeClass("PVPActions")]
public class AIIsTargetInWarningRange : BehaviorNode
{
    /// <summary>
    /// Search radius in world units, converted to FInt before the lookup. Copies carry it through
    /// the one-argument constructor.
    /// </summary>
    public int Range;

    public AIIsTargetInWarningRange(int range)
    {
        this.Range = range;
    }

    public AIIsTargetInWarningRange()
    {
        ;
    }

    [XmlIgnore]
    public override Vector2 EditorSize
    {
        get
        {
            return new Vector2(200, 60f);
        }
    }
    protected override NodeState UpdateInternal(float dt)
    {
        var squad = SoldiersManager.Instance.GetPlayerSquadByFactionsId(BattleDataCenter.Instance.GetOneCtrledPlayersEnemyId());

        if (squad == null)
        {
            return NodeState.Fail;
        }

        // Success depends only on whether the lookup returned a squad.
        bool result = IsInWarningRange(squad);

        if (result)
        {
            return NodeState.Success;
        }
        else
        {
            return NodeState.Fail;
        }
    }

    private bool IsInWarningRange(Squad squad)
    {
        Vector3 pos = squad.FirstUnit.Position;
        FInt range = FInt.Create(Range);

        Squad result = SoldiersManager.Instance.GetPlayerSquadByFactionsId(BattleDataCenter.Instance.CtrledPlayerFactionId, pos, range);
        if (result != null)
        {
            squad.TargetSquad = result;
            return true;
        }

        return false;
    }

    public override void Reset()
    {
        ;
    }

    protected override BehaviorNode CopyInternal()
    {
        return new AIIsTargetInWarningRange(Range);
    }
}
