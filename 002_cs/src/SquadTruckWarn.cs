/*
 * Squad action node that publishes the lead Van's transform and a random sign of plus or minus one
 * as this node's out-objects. It then either adds a warning to the Van with that sign or removes
 * the warning, and reports Success either way.
 */
using UnityEngine;

using System;
using System.Xml.Serialization;

using System.ComponentModel;

[Serializable]
[CategorizeClass("Micro/SquadAction")]
public class SquadTruckWarn : BehaviorNode, IOutableBehavior
{
    public bool EnableWarning;

    private Van m_unit;
    private Squad m_squad;

	private string m_nodeDestinationGuid;

    public SquadTruckWarn() {}

    public override Vector2 EditorSize { get { return new Vector2(310, 90); } }

    protected override NodeState UpdateInternal(float dt)
    {
        // The squad and unit are looked up on every update rather than cached, so Reset has
        // nothing to clear.
        m_squad = (BehaviorNode.CurrentOwner as Squad);
        m_unit = m_squad.FirstUnit as Van;

        // Clearing first keeps the list to this update's values: the transform, then the float
        // sign.
        ClearOutObject();
        AddOutObject(m_unit.GameObject.transform);
        // Subtracting 0.5 from the random value and taking its sign gives -1 below 0.5 and 1
        // otherwise.
        var rnd = Mathf.Sign(LockStep.LSRandom.value - 0.5f);
        AddOutObject(rnd);

        if (!EnableWarning)
        {
            DeleteWarning();
            return NodeState.Success;
        }

        m_unit.AddWarning(rnd);
        return NodeState.Success;
    }

    public override void Reset()
    {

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

    void DeleteWarning()
    {
        m_unit.DeleteWarning();
    }

    protected override BehaviorNode CopyInternal()
    {
        var node = new SquadTruckWarn();
        node.EnableWarning = EnableWarning;
        node.NodeDestinationGuid = NodeDestinationGuid;
        return node;
    }
}
