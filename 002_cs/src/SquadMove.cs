/*
 * Behavior-tree node that sends squads to the position of the scene object named by Destination.
 * On its first update it collects the squads the tree stored as output for this node's Guid. After
 * that it reuses that list, orders each squad to move on every update and returns Success.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

[Serializable]
[XmlClassNameMapping("SquadMove")]
[CategorizeClass("PVE/Spawn")]
public class SquadMove : BehaviorNode, IInableBehavior
{
    private List<Squad> m_squads;

    private bool m_isInitialized;

    public string Destination;

    public SquadMove(string destination)
    {
        Destination = destination;
    }

    public SquadMove()
    {
    }

    [XmlIgnore]
    public override Vector2 EditorSize
    {
        get { return new Vector2(260, 60); }
    }

    protected override NodeState UpdateInternal(float dt)
    {
        // The destination is looked up on every update, so its current position is used;
        // GameObject.Find only returns active objects.
        GameObject destination = GameObject.Find(Destination);
        if (!this.m_isInitialized)
        {
            this.m_squads = new List<Squad>();
            List<object> outObject = BehaviorTree.CurrentTree.GetOutObject(this.Guid);
            if (outObject != null)
            {
                // The Squad loop variable casts each stored object, so every element of the output
                // list has to be a Squad.
                foreach (Squad squad in outObject)
                {
                    this.m_squads.Add(squad);
                }
            }
            this.m_isInitialized = true;
        }
        foreach (Squad squad in this.m_squads)
        {
            SoldiersManager.Instance.MoveSquad(squad, destination.transform.position);
        }
        return NodeState.Success;
    }

    public override void Reset()
    {
    }

    protected override BehaviorNode CopyInternal()
    {
        SquadMove pNode = new SquadMove();
        pNode.Destination = Destination;
        return pNode;
    }
}
