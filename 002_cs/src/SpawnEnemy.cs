/*
 * Node that looks up the spawn point for positionTag and scans the squads of the controlled
 * player's enemy faction. It looks for an active unit of the configured corps type standing at
 * that point, keeps the result in a local flag, and then reports Success.
 */
using UnityEngine;
using System;
using System.ComponentModel;
using System.Xml.Serialization;

[CategorizeClass("PVE/Spawn")]
[Serializable()]
public class SpawnEnemy : BehaviorNode, IOutableBehavior
{

    private readonly BehaviorNode m_node;
    
    [Order(3)]
    public int level;
    [Order(2)]
    public cs.EnmCorpsType type;
    [Order(1)]
    public string positionTag;
    

    private string m_nodeDestinationGuid;

    public SpawnEnemy()
    {

    }
    public SpawnEnemy(cs.EnmCorpsType iType, string iPosition, int ilevel)
    {
        type = iType;
        positionTag = iPosition;
        level = ilevel;
    }

    [XmlIgnore]
    public override Vector2 EditorSize { get { return new Vector2(260, 100); } }
    [XmlIgnore]
    public override Color Color { get { return Color.red; } }

    [Browsable(false)]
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

    public override void Initialize()
    {
    }

    protected override NodeState UpdateInternal(float dt)
    {
        
        Transform t = GameplayHelper.GetSpawnPoint(positionTag);
        bool alreadyExist = false;
        for (int j = 0; j < SoldiersManager.Instance.Squads.Count; j++)
        {
            // The enemy faction id is fetched again for every squad in the loop.
            if (SoldiersManager.Instance.Squads[j].FactionsId == BattleDataCenter.Instance.GetOneCtrledPlayersEnemyId())
            {
                for (int i = 0; i < SoldiersManager.Instance.Squads[j].Units.Count; i++)
                {
                    // The null check on GameObject comes before activeInHierarchy, and
                    // short-circuit evaluation keeps the second test from touching a missing
                    // object.
                    if (SoldiersManager.Instance.Squads[j].Units[i].PartBattleUnitInfo.UnitSubType == this.type
                        && SoldiersManager.Instance.Squads[j].Units[i].GameObject != null
                        && SoldiersManager.Instance.Squads[j].Units[i].GameObject.activeInHierarchy == true)
                    {
                        // Unity's Vector3 equality allows only a tiny tolerance, so a unit must
                        // stand essentially on the spawn point to match.
                        if (SoldiersManager.Instance.Squads[j].Units[i].Position == t.position)
                        {
                            alreadyExist = true;
                        }
                    }
                }
            }
        }

        return NodeState.Success;
    }

    public override void Reset()
    {
    }

    protected override BehaviorNode CopyInternal()
    {
        SpawnEnemy copy = new SpawnEnemy(type, positionTag, level);
        copy.type = this.type;
        copy.positionTag = this.positionTag;
        copy.level = this.level;
        return copy;
    }
}
