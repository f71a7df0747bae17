/*
 * Removes squads in one tick. It gathers the tree's objects for this node's Guid, or the last
 * spawned squad when there are none. For each squad it destroys the render of every Mercenary
 * unit, clears the squad and removes it from the soldiers manager.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
[CategorizeClass("Micro")]
public class DestroySquad : BehaviorNode, IInableBehavior
{
    private List<Squad> m_squads;

    public DestroySquad()
    {
    }

    [XmlIgnore]
    public override Color Color
    {
        get
        {
            return new Color(1, 0.65f, 0.15f);
        }
    }
    protected override NodeState UpdateInternal(float dt)
    {
        // The list is rebuilt on every update, so each run acts on the current tree output or the
        // latest spawn, not on a stored set.
        m_squads = new List<Squad>();

        List<object> outObjects = BehaviorTree.CurrentTree.GetOutObject(Guid);

        if (outObjects != null)
        {
            foreach (Squad squad in outObjects)
            {
                m_squads.Add(squad);
            }
        }
        else
        {
            m_squads.Add(SpawnAction.LastCreatedSquad);
        }

        foreach (Squad squad in m_squads)
        {
            // Renders are destroyed while squad.Units still lists the units, before Clear and
            // RemoveSquad run. Units that are not Mercenary are skipped.
            foreach (Unit unit in squad.Units)
            {
                Mercenary merc = unit as Mercenary;
                if (merc != null)
                {
                    SoldierRender render = merc.GetRender() as SoldierRender;
                    render.Destroy();
                }
            }
            squad.Clear();
            SoldiersManager.Instance.RemoveSquad(squad);
        }

        return NodeState.Success;
    }

    public override void Reset()
    {
    }

    protected override BehaviorNode CopyInternal()
    {
        return new DestroySquad();
    }
}
