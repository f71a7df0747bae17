using System;

[Serializable]
[CategorizeClass("Common")]
public class StartSubSequence : BehaviorNode
{
	public StartSubSequence()
	{
	}

	protected override NodeState UpdateInternal(float dt)
	{
		if (!this.m_initialise)
		{
			// The lookup runs against whichever tree is current, on each update until it finds the
			// sequence. Copies start uninitialised and look it up again.
			this.m_sequence = BehaviorTree.CurrentTree.FindSequence(this.SequenceName);
			if (this.m_sequence == null)
			{
				return NodeState.Fail;
			}
			this.m_initialise = true;
		}
		NodeState nodeState = this.m_sequence.Update(dt);
		// When false, the sub-sequence's Fail or Running is hidden and this node reports Success
		// every tick.
		if (this.ReturnSequenceValue)
		{
			return nodeState;
		}
		return NodeState.Success;
	}

	protected override BehaviorNode CopyInternal()
	{
		return new StartSubSequence
		{
			SequenceName = this.SequenceName,
			ReturnSequenceValue = this.ReturnSequenceValue
		};
	}

	public string SequenceName;

	public bool ReturnSequenceValue;

	private bool m_initialise;

	private Sequence m_sequence;
}
