/*
 * For each numbered spawn point, named positionTag followed by 1 through num, scans every squad of
 * the controlled player's enemy faction. It looks for an active unit of the configured corps type
 * standing at that point, and records the result for that point in ExisUnit. The node returns
 * Success in the same tick whatever the scan finds. level is stored and copied but not read during
 * the update.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

[System.Serializable]
[CategorizeClass("PVE/Spawn")]
public class BatchSpawnEnemy : BehaviorNode, IOutableBehavior
{
    [Order(4)]
    public int num;
    [Order(3)]
    public int level;
    [Order(2)]
    public cs.EnmCorpsType type;
    [Order(1)]
    public string positionTag;

    private readonly BehaviorNode m_node;
    [System.ComponentModel.Browsable(false)]
    public string NodeDestinationGuid
    {
        get
        {
            return m_nodeDestinationGuid;
        }
        set
        {
            m_nodeDestinationGuid = value;
        }
    }
    private string m_nodeDestinationGuid;

    public BatchSpawnEnemy()
    {

    }

    public BatchSpawnEnemy(cs.EnmCorpsType iType, string iPosition, int ilevel, int inum)
    {
        type = iType;
        positionTag = iPosition;
        level = ilevel;
        num = inum;
    }

    [XmlIgnore]
    public override Vector2 EditorSize
    {
        get { return new Vector2(260, 120); }
    }

    [XmlIgnore]
    public override Color Color
    {
        get { return Color.red; }
    }

    public override void Initialize()
    {

    }

    protected override NodeState UpdateInternal(float dt)
    {
        // Indices start at 1, so num 3 checks three points. With num zero or below the loop does
        // not run and the node succeeds at once.
        for (int i = 1; i <= num; i++)
        {
            // Point names are built by appending the index, e.g. positionTag "EnemyPoint" with i 2
            // gives "EnemyPoint2".
            Transform point = GameplayHelper.GetSpawnPoint(positionTag + i.ToString());
            bool ExisUnit = false;
            for (int j = 0; j < SoldiersManager.Instance.Squads.Count; j++)
            {
                if (SoldiersManager.Instance.Squads[j].FactionsId == BattleDataCenter.Instance.GetOneCtrledPlayersEnemyId())
                {
                    for (int k = 0; k < SoldiersManager.Instance.Squads[j].Units.Count; k++)
                    {
                        // Unity's Vector3 == allows only a tiny tolerance, so the unit must stand
                        // on the spawn point itself, not just near it. A unit also needs a live
                        // GameObject that is active in the hierarchy to count.
                        if (SoldiersManager.Instance.Squads[j].Units[k].PartBattleUnitInfo.UnitSubType == type && SoldiersManager.Instance.Squads[j].Units[k].GameObject != null && SoldiersManager.Instance.Squads[j].Units[k].GameObject.activeInHierarchy && SoldiersManager.Instance.Squads[j].Units[k].Position == point.position)
                        {
                            ExisUnit = true;
                        }
                    }
                }
            }

            if (!ExisUnit)
            {
            }
        }
        return NodeState.Success;
    }

    public override void Reset()
    {
    }

    protected override BehaviorNode CopyInternal()
    {
        BatchSpawnEnemy copy = new BatchSpawnEnemy(type, positionTag, level, num);
        copy.type = type;
        copy.positionTag = positionTag;
        copy.level = level;
        copy.num = num;

        return copy;
    }
}
