/*
 * Succeeds on every update without acting on the squad; it only sets an initialised flag, which
 * Reset clears, and carries NodeDestinationGuid through copies.
 */
using UnityEngine;

using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using System.ComponentModel;

[System.Serializable]
[CategorizeClassAttribute("Micro/SquadAction")]
public class SquadRotateToTarget : BehaviorNode, IOutableBehavior
{

	private bool m_isInitialized;

	private string m_nodeDestinationGuid;

	public SquadRotateToTarget ()
	{
	}

	protected override NodeState UpdateInternal (float dt)
	{
		if (!m_isInitialized) {
			m_isInitialized = true;
		}

		return NodeState.Success;
	}

	public override void Reset ()
	{
		m_isInitialized = false;
	}

	protected override BehaviorNode CopyInternal ()
	{
		var copy = new SquadRotateToTarget {
			NodeDestinationGuid = this.NodeDestinationGuid
		};
		return copy;
	}


	/// <summary>
	/// Browsable(false) hides the Guid from property grids, while CopyInternal still passes it on.
	/// </summary>
	[Browsable(false)]
	public string NodeDestinationGuid
	{
		get { return m_nodeDestinationGuid; }
		set { m_nodeDestinationGuid = value; }
	}
}
