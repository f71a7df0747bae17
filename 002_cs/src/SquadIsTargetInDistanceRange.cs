/*
 * Condition node that succeeds when an enemy is within Distance and then records its squad as
 * TargetSquad. With both DistanceName and SquadName set, it reads a distance and a squad from
 * behaviour-tree globals. Otherwise it measures every attackable unit of each enemy faction from
 * the squad's first unit.
 */
using UnityEngine;

using System.ComponentModel;

[System.Serializable]
[CategorizeClass("Micro/SquadAction")]
public class SquadIsTargetInDistanceRange : BehaviorNode, IOutableBehavior
{
    public string DistanceName;
    public string SquadName;
    public float Distance = 0f;

    string m_nodeDestinationGuid;
    
    /// <summary>
    /// Size of this node in the tree editor.
    /// </summary>
    public override Vector2 EditorSize
    {
        get { return new Vector2(250f, 80f); }
    }

    protected override NodeState UpdateInternal(float dt)
    {
        var currentSquad = CurrentOwner as Squad;
        var squads = SoldiersManager.Instance.Squads;

        if (!string.IsNullOrEmpty(DistanceName) && !string.IsNullOrEmpty(SquadName))
        {
            // The global must hold a boxed float; it is compared with Distance squared, so it is
            // read as a squared distance.
            var enemyDistance = (float)BehaviorTree.CurrentTree.GetGlobalVar(DistanceName);
            var squad = BehaviorTree.CurrentTree.GetGlobalVar(SquadName) as Squad;

            if (enemyDistance < Distance * Distance && squad != null)
            {
                currentSquad.TargetSquad = squad;
                // After a success Distance becomes infinity, so later ticks of this instance match
                // any attackable enemy or finite global distance until Distance is set again;
                // CopyInternal copies that value too.
                Distance = float.PositiveInfinity;
                return NodeState.Success;
            }
        }
        else
        {
            for (int i = 0; i < squads.Count; i++)
            {
                var other = squads[i];
                if (!BattleDataCenter.Instance.IsEnemey(other.FactionsId, currentSquad.FactionsId))
                {
                    continue;
                }

                for (int j = 0; j < other.Units.Count; j++)
                {
                    var otherUnit = other[j];

                    if (!otherUnit.CanBeAttacked())
                    {
                        continue;
                    }

                    if ((otherUnit.Position - currentSquad.FirstUnit.Position).sqrMagnitude < Distance * Distance)
                    {
                        currentSquad.TargetSquad = other;
                        Distance = float.PositiveInfinity;
                        return NodeState.Success;
                    }
                }
            }
        }
        return NodeState.Fail;
    }

    public override void Reset()
    {
    }

    protected override BehaviorNode CopyInternal()
    {
        SquadIsTargetInDistanceRange copy = new SquadIsTargetInDistanceRange()
        {
            Distance = Distance,
        };
        copy.DistanceName = DistanceName;
        copy.SquadName = SquadName;

        return copy;
    }

    /// <summary>
    /// Hidden from property grids by Browsable(false); stored and returned unchanged.
    /// </summary>
    [Browsable(false)]
    public string NodeDestinationGuid
    {
        get { return m_nodeDestinationGuid; }
        set { m_nodeDestinationGuid = value; }
    }
}
