/*
 * Condition node that casts a ray of length raylength from the squad's center of mass, along the
 * first van's heading or against it when forward is false. It tests only the "Not Walkable" layer,
 * and Collid chooses whether a hit or a clear path counts as success.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

[Serializable]
[CategorizeClass("Micro/Generic")]
public class CheckWalkableForward : BehaviorNode
{
    public float raylength = 15f;
    public bool Collid = true;
    public bool forward = true;

    public CheckWalkableForward()
    {
    }
    static Color s_color = new Color(0f, 0.5f, 0.6f);
    public override Vector2 EditorSize { get { return new Vector2(310, 90); } }

    public override Color Color
    {
        get { return s_color; }
    }

    protected override NodeState UpdateInternal(float dt)
    {

        Squad squad = CurrentOwner as Squad;
        Van vanCenter = squad.FirstUnit as Van;

        // -1 reverses the heading so the same node can check behind the van.
        int signfw = !forward ? -1 : 1;

        Vector3 direcion = vanCenter.m_direction * signfw;
        Vector3 direcionNorm = direcion;
        // Normalized so the reach of the ray comes from raylength alone, whatever the length of
        // m_direction.
        direcionNorm.Normalize();
        RaycastHit hit;

        Ray one = new Ray(squad.CenterOfMass, direcionNorm);

        Debug.DrawRay(one.origin, raylength * one.direction, Color.green, 10);
		// Shifting 1 by the layer index builds a mask with that single layer, so other colliders
		// never count as a hit.
		if (Physics.Raycast(one, out hit, raylength, 1 << LayerMask.NameToLayer("Not Walkable")))
        {
            // Outcomes: hit with Collid gives Success, hit without it gives Fail, no hit with
            // Collid gives Fail, and no hit without it gives Success.
            if (Collid)
                return NodeState.Success;
            return NodeState.Fail;
        }
        else if (Collid)
            return NodeState.Fail;
        return NodeState.Success;
    }

    public override void Reset()
    {
    }

    protected override BehaviorNode CopyInternal()
    {
        var copy = new CheckWalkableForward();
        copy.raylength = raylength;
        copy.Collid = Collid;
        copy.forward = forward;
        return copy;
    }
}
