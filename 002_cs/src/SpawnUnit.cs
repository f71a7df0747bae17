/*
 * PVE action that spawns a manually controlled squad of unitId for the local player at the Start
 * scene object. It registers the unit's skill with the skill manager, orders the squad to Start's
 * position, selects it and publishes it as this node's output through AddOutObject. Only unitId,
 * summonNum, Start and the hidden NodeDestinationGuid are copied.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using dataconfig;

[Serializable]
[XmlClassNameMapping("SpawnUnit")]
[CategorizeClass("PVE/Spawn")]
public class SpawnUnit : BehaviorNode, IOutableBehavior
{
    public int unitId;
    public int summonNum;

    public string Start;

    private readonly BehaviorNode m_node;

    private string m_nodeDestinationGuid;

    public SpawnUnit(int unitid, int summonnum, string start, string destination)
    {
        unitId = unitid;
        summonNum = summonnum;
        Start = start;
    }

    public SpawnUnit()
    {
    }

    [XmlIgnore]
    public override Vector2 EditorSize
    {
        get { return new Vector2(260, 120); }
    }

    [Browsable(false)]
    public string NodeDestinationGuid
    {
        get { return this.m_nodeDestinationGuid; }
        set { this.m_nodeDestinationGuid = value; }
    }
    

    protected override NodeState UpdateInternal(float dt)
    {
        GameObject start = GameObject.Find(Start);
         
        // The battle unit's subType becomes the only key in the skill manager's CustomData,
        // replacing any dictionary set before, such as one from SetSkillAvailableIcon.
        BattleUnit v = ResBinData.Instance.GetBattleUnit(unitId);
        Dictionary<int, int> customData = new Dictionary<int, int>();
        customData.Add(v.subType, 1);//add unit casting skill to skill manenger
        GameObject.Find("skillSystem").transform.Find("skillManager").gameObject.GetComponent<SkillManager>().CustomData = customData;

        int playerID = DataCenter.Instance.player.playerID;
        Squad squad = null;
        // Formation slots come from QuadFormation(1, 2f), laid out around Start's position.
        List<Vector3> formationPostions = SoldiersManager.Instance.CreateInitFormation(FormationsManager.QuadFormation(1, 2f), start.transform.position);
        // The squad belongs to the local player's id and is placed on the formation slots computed
        // above.
        squad = SoldiersManager.Instance.CreateASquadOfVer2(unitId, playerID, UnitTeamType.Manual, start.transform.position, formationPostions, 1, true, string.Empty, false, false, true);
        // The move target is the spawn point itself, so the squad is ordered to the place where it
        // was created.
        SoldiersManager.Instance.MoveSquad(squad, start.transform.position);
        SoldiersManager.Instance.SelectSquad(squad);
        this.AddOutObject(squad);
        return NodeState.Success;
    }

    public override void Reset()
    {
    }

    protected override BehaviorNode CopyInternal()
    {
        BehaviorNode node = null;
        if (m_node != null)
        {
            node = m_node.Copy();
        }

        // The copy receives the guid here and the three serialized settings below.
        SpawnUnit pNode = new SpawnUnit
        {
            NodeDestinationGuid = this.NodeDestinationGuid
        };

        pNode.unitId = unitId;
        pNode.summonNum = summonNum;
        pNode.Start = Start;

        return pNode;
    }
}
