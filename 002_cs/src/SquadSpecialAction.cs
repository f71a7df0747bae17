/*
 * Either passes straight through or holds its branch: it succeeds at once unless IsBlockingAction
 * is set, in which case it returns Running on every update.
 */
using UnityEngine;

using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[System.Serializable]
[CategorizeClassAttribute("Micro/SquadAction")]
public class SquadSpecialAction : BehaviorNode, IInableBehavior
{
	public string SpecialActionName;

	public bool IsBlockingAction;

	/// <summary>
	/// Set by Initialize on the first update and cleared by Reset.
	/// </summary>
	private bool m_initialized;

	public SquadSpecialAction ()
	{
	}

	protected override NodeState UpdateInternal (float dt)
	{
		if (!m_initialized) {
			Initialize();
		}

		if (!IsBlockingAction) {
			return NodeState.Success;
		}

		return NodeState.Running;
	}

	public override void Initialize ()
	{
		m_initialized = true;
	}

	public override void Reset ()
	{
		m_initialized = false;
	}

	protected override BehaviorNode CopyInternal ()
	{
		var copy = new SquadSpecialAction {
			SpecialActionName = this.SpecialActionName,
			IsBlockingAction = this.IsBlockingAction
		};
		return copy;
	}
}
