/*
 * Succeeds when the watched squads have fallen to Percent or below, fails otherwise. The measure
 * is either surviving unit count per squad or pooled life points. Squads are gathered once, on the
 * first update after construction or Reset, from one of three sources in order: the tree's objects
 * for this node's Guid, the current owner when ApplyOnOwner is set, or the last spawned squad.
 * With ValidOnlyOnce, one success latches and every later update fails, and Reset does not clear
 * that latch.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
[CategorizeClass("Micro")]
public class CheckSquadPercentAlive : BehaviorNode, IInableBehavior
{
    /// <summary>
    /// Percent uses a 0 to 100 scale, because both measures are multiplied by 100 before the
    /// comparison.
    /// </summary>
    [Order(1)]
    public float Percent;
    [Order(2)]
    public bool CheckOnLifePoint;
    [Order(3)]
    public bool ApplyOnOwner;
    [Order(4)]
    public bool ValidOnlyOnce;

    private bool m_isInitialized;
    private List<Squad> m_squads;
    private bool m_alreadyValidOnce;

    public CheckSquadPercentAlive()
    {

    }

    public CheckSquadPercentAlive(float percent, bool checkOnLifePoint = false, bool applyOnOwner = false, bool validOnlyOnce = false)
    {
        Percent = percent;
        CheckOnLifePoint = checkOnLifePoint;
        ApplyOnOwner = applyOnOwner;
        ValidOnlyOnce = validOnlyOnce;
    }

    [XmlIgnore]
    public override Color Color
    {
        get
        {
            return new Color(1, 0.65f, 0.15f);
        }
    }

    [XmlIgnore]
    public override Vector2 EditorSize
    {
        get { return new Vector2(200, 100); }
    }

    protected override NodeState UpdateInternal(float dt)
    {
        if (ValidOnlyOnce && m_alreadyValidOnce)
        {
            return NodeState.Fail;
        }

        if (!m_isInitialized)
        {
            m_squads = new List<Squad>();

            List<object> outObjects = BehaviorTree.CurrentTree.GetOutObject(Guid);

            if (outObjects != null)
            {
                // Each object the tree returns is cast to Squad as it is enumerated.
                foreach (Squad squad in outObjects)
                {
                    m_squads.Add(squad);
                }
            }
            else
            {
                if (ApplyOnOwner)
                {
                    Squad squad = BehaviorNode.CurrentOwner as Squad;
                    m_squads.Add(squad);
                }
                else
                {
                    m_squads.Add(SpawnAction.LastCreatedSquad);
                }
            }
            m_isInitialized = true;
        }

        if (!CheckOnLifePoint)
        {
            foreach (Squad squad in m_squads)
            {
                // Count mode tests each squad separately and fails if any one is above the
                // threshold. E.g. 3 of 10 alive gives 30, which succeeds for Percent 40 but fails
                // for Percent 25.
                float percent = squad.Count / (float)squad.InitialCount;
                if (percent * 100 > Percent)
                {
                    return NodeState.Fail;
                }
            }
        }
        else
        {
            // Life mode pools current and initial life over all units of all squads, so one strong
            // squad can outweigh a weak one. With no units, 0/0 gives NaN, the comparison is
            // false, and the node succeeds.
            float current = 0;
            float max = 0;
            foreach (Squad squad in m_squads)
            {
                foreach (Unit unit in squad.Units)
                {
                    current += unit.Life.FloatValue;
                    max += unit.InitialLife.FloatValue;
                }
            }
            if (current / max * 100 > Percent)
            {
                return NodeState.Fail;
            }
        }

        m_alreadyValidOnce = true;
        return NodeState.Success;
    }

    public override void Reset()
    {
        m_isInitialized = false;
    }

    protected override BehaviorNode CopyInternal()
    {
        return new CheckSquadPercentAlive(Percent, CheckOnLifePoint, ApplyOnOwner, ValidOnlyOnce);
    }
}
