/*
 * Action node that fills the node's out-object list with reference-point transforms of the squad's
 * first van. It clears the list, then picks the left or right side from the signed angle between
 * the van's heading and its TargetPoint. It adds points named Prefix, then the side, then a
 * running number. With BothSide it adds the points of both sides. A missing point is logged and
 * added as null.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using UnityEngine;

[Serializable]
[CategorizeClass("Micro/Generic")]
public class PrepareTruckCanon : BehaviorNode, IOutableBehavior
{
    public string Prefix;
    public int ShooterCount;
    public bool BothSide;

    private string m_nodeDestinationGuid;

    public PrepareTruckCanon()
    {
    }


    public override Vector2 EditorSize
    {
        get
        {
            return new Vector2(310, 120);
        }
    }

    protected override NodeState UpdateInternal(float dt)
    {
        Squad squad = CurrentOwner as Squad;
        Van truck = squad.FirstUnit as Van;
        // Clearing first keeps repeated runs from piling up entries from earlier updates.
        ClearOutObject();


        // Mathf.Sign returns 1 for zero, so an angle of exactly zero selects the right side.
        int orientationSign = GetOrientation(truck, squad);
        string nomSide = string.Empty;
        if (orientationSign < 0)
        {
            nomSide = "Left_00";
        }
        else
        {
            nomSide = "Right_00";
        }

        if (BothSide)
        {

            // The loop runs ShooterCount squared times. With ShooterCount 2 it adds Prefix plus
            // "Left_001" through "Left_004" and the four matching Right names, eight entries in
            // all.
            for (int i = 0; i < ShooterCount * ShooterCount; i++)
            {
                AddOutObject(GetRefPointByName(Prefix + "Left_00" + (i + 1)));

                AddOutObject(GetRefPointByName(Prefix + "Right_00" + (i + 1)));
            }

        }
        else
        {
            for (int i = 0; i < ShooterCount * ShooterCount; i++)
            {

                AddOutObject(GetRefPointByName(Prefix + nomSide + (i + 1)));
            }

        }

        return NodeState.Success;
    }

    Transform GetRefPointByName(string name)
    {
        Squad squad = CurrentOwner as Squad;
        Van truck = squad.FirstUnit as Van;

        if (truck.GetReferencePositions().ContainsKey(name))
        {
            return truck.GetReferencePositions()[name];
        }
        // The null return is still passed to AddOutObject, so the list keeps one slot for each
        // expected name.
        Debug.LogError("Can't find ref point: " + name);
        return null;
    }

    int GetOrientation(Van genericUnit, Squad squad)
    {
        Vector3 targetPoint = genericUnit.TargetPoint;
        Vector3 dir = genericUnit.m_direction;
        Vector3 arrow = targetPoint - squad.CenterOfMass;

        float angle = GenericTool.AngleSigned(dir, arrow, Vector3.up);

        // Only the sign of the angle is kept, as -1 or 1, and its size is ignored.
        return (int)Mathf.Sign(angle);
    }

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


    protected override BehaviorNode CopyInternal()
    {
        var copy = new PrepareTruckCanon();
        copy.Prefix = Prefix;
        copy.ShooterCount = ShooterCount;
        // The guid is copied so the copy keeps the same link to its destination node.
        copy.NodeDestinationGuid = NodeDestinationGuid;
        copy.BothSide = BothSide;

        return copy;
    }
}
