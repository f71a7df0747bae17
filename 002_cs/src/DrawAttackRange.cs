/*
 * Shows or hides attack-range drawing for every unit in squads of the controlled player's faction,
 * then succeeds. Enabling makes an existing DrawAttackDistance component visible, or adds one to a
 * unit that lacks it. Disabling only hides components already present and leaves units without one
 * untouched. Squads of other factions are not visited.
 */
using System.Xml.Serialization;
using UnityEngine;

[System.Serializable]
[CategorizeClass("PVE")]
public class DrawAttackRange : BehaviorNode
{
    [Order(1)]
    public bool enable;

    public DrawAttackRange()
    {

    }

    public DrawAttackRange(bool ienable)
    {
        enable = ienable;
    }
    
    [XmlIgnore]
    public override Vector2 EditorSize
    {
        get { return new Vector2(260, 80); }
    }

    [XmlIgnore]
    public override Color Color
    {
        get { return Color.green; }
    }

    public override void Initialize()
    {

    }

    protected override NodeState UpdateInternal(float dt)
    {
        if (enable)
        {
            var squads = SoldiersManager.Instance.Squads;
            for (int i = 0; i < squads.Count; i++)
            {
                Squad squad = squads[i];
                if (squad.FactionsId == BattleDataCenter.Instance.CtrledPlayerFactionId)
                {
                    for (int j = 0; j < squad.Units.Count; j++)
                    {
                        // Each unit's GameObject is used without a null check, so every unit in
                        // these squads must have one.
                        DrawAttackDistance draw = squad.Units[j].GameObject.GetComponent<DrawAttackDistance>();
                        if (draw != null)
                        {
                            draw.SetVisible(true);
                        }
                        else
                        {
                            // SetVisible is not called on a newly added component, so its first
                            // display state comes from the component itself.
                            squad.Units[j].GameObject.AddComponent<DrawAttackDistance>();
                        }
                    }
                }
            }
        }
        else
        {
            var squads = SoldiersManager.Instance.Squads;
            for (int i = 0; i < squads.Count; i++)
            {
                Squad squad = squads[i];
                if (squad.FactionsId == BattleDataCenter.Instance.CtrledPlayerFactionId)
                {
                    for (int j = 0; j < squad.Units.Count; j++)
                    {
                        // Disabling never adds components, so a disable run before any enable
                        // changes nothing.
                        DrawAttackDistance draw = squad.Units[j].GameObject.GetComponent<DrawAttackDistance>();
                        if (draw != null)
                        {
                            draw.SetVisible(false);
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
        DrawAttackRange copy = new DrawAttackRange(enable);
        
        copy.enable = enable;

        return copy;
    }
}
