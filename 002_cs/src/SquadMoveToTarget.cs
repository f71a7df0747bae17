/*
 * On its first update, picks a destination and issues one formation move; later updates report
 * Running until the squad's CurrentlyMoving is zero. The destination is the top-priority target in
 * range of the first unit, or else TargetSquad's first unit, pushed DistanceContinueMove further
 * along the squad's approach direction. When LimitToRectangle is set, the spawn points named A, B
 * and C define a parallelogram, and a point outside it is pulled back onto the path from the first
 * unit. Reset clears the flag so the next run chooses again.
 */
using System;
using UnityEngine;

#region Namespaces

using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

#endregion Namespaces

[Serializable]
[CategorizeClass("Micro/SquadAction")]
public class SquadMoveTotarget : BehaviorNode
{
    public float DistanceContinueMove;
    private bool m_isInitialized;

    /// <summary>
    /// A is the shared corner, B and C its neighbours; the fourth corner is B + (C - A). Only read
    /// when LimitToRectangle is true.
    /// </summary>
    public bool LimitToRectangle;
    public string A;
    public string B;
    public string C;

    private Vector3 m_destination;
    private Vector3 m_a;
    private Vector3 m_b;
    private Vector3 m_c;

    public SquadMoveTotarget()
    {
    }

    public override Vector2 EditorSize
    {
        get
        {
            return new Vector2(250, 120);
        }
    }

    protected override NodeState UpdateInternal(float dt)
    {
        Squad squad = BehaviorNode.CurrentOwner as Squad;

        if (!m_isInitialized)
        {
            if (LimitToRectangle)
            {
                // Corners are resolved on every initialisation, so moved spawn points are picked
                // up after each Reset.
                m_a = GameplayHelper.GetSpawnPoint(A).position;
                m_b = GameplayHelper.GetSpawnPoint(B).position;
                m_c = GameplayHelper.GetSpawnPoint(C).position;
            }

            Unit u = Unit.GetTopPriorTargetInRange(squad.FirstUnit, false);

            if (u != null)
            {
                m_destination = u.Position;
            }
            else
                m_destination = squad.TargetSquad.FirstUnit.Position;

            Vector3 direction = m_destination - squad.FirstUnit.Position;
            // Unity's Normalize leaves a zero vector when the squad already stands on the
            // destination, so no overshoot is added then.
            direction.Normalize();

            Vector3 whereDest = m_destination + direction * DistanceContinueMove;

            if (LimitToRectangle)
            {
                // Units[0] is the start of the segment that LimitToRect shortens.
                whereDest = LimitToRect(whereDest, squad.Units[0].Position);
            }

            SoldiersManager.Instance.MoveSquadLastFormation(squad, whereDest);

            m_isInitialized = true;

            return NodeState.Running;
        }
        else
        {
            return (squad.CurrentlyMoving != 0) ? NodeState.Running : NodeState.Success;
        }
    }

    public override void Reset()
    {
        m_isInitialized = false;
    }

    #region Serialisation

    protected override BehaviorNode CopyInternal()
    {
        var copy = new SquadMoveTotarget();
        copy.DistanceContinueMove = DistanceContinueMove;

        copy.LimitToRectangle = LimitToRectangle;
        copy.A = A;
        copy.B = B;
        copy.C = C;

        return copy;
    }

    #endregion Serialisation

    /// <summary>
    /// d1 and d2 are d's coordinates along the AB and AC edges, scaled so that 0..1 on both means
    /// inside; e.g. 0.5 and 0.5 is the centre and d is returned unchanged. Outside, the region
    /// picks one edge, or at a corner region the smaller crossing fraction of two edges. The result
    /// lies at that fraction along initialPosition to d, plus 10 units further in the same
    /// direction.
    /// </summary>
    private Vector3 LimitToRect(Vector3 d, Vector3 initialPosition)
    {
        float d1 = Vector3.Dot(d - m_a, m_b - m_a) / (m_b - m_a).magnitude / (m_b - m_a).magnitude;
        float d2 = Vector3.Dot(d - m_a, m_c - m_a) / (m_c - m_a).magnitude / (m_c - m_a).magnitude;
        float plus = 0;
        if (d1 < 0f || d1 > 1f || d2 < 0f || d2 > 1f)
        {
            if (d1 < 0f && d2 < 0f)
            {
                plus = Math.Min(calc(m_a, m_b, d, initialPosition), calc(m_a, m_c, d, initialPosition));
            }
            if (d1 >= 0f && d1 <= 1f && d2 < 0f)
            {
                plus = calc(m_a , m_b , d, initialPosition);
            }
            if (d1 > 1f && d2 < 0f)
            {
                plus = Math.Min(calc(m_a , m_b , d, initialPosition), calc(m_b , m_b + (m_c - m_a) , d, initialPosition));
            }
            if (d1 > 1f && d2 >= 0 && d2 <= 1f)
            {
                plus = calc(m_b , m_b + (m_c - m_a) , d, initialPosition);
            }
            if (d1 > 1f && d2 > 1f)
            {
                plus = Math.Min(calc(m_c , m_b + (m_c - m_a) , d, initialPosition), calc(m_b , m_b + (m_c - m_a) , d, initialPosition));
            }
            if (d2 > 1f && d1 <= 1 && d1 >= 0)
            {
                plus = calc(m_c , m_c + (m_b - m_a) , d, initialPosition);
            }
            if (d1 < 0f && d2 > 1f)
            {
                plus = Math.Min(calc(m_c , m_c + (m_b - m_a) , d, initialPosition), calc(m_a , m_c , d, initialPosition));
            }
            if (d1 < 0f && d2 >= 0 && d2 <= 1f)
            {
                plus = calc(m_a , m_c , d, initialPosition);
            }
            return initialPosition + (d - initialPosition) * plus + (d - initialPosition).normalized * 10;
        }
        return d;
    }

    /// <summary>
    /// Returns t, where iniP + t(dest - iniP) meets the infinite line through a and b in the XZ
    /// plane, using that line's slope. Example: a (0,0,0), b (10,0,10), iniP (0,0,5), dest (10,0,5)
    /// give d1 -5, d2 -10, so t 0.5 at (5,0,5).
    /// </summary>
    private float calc(Vector3 a, Vector3 b, Vector3 dest, Vector3 iniP)
    {
        float d1 = a.z - iniP.z + (iniP.x - a.x) * (b.z - a.z) / (b.x - a.x);
        float d2 = dest.z - iniP.z - (dest.x - iniP.x) * (b.z - a.z) / (b.x - a.x);

        return d1 / d2;
    }


}
